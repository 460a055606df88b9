// Stand-in for Unity's Animator (engine stand-in): no clips run; it records its bool parameters, the triggers
// set and the states played. Animation events are raised by the host calling the named method.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		readonly List<string> triggers = new List<string>();
		readonly List<string> played = new List<string>();

		// Triggers set and states played, in order (for the host).
		public IList<string> Triggers { get { return triggers; } }
		public IList<string> Played { get { return played; } }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { bool v; return parameters.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void Play(string stateName) { played.Add(stateName); }
	}
}
