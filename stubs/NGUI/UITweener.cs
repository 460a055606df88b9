// Stand-in for NGUI's UITweener (plain): holds how far the tween is and which way it plays; no
// values are animated.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public float tweenFactor;
	public bool isForward = true;

	public void ResetToBeginning()
	{
		tweenFactor = 0f;
	}

	public void PlayForward()
	{
		isForward = true;
		enabled = true;
	}
}
