// Stand-in for NGUI's UIInput (plain): a text field holding what is typed and the hint shown when empty.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
	public string defaultText = "";
}
