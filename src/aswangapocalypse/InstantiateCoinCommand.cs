/*
 * Spawns a Coin prefab; if PlayerPlaceHolder exists, parents the coin there at the injected local
 * position with scale 70, otherwise leaves its prefab placement unchanged.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace aswangapocalypse
{
	public class InstantiateCoinCommand : Command
	{

		[Inject] public Vector3 position { get; set; }

		public override void Execute()
		{
			GameObject go = GameObject.Instantiate ( Resources.Load("Coin", typeof(GameObject) ) )as GameObject;

			GameObject inGame = GameObject.Find("PlayerPlaceHolder");
			if ( inGame != null )
			{
				go.transform.parent = inGame.transform;
				go.transform.localPosition = position + new Vector3(0,0,0);
				go.transform.localScale = new Vector3(70,70,1);
			}

		}
	}
}
