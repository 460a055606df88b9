/*
 * Creates the EnemyExplosion prefab under the injected object's parent, at the same local
 * position, with uniform scale 50, marking where that object stands.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace aswangapocalypse
{
	public class ExplosionCommand : Command
	{
		[Inject] public GameObject gameObjectParam { get; set; }

		public override void Execute()
		{
			GameObject explosion = GameObject.Instantiate(Resources.Load("EnemyExplosion", typeof(GameObject))) as GameObject;
			explosion.transform.parent =  gameObjectParam.transform.parent.transform;
			explosion.transform.localPosition = gameObjectParam.transform.localPosition;
			explosion.transform.localScale = Vector3.one * 50;

		}
	}
}
