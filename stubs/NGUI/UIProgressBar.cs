// Stand-in for NGUI's UIProgressBar (plain): a bar holding its fill value.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public float value;
}
