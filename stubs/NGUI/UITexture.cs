// Stand-in for NGUI's UITexture (plain): a widget holding the texture it shows.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
