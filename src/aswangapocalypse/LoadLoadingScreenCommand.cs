/*
 * Shows or hides the loading screen according to the injected bool. True creates the Loading
 * prefab under the context view, named LoadingScreen so later runs can find it; false destroys an
 * existing one.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace aswangapocalypse
{
	public class LoadLoadingScreenCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)] 
		public GameObject contextView { get; set; }

		[Inject] public bool loadScreen { get; set; }

		public override void Execute()
		{
			GameObject go = GameObject.Find ("LoadingScreen");
			if ( go != null )
			{
				if ( !loadScreen )
				{
					GameObject.Destroy( go );
				}
			}
			else
			{
				if ( loadScreen )
				{
					go = GameObject.Instantiate ( Resources.Load("Loading", typeof(GameObject) ) )as GameObject;
					go.name = "LoadingScreen";
					go.transform.parent = contextView.transform;
				}
				else
				{
					GameObject.Destroy( go );
				}
			}
		}
	}
}
