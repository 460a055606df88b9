namespace Example
{
	public static class GamePrefabs
	{
		public static void Register()
		{
		}
	}
}
