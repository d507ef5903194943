// Job 19: the carrier plug-ins of 002_part through the Android bridge and the Java-side stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AndroidStandIns;
using Xunit;

// Stands in for the game objects the plug-ins answer ("UI Root", "Container_GemStore", billing callbacks).
public class HeardMessages : MonoBehaviour
{
	public List<string> got = new List<string>();
	public void BoughtGems(int gems) => got.Add("BoughtGems " + gems);
	public void ShowGotGems(int gems) => got.Add("ShowGotGems " + gems);
	public void Buy(string message) => got.Add(message);
}

public class CarrierPluginTests : IDisposable
{
	// A fresh launch: engine reset, the plug-ins' static handles and events as at start.
	static void Launch(params Type[] plugins)
	{
		EngineLoop.Reset(Directory.CreateTempSubdirectory().FullName);
		foreach (FieldInfo f in plugins.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsInitOnly && !f.FieldType.IsValueType) f.SetValue(null, null);
	}

	static HeardMessages Receiver(string name) => new GameObject(name).AddComponent<HeardMessages>();

	static string[] Seen(List<object[]> calls) => calls.Select(c => string.Join(" ", c)).ToArray();

	public void Dispose()
	{
		SOMActivity.OperatorCode = "";
		TOMActivity.Paid = WCOMActivity.WeChatInstalled = false;
	}

	[Theory]
	[InlineData("46001", "unicom")]
	[InlineData("46000", "mm")]
	[InlineData("46003", "telecom")]
	[InlineData("", "unknown")]
	public void SimOperatorCodePicksTheChannel(string code, string channel)
	{
		Launch(typeof(SIM_Manager), typeof(SOMPlugin));
		SOMActivity.OperatorCode = code;
		new GameObject("SIM").AddComponent<SIM_Manager>();
		EngineLoop.Frame();
		Assert.Equal(channel, SIM_Manager.iapChannel);
	}

	static HeardMessages StartTelecom()
	{
		Launch(typeof(TOMPlugin), typeof(TOMCallback));
		GameObject callback = new GameObject("TOMCallback");
		callback.AddComponent<TOMCallback>();
		callback.AddComponent<TOMHelper>();
		EngineLoop.Frame();
		return Receiver("UI Root");
	}

	[Fact]
	public void TelecomBuyAnswersUnpaidAndGivesNoGems()
	{
		HeardMessages ui = StartTelecom();
		TOMPlugin.BuyItem("5159704", "gems");
		Assert.Contains(EngineLoop.Log, line => line.Contains("Telecom billing message: 5159704 false"));
		Assert.Empty(ui.got);
	}

	[Fact]
	public void TelecomBuyPaidByTheTestGivesGems()
	{
		HeardMessages ui = StartTelecom(), store = Receiver("Container_GemStore");
		TOMActivity.Paid = true;
		TOMPlugin.BuyItem("5159704", "gems");
		Assert.Equal(new[] { "BoughtGems 1000" }, ui.got);
		Assert.Equal(new[] { "ShowGotGems 1000" }, store.got);
	}

	[Fact]
	public void WeChatShareWorksOnlyAfterInitialize()
	{
		Launch(typeof(WCOMPlugin), typeof(WCOMCallback));
		WCOMActivity.Calls.Clear();
		WCOMActivity.WeChatInstalled = true;
		new GameObject("WCOMCallback").AddComponent<WCOMCallback>();
		List<string> shared = new List<string>();
		WCOMCallback.OnShare += shared.Add;
		WCOMPlugin.SendLink("http://x", "title", "text", "thumb.png", false);
		Assert.False(WCOMPlugin.WeChatExist());
		Assert.Empty(WCOMActivity.Calls);
		WCOMPlugin.Initialize("wx1");
		WCOMPlugin.SendLink("http://x", "title", "text", "thumb.png", false);
		Assert.Equal(new[] { "Initialize wx1", "SendWeb http://x title text thumb.png False" }, Seen(WCOMActivity.Calls));
		Assert.Equal(new[] { "SendWeb true" }, shared);
		Assert.True(WCOMPlugin.WeChatExist());
	}

	[Fact]
	public void AppWallOpensOnlyAfterAdsInit()
	{
		Launch(typeof(WOMPlugin));
		WOMActivity.Calls.Clear();
		WOMPlugin.OpenAppWall("wall");
		Assert.Empty(WOMActivity.Calls);
		WOMPlugin.IntializeAdsSDK("id", "key", "inter");
		WOMPlugin.OpenAppWall("wall");
		Assert.Equal(new[] { "initializeWOM id key inter", "openAppWall wall" }, Seen(WOMActivity.Calls));
	}

	[Fact]
	public void ChinaMobilePurchaseReachesJavaAndComesBackUnpaid()
	{
		Launch(typeof(ChinamobileIAP));
		ChinamobileIAPPlugin.Calls.Clear();
		HeardMessages callback = Receiver("ChinamobileIAPCallback");
		ChinamobileIAP.Instance().Initialize("app", "key", new[] { "gems" }, new string[0], new string[0], "http://r");
		ChinamobileIAP.Instance().Purchase("gems");
		Assert.Equal(new object[] { "purchase", "gems", 1, null }, ChinamobileIAPPlugin.Calls.Last());
		Assert.Equal("initialize", ChinamobileIAPPlugin.Calls[0][0]);
		Assert.Equal(new[] { "gems false" }, callback.got);
	}

	[Fact]
	public void ChinaUnicomPayReachesJavaAndComesBackUnpaid()
	{
		Launch(typeof(ChinaunicomIAP));
		ChinaunicomIAPPlugin.Calls.Clear();
		HeardMessages callback = Receiver("ChinaunicomIAPCallback");
		ChinaunicomIAP.Instance().Init("key");
		ChinaunicomIAP.Instance().Pay("gems");
		Assert.Equal(new[] { "init key", "pay gems" }, Seen(ChinaunicomIAPPlugin.Calls));
		Assert.Equal(new[] { "gems false" }, callback.got);
	}
}
