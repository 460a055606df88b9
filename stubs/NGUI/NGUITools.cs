// Stand-in for NGUI's NGUITools (plain): holds the volume of NGUI's UI sounds.
public static class NGUITools
{
	public static float soundVolume = 1f;
}
