/*
 * Supplies fixed resource paths, name suffixes and the explosion duration, the world and level
 * list built in the constructor, and the player's gold, diamonds and reached level read from
 * config.db once injection calls PostConstruct. Until PostConstruct runs, gold and diamonds are 0
 * and levelCompleted is null.
 */
using System.Collections.Generic;
using Jalvivio.Security;
using UnityEngine;

namespace QuareDor
{
	public class CommonConfig : ICommonConfig
	{
		private AnoCrypt crypt = new AnoCrypt();

		public List<World> worlds { get; private set; }

		public string prefabsLocation { get { return "prefabs/"; } }

		public string characterLocationPlayer { get { return "characters/player/"; } }

		public string characterLocationNPC { get { return "characters/npc/"; } }

		public string npcSuffix { get { return "_badGuy"; } }

		public string playerSuffix { get { return "_goodGuy"; } }

		public float bombExplosionDuration { get { return 1f; } }

		public int playerGold { get; set; }

		public int playerDiamonds { get; set; }

		public string levelCompleted { get; private set; }

		public CommonConfig()
		{
			worlds = new List<World>
			{
				new World("World 1", "world01", new List<Level> { new Level("Level 1", "level01"), new Level("Level 2", "level02") })
			};
		}

		/// <summary>
		/// Reads this device's player row, whose guid and values are stored encrypted. A device without
		/// a row starts with one of 0 gold, 0 diamonds, level "0-0" and the gift unused.
		/// </summary>
		[PostConstruct]
		public void PostConstruct()
		{
			// The lookup compares against the encrypted device id, the same form in which a new
			// row's guid is inserted below.
			string guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
			SqliteDatabase sqlDB = new SqliteDatabase("config.db");
			string query = "SELECT gold, diamond, level_completed FROM `player` WHERE guid = @p0";
			DataTable table = sqlDB.ExecuteQuery(query, guid);
			if (table.Rows.Count == 0)
			{
				sqlDB.ExecuteNonQuery("INSERT INTO `player` (guid, gold, diamond, level_completed, giftUsed) VALUES (@p0, @p1, @p2, @p3, @p4)",
					guid, crypt.Encrypt("0"), crypt.Encrypt("0"), crypt.Encrypt("0-0"), crypt.Encrypt("0"));
				// Reads the new row back so the parsing below handles a new and an existing player
				// the same way.
				table = sqlDB.ExecuteQuery(query, guid);
			}
			DataRow row = table[0];
			// Each stored value is decrypted and then parsed; a value that does not parse as an
			// int throws.
			playerGold = int.Parse(crypt.Decrypt((string)row["gold"]));
			playerDiamonds = int.Parse(crypt.Decrypt((string)row["diamond"]));
			levelCompleted = crypt.Decrypt((string)row["level_completed"]);
		}
	}
}
