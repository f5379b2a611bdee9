using System.Collections.Generic;

// Stand-in for the Google Play billing plug-in, which can't be reached here. It holds the store's
// product list with prices and answers every purchase unpaid; only a test's own call sets paid.
// It remembers, for the run, the purchases that completed.
namespace Prime31
{
	public static class GoogleBilling
	{
		// For tests only: nothing in the game or the host sets it.
		public static bool paid;

		// The products bought in this run; StandIn.Reset starts a new run.
		internal static readonly List<string> bought = new List<string>();

		static readonly GoogleSkuInfo[] listing = {
			Sku("coinpack1", "10,000 Coins", "A small bag of coins.", "$0.99"),
			Sku("coinpack2", "50,000 Coins", "A chest of coins.", "$2.99"),
			Sku("coinpack3", "150,000 Coins", "A vault of coins.", "$5.99"),
			Sku("prolicense", "Pro License", "View every competition's fixtures, tables and results, not only your own.", "$1.99")
		};

		static GoogleSkuInfo Sku(string productId, string title, string description, string price)
		{
			GoogleSkuInfo sku = new GoogleSkuInfo();
			sku.productId = productId;
			sku.title = title;
			sku.description = description;
			sku.price = price;
			return sku;
		}

		public static List<GoogleSkuInfo> QueryProducts(string[] productIds)
		{
			List<GoogleSkuInfo> found = new List<GoogleSkuInfo>();
			foreach (GoogleSkuInfo sku in listing)
			{
				if (System.Array.IndexOf(productIds, sku.productId) >= 0)
					found.Add(sku);
			}
			return found;
		}

		public static bool Bought(string productId)
		{
			return bought.Contains(productId);
		}

		// Returns null when the purchase is paid, else the error.
		public static string Purchase(string productId)
		{
			if (paid) {
				bought.Add(productId);
				return null;
			}
			return "Payment not completed: Google Play billing is not available.";
		}
	}
}
