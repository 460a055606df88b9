// Replacement for blockchain.info's exchange-rate service, https://blockchain.info/tobtc?currency=USD&value=N,
// which answers what N US dollars are worth in bitcoins. WWW hands it the URL with the rate that it keeps in
// the WWW folder (example/www/blockchain.info/tobtc: bitcoins per US dollar); it answers value times rate.
// Another currency or a value that is not a number is a bad request.
using System;
using System.Globalization;

namespace ExchangeRate
{
	static class BlockchainInfo
	{
		internal const string Host = "blockchain.info";
		internal const string Path = "tobtc";

		// The answer to the query of a tobtc URL, or null with error set.
		internal static string ToBtc(Uri uri, string ratePerUsd, out string error)
		{
			string currency = null, value = null;
			foreach (string pair in uri.Query.TrimStart('?').Split('&'))
			{
				string[] kv = pair.Split(new[] { '=' }, 2);
				if (kv.Length == 2 && kv[0] == "currency")
					currency = Uri.UnescapeDataString(kv[1]);
				else if (kv.Length == 2 && kv[0] == "value")
					value = Uri.UnescapeDataString(kv[1]);
			}
			decimal amount;
			if (currency != "USD" || !decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
			{
				error = "400 Bad Request";
				return null;
			}
			error = null;
			decimal rate = decimal.Parse(ratePerUsd.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
			return Math.Round(amount * rate, 8).ToString("0.########", CultureInfo.InvariantCulture);
		}
	}
}
