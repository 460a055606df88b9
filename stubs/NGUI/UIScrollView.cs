// Stand-in for NGUI's UIScrollView (plain): no scrolling is modelled; it holds the pivot its
// content is aligned to.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot;

	// The content stays where its transforms put it: there is no scroll offset to reset.
	public void ResetPosition()
	{
	}
}
