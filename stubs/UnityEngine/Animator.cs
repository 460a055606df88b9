// Stand-in for Unity's Animator (engine stand-in): no clips run; it records its bool parameters, the triggers
// set and the states played. Animation events are raised by the host calling the named method. Of the clips'
// curves, only what the game relies on is kept, as engine data that the host sets: a behaviour that the clip
// started by a bool parameter switches on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		readonly List<string> triggers = new List<string>();
		readonly List<string> played = new List<string>();
		// The clip started by m_ClipParameters[i] turns m_ClipEnables[i] on.
		[SerializeField] string[] m_ClipParameters = new string[0];
		[SerializeField] Behaviour[] m_ClipEnables = new Behaviour[0];

		// Triggers set and states played, in order (for the host).
		public IList<string> Triggers { get { return triggers; } }
		public IList<string> Played { get { return played; } }

		// Engine data (for the host): setting the bool parameter starts a clip that turns target on.
		public void StandInClipEnables(string parameter, Behaviour target)
		{
			Array.Resize(ref m_ClipParameters, m_ClipParameters.Length + 1);
			Array.Resize(ref m_ClipEnables, m_ClipEnables.Length + 1);
			m_ClipParameters[m_ClipParameters.Length - 1] = parameter;
			m_ClipEnables[m_ClipEnables.Length - 1] = target;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
			for (int i = 0; value && i < m_ClipParameters.Length; i++)
				if (m_ClipParameters[i] == name)
					m_ClipEnables[i].enabled = true;
		}

		public bool GetBool(string name) { bool v; return parameters.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void Play(string stateName) { played.Add(stateName); }
	}
}
