// Stand-in for NGUI's UIButton (plain): holds whether the button takes clicks.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}
