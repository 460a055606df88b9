// Stand-in for NGUI's UIWidget (plain): the base of the drawn widgets, holding their tint.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	// Where a widget or a layout is anchored; the callers only name Top.
	public enum Pivot
	{
		Top
	}

	public Color color = Color.white;
}
