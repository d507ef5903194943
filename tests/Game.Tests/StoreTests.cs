// Jobs 9-11: buying gems through the carrier, free gems, ads and analytics (the Chinese build).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AndroidStandIns;
using Xunit;

public class StoreTests : IDisposable
{
	/// <summary>
	/// Each test instance gets its own fresh temporary folder as the game's data folder, so saved
	/// stats from one test never reach another; Dispose deletes it recursively.
	/// </summary>
	readonly string data = Directory.CreateTempSubdirectory().FullName;
	/// <summary>
	/// Collects the host's output; PlayAndGoHome appends it to failure messages so a failing click
	/// shows what the game printed.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public void Dispose()
	{
		// TOMActivity.Paid is static, so it is reset here to keep a paid state from carrying into
		// the next test.
		TOMActivity.Paid = false;
		Directory.Delete(data, true);
	}

	// The Chinese build on a phone with the SIM and WeChat given; the SIM is read afresh (tests
	// without the host may have left a channel behind).
	GameHost Start(string sim = "", bool weChat = false, string connectionUrl = null) => GameHost.Start(data, output, () =>
	{
		UberManager.buildInfo.chineseVersion = true;
		UberManager.fv = true;
		SIM_Manager.iapChannel = null;
		SOMActivity.OperatorCode = sim;
		WCOMActivity.WeChatInstalled = weChat;
		Scene.ConnectionCheckUrl = connectionUrl;
	});

	/// <summary>
	/// Reads one stat from the shared stats array, using the enum value as the index.
	/// </summary>
	static float Stats(Stat s) => UberManager.stats[(int)s];

	// The calls the phone's Java side took since the start, as it logs them ("TOMActivity.BuyItem(...)").
	static int Count(string call) => EngineLoop.Log.Count(l => l.StartsWith(call + "("));
	/// <summary>
	/// Returns the most recent logged call on that plugin, or null if none was logged since the
	/// host started.
	/// </summary>
	static string Last(string plugin) => EngineLoop.Log.LastOrDefault(l => l.StartsWith(plugin + "."));

	GameHost GemStore(GameHost host)
	{
		Assert.True(host.Click("Btn_GemStore"));
		Assert.Contains("screen: GemStore", host.Show());
		return host;
	}

	[Fact]
	public void GemPackOnTelecomSimReachesTheCarrierAndPaysOnlyWhenPaid()
	{
		GameHost host = GemStore(Start("46003"));
		Assert.True(host.Click("Btn_Gems1000"));
		Assert.Contains(EngineLoop.Log, l => l.StartsWith("TOMActivity.BuyItem(5159704, "));
		// Without payment the click only reaches the carrier, so gems stay at their starting 10
		// and ads stay active.
		Assert.Equal(10, Stats(Stat.gems));
		Assert.Equal(0, Stats(Stat.adsInactive));

		TOMActivity.Paid = true;
		host.Click("Btn_Gems1000");
		// With Paid set, the same pack is credited: 10 + 1000 = 1010 gems, and adsInactive becomes
		// 1.
		Assert.Equal(1010, Stats(Stat.gems));
		Assert.Equal(1, Stats(Stat.adsInactive));
		string shown = host.Show();
		Assert.Contains("Sprt_GotGems/Lbl_GotGems: You got\\n1 000 gems!", shown);
		Assert.DoesNotContain("Lbl_InAppInfo", shown);
		Assert.DoesNotContain("Exception", string.Join("\n", EngineLoop.Log));

		TOMActivity.Paid = false;
		// Starting again on the same data folder checks that both stats were saved, not just held
		// in memory.
		Start();
		Assert.Equal(1010, Stats(Stat.gems));
		Assert.Equal(1, Stats(Stat.adsInactive));
	}

	[Fact]
	public void TheSimPicksTheCarrierAndAnUnknownSimBuysNothing()
	{
		ChineseIAP pack = ChineseIAPsManager.chineseIaps[1];
		foreach (string code in new[] { "46000", "46001", "" })
		{
			GemStore(Start(code)).Click("Btn_Gems4000");
			// Only the SIM code compared here may reach this plugin; for the other codes Last must
			// return null.
			Assert.Equal(code == "46000" ? "ChinamobileIAPPlugin.purchase(" + pack.mmPaycode + ", 1, null)" : null, Last("ChinamobileIAPPlugin"));
			Assert.Equal(code == "46001" ? "ChinaunicomIAPPlugin.pay(" + pack.unicomSku + ")" : null, Last("ChinaunicomIAPPlugin"));
			Assert.Equal(0, Count("TOMActivity.BuyItem"));
			Assert.Equal(10, Stats(Stat.gems));
		}
		// The empty SIM code is the case that logs this message instead of buying.
		Assert.Contains("No carrier billing for this SIM, " + pack.chineseName + " not bought", EngineLoop.Log);
	}

	[Fact]
	public void WeChatSharePaysOnceADay()
	{
		GameHost host = GemStore(Start(weChat: true));
		host.Click("Btn_WeChat");
		Assert.Equal(15, Stats(Stat.gems));
		Assert.Contains("Lbl_Gems: You got 5 gems!", host.Show());
		host.Click("Btn_Ok");
		// A second share on the same day sends nothing and pays nothing, so gems stay at 10 + 5 =
		// 15.
		host.Click("Btn_WeChat");
		Assert.Contains("Btn_WeChat/Lbl_GemItem: Come back tomorrow", host.Show());
		Assert.Equal(1, Count("WCOMActivity.SendWeb"));
		Assert.Equal(15, Stats(Stat.gems));

		host.Click("Btn_VideoReward");
		Assert.True(GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
	}

	// Not in the Chinese build, which hides the button; the award screen goes to the gem store only while it shows.
	[Fact]
	public void LikingTheFacebookPagePaysOnce()
	{
		GameHost host = GameHost.Start(data, output);
		host.Click("Btn_Facebook");
		// Four seconds of game time pass after each click so a delayed award can land before the
		// next step; two visits still pay 5 gems only once.
		host.Wait(4f);
		host.Click("Btn_Facebook");
		host.Wait(4f);
		Assert.Equal(15, Stats(Stat.gems));
		Assert.Equal(2, EngineLoop.Log.Count(l => l.StartsWith("Application.OpenURL")));
		Assert.DoesNotContain("Lbl_GotGems", GemStore(host).Show());
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Coroutine couldn't be started"));
	}

	[Fact]
	public void AppWallPaysOnReturnOnlyWithAConnection()
	{
		// Port 0 lets the OS pick a free port; the listener is stopped at once, so nothing answers
		// on the URL and the connection check fails.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		GameHost host = GemStore(Start(connectionUrl: url));
		host.Click("Btn_Wandoujia");
		Assert.Contains("Lbl_Gems: No internet connection", host.Show());
		Return(host);
		Assert.Equal(10, Stats(Stat.gems));
		Assert.Equal(0, Count("WOMActivity.openAppWall"));
		host.Click("Btn_Ok");

		using HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		int asked = 0;
		// Counts requests in the background; the loop ends when disposing the listener makes
		// GetContext throw.
		Task.Run(() => { try { while (true) { HttpListenerContext c = server.GetContext(); asked++; c.Response.Close(); } } catch (Exception) { } });
		host.Click("Btn_Wandoujia");
		Assert.Equal(1, Count("WOMActivity.openAppWall"));
		Return(host);
		Assert.Equal(15, Stats(Stat.gems));
		Assert.Contains("Lbl_Gems: You got 5 gems!", host.Show());
		// A second return after the reward pays nothing more.
		Return(host);
		Assert.Equal(15, Stats(Stat.gems));
		// Only the click made while the server ran reached it, and only once.
		Assert.Equal(1, asked);
	}

	// The player leaves for another app and comes back.
	static void Return(GameHost host)
	{
		// Pausing and then resuming stands in for the player switching away and back.
		host.Pause(true);
		host.Pause(false);
	}

	void PlayAndGoHome(GameHost host)
	{
		// Each click must succeed; a failure message carries the button, the current screen and
		// the output so far.
		foreach (string b in new[] { "Btn_Monsters", "Btn_Monster1", "Btn_Pause", "Btn_Home" })
			Assert.True(host.Click(b), b + "\n" + host.Show() + output);
		Assert.Contains("screen: MainMenu", host.Show());
	}

	[Fact]
	public void EveryThirdCountedTryShowsAnInterstitialUntilAPurchase()
	{
		Start();
		foreach (Stat s in new[] { Stat.everSeenTutorial, Stat.everSeenStorageTutorial, Stat.everSeenScriptedTutorial }) UberManager.stats[(int)s] = 1;
		UberManager.SaveStats();
		// The first start saved the tutorial flags, so this start skips the tutorials and each
		// round trip is a plain try.
		GameHost host = Start("46003");
		PlayAndGoHome(host);
		Assert.Equal(0, Count("WOMActivity.openInterstitial"));
		PlayAndGoHome(host);
		// The first round trip opened no interstitial, the second opened one.
		Assert.Equal(1, Count("WOMActivity.openInterstitial"));

		TOMActivity.Paid = true;
		GemStore(host).Click("Btn_Gems1000");
		Assert.Equal(1010, Stats(Stat.gems));
		host.Click("Back");
		Return(host);
		PlayAndGoHome(host);
		PlayAndGoHome(host);
		PlayAndGoHome(host);
		// After the paid purchase, three more round trips open no further interstitial, so the
		// count stays at 1.
		Assert.Equal(1, Count("WOMActivity.openInterstitial"));
	}
}
