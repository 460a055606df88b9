// Stand-in for NGUI's UILabel (plain): a text widget holding its text.
public class UILabel : UIWidget
{
	public string text = "";
}
