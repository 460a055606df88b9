namespace Example
{
	public static class MenuScenes
	{
		public static void Register()
		{
		}
	}
}
