// Stand-in for NGUI's TweenColor (plain): a tween of a widget's colour; no values are animated, playing it
// only enables it.
using UnityEngine;

public class TweenColor : MonoBehaviour
{
	public void ResetToBeginning()
	{
	}

	public void PlayForward()
	{
		enabled = true;
	}
}
