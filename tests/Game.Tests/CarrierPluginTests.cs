// Job 19: the carrier plug-ins of 002_part through the Android bridge and the Java-side stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AndroidStandIns;
using Xunit;

public class CarrierPluginTests
{
	// A fresh launch: engine reset, the plug-ins' static handles and events as at start.
	static void Launch(params Type[] plugins)
	{
		EngineLoop.Reset(Directory.CreateTempSubdirectory().FullName);
		foreach (FieldInfo f in plugins.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsInitOnly && !f.FieldType.IsValueType) f.SetValue(null, null);
	}

	// The calls a plug-in's Java side took since the launch, as it logs them.
	static string[] Seen(string plugin) => EngineLoop.Log.Where(l => l.StartsWith(plugin + ".")).ToArray();

	// The purchases through each carrier are StoreTests'.
	[Fact]
	public void SimOperatorCodePicksTheChannel()
	{
		Launch(typeof(SIM_Manager), typeof(SOMPlugin));
		SOMActivity.OperatorCode = "46001";
		new GameObject("SIM").AddComponent<SIM_Manager>();
		EngineLoop.Frame();
		Assert.Equal("unicom", SIM_Manager.iapChannel);
	}

	[Fact]
	public void WeChatShareWorksOnlyAfterInitialize()
	{
		Launch(typeof(WCOMPlugin), typeof(WCOMCallback));
		WCOMActivity.WeChatInstalled = true;
		new GameObject("WCOMCallback").AddComponent<WCOMCallback>();
		List<string> shared = new List<string>();
		WCOMCallback.OnShare += shared.Add;
		WCOMPlugin.SendLink("http://x", "title", "text", "thumb.png", false);
		Assert.False(WCOMPlugin.WeChatExist());
		Assert.Empty(Seen("WCOMActivity"));
		WCOMPlugin.Initialize("wx1");
		WCOMPlugin.SendLink("http://x", "title", "text", "thumb.png", false);
		Assert.Equal(new[] { "WCOMActivity.Initialize(wx1)", "WCOMActivity.SendWeb(http://x, title, text, thumb.png, False)" }, Seen("WCOMActivity"));
		Assert.Equal(new[] { "SendWeb true" }, shared);
		Assert.True(WCOMPlugin.WeChatExist());
	}

	[Fact]
	public void AppWallOpensOnlyAfterAdsInit()
	{
		Launch(typeof(WOMPlugin));
		WOMPlugin.OpenAppWall("wall");
		Assert.Empty(Seen("WOMActivity"));
		WOMPlugin.IntializeAdsSDK("id", "key", "inter");
		WOMPlugin.OpenAppWall("wall");
		Assert.Equal(new[] { "WOMActivity.initializeWOM(id, key, inter)", "WOMActivity.openAppWall(wall)" }, Seen("WOMActivity"));
	}
}
