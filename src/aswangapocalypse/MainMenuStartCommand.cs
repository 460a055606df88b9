/*
 * Command, bound to StartSignal in the UI context, that loads the MainMenu prefab from Resources,
 * instantiates it and parents it under the injected context view.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace aswangapocalypse
{
	public class MainMenuStartCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		public override void Execute()
		{
			GameObject mainMenu = Object.Instantiate(Resources.Load<GameObject>("MainMenu"));
			mainMenu.transform.parent = contextView.transform;
			Debug.Log ("MAIN MENU LOADED");
		}
	}
}
