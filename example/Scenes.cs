namespace Example
{
	/// <summary>
	/// Unity's scenes and prefabs, built in code, for each mode.
	/// </summary>
	public static class Scenes
	{
		public const string APP42_TESTER = "app42-tester";
		public const string BITCOIN_TESTER = "bitcoin-tester";

		public static void Register(string mode)
		{
			if (mode == APP42_TESTER || mode == BITCOIN_TESTER)
			{
				TesterScenes.Register(mode);
				return;
			}
			MenuScenes.Register();
			GamePrefabs.Register();
		}
	}
}
