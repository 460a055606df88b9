/// <summary>
/// Base exchange-rate URL; GetConversionRates appends the dollar value to it.
/// </summary>
public static class LANRITORBitcoinPluginConfig
{
	public static readonly string BLOCKCHAIN_BITCOIN_EXCHANGE_RATES_URL = "https://blockchain.info/tobtc?currency=USD&value=";
}
