/*
 * Command that builds the in-game UI. It destroys existing MainGameUI, UIHud and UIIndicators
 * clones, then instantiates those three prefabs from Resources and parents each one under the
 * injected context view.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace aswangapocalypse
{
	public class MainStartCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		public override void Execute()
		{

			// The MainGameUI clone is used as the marker for all three, so all three are destroyed
			// together.
			if(GameObject.Find("MainGameUI(Clone)") != null)
			{
				Object.Destroy(GameObject.Find("MainGameUI(Clone)"));
				Object.Destroy(GameObject.Find("UIHud(Clone)"));
				Object.Destroy(GameObject.Find("UIIndicators(Clone)"));
			}

			GameObject main = Object.Instantiate(Resources.Load<GameObject>("MainGameUI"));
			main.transform.parent = contextView.transform;
			main = Object.Instantiate(Resources.Load<GameObject>("UIHud"));
			main.transform.parent = contextView.transform;
			main = Object.Instantiate(Resources.Load<GameObject>("UIIndicators"));
			main.transform.parent = contextView.transform;
			Debug.Log ("MAIN LOADED");
		}
	}
}
