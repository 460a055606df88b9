using aswangapocalypse;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class WardrobeTests
	{
		[Fact]
		public void BuyingASuitDeductsItsPriceAndTooFewCoinsChangeNothing()
		{
			Host.Start(Host.GAME, null, Host.OfflineFolder);
			WardrobeManager wardrobe = new WardrobeManager();
			wardrobe.InitItems();
			int price = wardrobe.GetPriceByIndex(4);
			ObscuredPrefs.SetInt("InventoryCoins", price + 10);

			Assert.True(wardrobe.BuyWardrobe(4));
			Assert.Equal(10, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.Equal(1, wardrobe.GetAquiredStatusByIndex(4));

			Assert.False(wardrobe.BuyWardrobe(5));
			Assert.Equal(10, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.Equal(0, wardrobe.GetAquiredStatusByIndex(5));
		}
	}
}
