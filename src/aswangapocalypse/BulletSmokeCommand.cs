/*
 * Spawns the EnemyExplosion prefab under the injected object's parent, at that object's local
 * position, with uniform scale 50, so it appears where the object is.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace aswangapocalypse
{
	public class BulletSmokeCommand : Command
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
