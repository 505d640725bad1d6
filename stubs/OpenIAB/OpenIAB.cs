// Billing stand-in (not OpenIAB): no store is reached. Billing reports itself supported, and the
// inventory answers unpaid: no purchases, and no SKU details but those a test's own call put into
// storeDetails.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "google";
		public const string STORE_AMAZON = "amazon";
		public const string STORE_SAMSUNG = "samsung";
		public const string STORE_YANDEX = "yandex";
	}

	public static class OpenIAB_iOS
	{
		public const string STORE = "ios";
	}

	public static class OpenIAB_WP8
	{
		public const string STORE = "wp8";
	}

	public enum OptionsVerifyMode
	{
		VERIFY_EVERYTHING
	}

	public enum SearchStrategy
	{
		INSTALLER_THEN_BEST_FIT
	}

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
		public SearchStrategy storeSearchStrategy;
	}

	public class SkuDetails
	{
		public string Title;
	}

	public class Inventory
	{
		private readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();

		internal Inventory(IEnumerable<string> skus)
		{
			foreach (string sku in skus)
			{
				SkuDetails found;
				if (OpenIAB.storeDetails.TryGetValue(sku, out found))
				{
					details[sku] = found;
				}
			}
		}

		public bool HasDetails(string sku)
		{
			return details.ContainsKey(sku);
		}

		public SkuDetails GetSkuDetails(string sku)
		{
			return details[sku];
		}
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;

		internal static void BillingSupported()
		{
			if (billingSupportedEvent != null)
			{
				billingSupportedEvent();
			}
		}

		internal static void QueryInventorySucceeded(Inventory inventory)
		{
			if (queryInventorySucceededEvent != null)
			{
				queryInventorySucceededEvent(inventory);
			}
		}
	}

	public static class OpenIAB
	{
		/// <summary>Stand-in-only: each SKU's store ids by store.</summary>
		public static readonly Dictionary<string, Dictionary<string, string>> skuMap = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>Stand-in-only: the details the store reports, filled only by a test's own call.</summary>
		public static readonly Dictionary<string, SkuDetails> storeDetails = new Dictionary<string, SkuDetails>();

		public static void mapSku(string sku, string storeName, string storeSku)
		{
			if (!skuMap.ContainsKey(sku))
			{
				skuMap[sku] = new Dictionary<string, string>();
			}
			skuMap[sku][storeName] = storeSku;
		}

		public static void init(Options options)
		{
			// This stub ignores the options and fires billingSupported at once, inside init. The
			// OpenIAB plugin asks the store and reports support or failure later, by event.
			OpenIABEventManager.BillingSupported();
		}

		public static void queryInventory(string[] skus)
		{
			// The inventory event fires at once, during this call, with only the SKUs found in
			// storeDetails. The OpenIAB plugin answers later, from the store.
			OpenIABEventManager.QueryInventorySucceeded(new Inventory(skus));
		}
	}
}
