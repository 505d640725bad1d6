using System.Linq;
using Jalvivio.Security;
using OnePF;
using QuareDor.Api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine stand-in with an empty data folder, and builds the scene objects
/// it needs as a scene would hold them.
/// </summary>
public abstract class Stage
{
	protected Stage()
	{
		Host.Reset();
		OpenIAB.storeDetails.Clear();
		GameWorldLevel.currentWorldLevel = string.Empty;
		GameWorldLevel.power = 1;
		Score.score = 0;
		LoaderData.scenesToLoad = LoaderData.Scenes.MENU;
	}

	protected static InjectionBinder Main
	{
		get { return Context.firstContext.injectionBinder; }
	}

	/// <summary>The first scene, as the example holds it, after one frame.</summary>
	protected static GameObject StartMain()
	{
		GameObject main = Program.FirstScene();
		Host.Frame();
		return main;
	}

	protected static void NoExceptions()
	{
		Assert.DoesNotContain(Host.log, line => line.StartsWith("Exception"));
	}

	/// <summary>This device's player row as the game stores it, encrypted.</summary>
	protected static void SavePlayer(string gold, string diamonds, string levelCompleted, string giftUsed)
	{
		AnoCrypt crypt = new AnoCrypt();
		new SqliteDatabase("config.db").ExecuteNonQuery("INSERT OR REPLACE INTO player (guid, gold, diamond, level_completed, giftUsed) VALUES (@p0, @p1, @p2, @p3, @p4)",
			crypt.Encrypt(SystemInfo.deviceUniqueIdentifier), crypt.Encrypt(gold), crypt.Encrypt(diamonds), crypt.Encrypt(levelCompleted), crypt.Encrypt(giftUsed));
	}

	/// <summary>A column of this device's player row, decrypted.</summary>
	protected static string Player(string column)
	{
		AnoCrypt crypt = new AnoCrypt();
		DataTable table = new SqliteDatabase("config.db").ExecuteQuery("SELECT " + column + " FROM player WHERE guid = @p0", crypt.Encrypt(SystemInfo.deviceUniqueIdentifier));
		return crypt.Decrypt((string)table[0][column]);
	}

	protected static object Setting(string column)
	{
		return new SqliteDatabase("config.db").ExecuteQuery("SELECT " + column + " FROM settings").Rows.Single()[column];
	}

	protected static void Press(string button)
	{
		GUI.Click(button);
		Host.Frame();
	}
}
