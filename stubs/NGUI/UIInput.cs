// Stand-in for NGUI's UIInput (plain): a text field holding what is typed.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
