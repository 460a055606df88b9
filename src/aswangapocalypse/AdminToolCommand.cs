/*
 * Command that replaces the admin tool. It destroys any existing DataPrefs clone, then loads the
 * DataPrefs prefab from Resources, instantiates it and parents it under the injected context view.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace aswangapocalypse
{
	public class AdminToolCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		public override void Execute()
		{
			if(GameObject.Find("DataPrefs(Clone)") != null)
			{
				Object.Destroy(GameObject.Find("DataPrefs(Clone)"));
			}

			GameObject main = Object.Instantiate(Resources.Load<GameObject>("DataPrefs"));
			main.transform.parent = contextView.transform;
			Debug.Log ("ADMIN TOOL LOADED");
		}
	}
}
