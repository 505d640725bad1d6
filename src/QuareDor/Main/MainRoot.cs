/*
 * Entry point of the main scene: Awake starts Unity Ads where the platform supports them, and
 * Start registers store-specific product ids for eleven in-app items, creates the main context and
 * activates Google Play Games. Each item has one internal SKU mapped for five stores: Google,
 * Amazon, Samsung, iOS and Windows Phone 8. The context is built only after every mapping, so the
 * table is complete before the context exists.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using OnePF;
using strange.extensions.context.impl;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace QuareDor.Main
{
	public class MainRoot : ContextView
	{
		// In App Billing
		private const string SKU_DETONATOR = "detonator";
		private const string SKU_SHIELD = "shield";
		private const string SKU_TNT = "tnt";
		private const string SKU_RESCUE = "rescue";
		private const string SKU_ADFREE = "adfree";

		private const string SKU_DIAMOND_PACK1 = "diamond_pack1";
		private const string SKU_DIAMOND_PACK2 = "diamond_pack2";
		private const string SKU_DIAMOND_PACK3 = "diamond_pack3";
		
		private const string SKU_GOLD_PACK1 = "gold_pack1";
		private const string SKU_GOLD_PACK2 = "gold_pack2";
		private const string SKU_GOLD_PACK3 = "gold_pack3";

		/// <summary>
		/// Unity calls every Awake before any Start, so ads are set up before the billing table and
		/// the context.
		/// </summary>
		private void Awake()
        {
			// Passed to Initialize; false requests live ads rather than test ads.
			bool testModeEnabled = false;
			// Unity Monetize Id
			string gameId = "YOUR_UNITY_ADS_GAME_ID";

			if (Advertisement.isSupported)
			{
				// Precaching and the log level are set before Initialize so they hold from the
				// start; only errors are logged.
				Advertisement.allowPrecache = true;
				Advertisement.debugLevel = Advertisement.DebugLevel.ERROR;
				Advertisement.Initialize(gameId, testModeEnabled);
			}
			else
			{
				// On other platforms no ads are set up and startup goes on.
				Debug.LogWarning("Unity Ads not supported on this platform");
			}
		}

		private void Start()
		{
			// Setting SKU in app billing options to the platform store
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OpenIAB_Android.STORE_GOOGLE, SKU_DETONATOR);
			// Pattern for every item: Google and Windows Phone 8 use the internal SKU unchanged,
			// Amazon and iOS prefix it with "dl_", and Samsung uses a path ending in it; for
			// example "tnt" maps to "dl_tnt" on Amazon and iOS.
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OpenIAB_Android.STORE_AMAZON, "dl_detonator");
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/detonator");
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OpenIAB_iOS.STORE, "dl_detonator");
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OpenIAB_WP8.STORE, SKU_DETONATOR );

			OnePF.OpenIAB.mapSku(SKU_SHIELD, OpenIAB_Android.STORE_GOOGLE, SKU_SHIELD);
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OpenIAB_Android.STORE_AMAZON, "dl_shield");
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/shield");
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OpenIAB_iOS.STORE, "dl_shield");
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OpenIAB_WP8.STORE, SKU_SHIELD);

			OnePF.OpenIAB.mapSku(SKU_TNT, OpenIAB_Android.STORE_GOOGLE, SKU_TNT);
			OnePF.OpenIAB.mapSku(SKU_TNT, OpenIAB_Android.STORE_AMAZON, "dl_tnt");
			OnePF.OpenIAB.mapSku(SKU_TNT, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/tnt");
			OnePF.OpenIAB.mapSku(SKU_TNT, OpenIAB_iOS.STORE, "dl_tnt");
			OnePF.OpenIAB.mapSku(SKU_TNT, OpenIAB_WP8.STORE, SKU_TNT);

			OnePF.OpenIAB.mapSku(SKU_RESCUE, OpenIAB_Android.STORE_GOOGLE, SKU_RESCUE);
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OpenIAB_Android.STORE_AMAZON, "dl_rescue");
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/rescue");
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OpenIAB_iOS.STORE, "dl_rescue");
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OpenIAB_WP8.STORE, SKU_RESCUE);
			
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OpenIAB_Android.STORE_GOOGLE, SKU_ADFREE);
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OpenIAB_Android.STORE_AMAZON, "dl_adfree");
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/adfree");
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OpenIAB_iOS.STORE, "dl_adfree");
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OpenIAB_WP8.STORE, SKU_ADFREE);
			
			// Currency packs follow the same pattern; diamond_pack1 becomes "dl_diamond_pack1" for
			// Amazon and iOS.
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OpenIAB_Android.STORE_GOOGLE, SKU_DIAMOND_PACK1);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OpenIAB_Android.STORE_AMAZON, "dl_diamond_pack1");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/diamond_pack1");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OpenIAB_iOS.STORE, "dl_diamond_pack1");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OpenIAB_WP8.STORE, SKU_DIAMOND_PACK1);

			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OpenIAB_Android.STORE_GOOGLE, SKU_DIAMOND_PACK2);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OpenIAB_Android.STORE_AMAZON, "dl_diamond_pack2");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/diamond_pack2");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OpenIAB_iOS.STORE, "dl_diamond_pack2");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OpenIAB_WP8.STORE, SKU_DIAMOND_PACK2);

			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OpenIAB_Android.STORE_GOOGLE, SKU_DIAMOND_PACK3);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OpenIAB_Android.STORE_AMAZON, "dl_diamond_pack3");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/diamond_pack3");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OpenIAB_iOS.STORE, "dl_diamond_pack3");
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OpenIAB_WP8.STORE, SKU_DIAMOND_PACK3);

			// Gold packs keep the same pattern, so a new item needs all five calls to have an id
			// on every store.
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OpenIAB_Android.STORE_GOOGLE, SKU_GOLD_PACK1);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OpenIAB_Android.STORE_AMAZON, "dl_gold_pack1");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/gold_pack1");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OpenIAB_iOS.STORE, "dl_gold_pack1");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OpenIAB_WP8.STORE, SKU_GOLD_PACK1);

			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OpenIAB_Android.STORE_GOOGLE, SKU_GOLD_PACK2);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OpenIAB_Android.STORE_AMAZON, "dl_gold_pack2");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/gold_pack2");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OpenIAB_iOS.STORE, "dl_gold_pack2");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OpenIAB_WP8.STORE, SKU_GOLD_PACK2);

			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OpenIAB_Android.STORE_GOOGLE, SKU_GOLD_PACK3);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OpenIAB_Android.STORE_AMAZON, "dl_gold_pack3");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/gold_pack3");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OpenIAB_iOS.STORE, "dl_gold_pack3");
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OpenIAB_WP8.STORE, SKU_GOLD_PACK3);

        	// The context is built from this view only once the SKU table is complete.
        	context = new MainContext(this);

			// Activate the Google Play Games platform
			PlayGamesPlatform.Activate();
        }

	}
}
