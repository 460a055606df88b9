namespace Example
{
	public static class TesterScenes
	{
		public static void Register(string mode)
		{
		}
	}
}
