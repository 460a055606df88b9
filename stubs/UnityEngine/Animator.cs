// Stand-in for Unity's Animator (engine stand-in): no clips run; it records its parameters, the triggers
// set and the states played. Animation events are raised by the host calling the named method.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly List<string> triggers = new List<string>();
		readonly List<string> played = new List<string>();

		// Triggers set and states played, in order (for the host).
		public IList<string> Triggers { get { return triggers; } }
		public IList<string> Played { get { return played; } }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void Play(string stateName) { played.Add(stateName); }
	}
}
