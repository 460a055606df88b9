/*
 * Counts seconds since the bullet appeared and, once they reach lifeSpan, spawns a scaled smoke
 * object where the bullet is and destroys the bullet's parent object.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class BulletLifeSpanView : View 
	{
		public GameObject Smoke;
		public int lifeSpan;
		public Transform parent;
		public bool setScaleToOne;
		public bool isspecialParent;
		private float timer;
		private float smokeSize =40f;
		internal void Init()
		{
		}

		void Update () 
		{

			timer += Time.deltaTime;
			// Setting lifeSpan to 0 from outside makes the very next frame destroy the bullet.
			if ( timer >= lifeSpan )
			{ 
				DesytroyBullet();
			}
		}

		public void DesytroyBullet()
		{
			GameObject smoke = GameObject.Instantiate ( Smoke );
			smoke.transform.parent = parent.parent;
			if ( isspecialParent )
			{
				smoke.transform.parent = parent.parent.transform.parent.transform.parent;
			}
			smoke.transform.position = this.transform.position;
			smoke.transform.localScale = new Vector3( 1,1,1) * smokeSize;
			Destroy( this.gameObject.transform.parent.gameObject );
		}
	}
}
