// Stand-in for NGUI's UISprite (plain): a widget holding the name of the atlas sprite it shows.
public class UISprite : UIWidget
{
	public string spriteName = "";
}
