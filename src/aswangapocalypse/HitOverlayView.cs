/*
 * Flashes the hit overlay by enabling its TweenColor and replaying it from the beginning; PlayOnce
 * disables the tween so it stops updating.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class HitOverlayView : View 
	{
		public GameObject hitOverlay;
		void Start () 
		{
		
		}

		public void PlayHitEffect()
		{
			hitOverlay.GetComponent<TweenColor>().enabled = true;
			hitOverlay.GetComponent<TweenColor>().ResetToBeginning();
			hitOverlay.GetComponent<TweenColor>().PlayForward();
		}

		public void PlayOnce()
		{
			hitOverlay.GetComponent<TweenColor>().enabled = false;
		}
	}
}
