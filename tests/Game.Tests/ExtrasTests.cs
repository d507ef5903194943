// Jobs 12-15: rating, the age gate, cross-promotion and more games, the photoshoot (with job 18's
// touch control of its picture).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AndroidStandIns;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so each test gets its own empty folder for the game's
/// saved data, deleted in Dispose; a test that starts the game twice in it sees the first run's
/// saves.
/// </summary>
public class ExtrasTests : IDisposable
{
	readonly string data = Directory.CreateTempSubdirectory().FullName;

	public void Dispose()
	{
		Directory.Delete(data, true);
	}

	static Containers Screen_ => (Containers)GameHost.Gui.currentContainerIndex;
	static GameObject Container(Containers c) => GameHost.Gui.menuContainers[(int)c];
	// The game's answers to the rating service's prompts, and the pages it opened.
	static int Prompted => EngineLoop.Log.Count(l => l == "PROMPTING FOR RATING");
	/// <summary>
	/// Substring(20) cuts the 20 characters of "Application.OpenURL " so only the address remains.
	/// </summary>
	static string[] Opened => EngineLoop.Log.Where(l => l.StartsWith("Application.OpenURL ")).Select(l => l.Substring(20)).ToArray();

	// Files and downloads load in the background, in real time: frames run until cond holds (10 s at most).
	static void Until(GameHost host, Func<bool> cond)
	{
		// The condition is checked before each 0.1 s step of game time; after 10 s of real time
		// the loop stops without failing, and the caller's asserts report what is missing.
		for (var sw = System.Diagnostics.Stopwatch.StartNew(); !cond() && sw.Elapsed.TotalSeconds < 10;) host.Wait(0.1f);
	}

	// A second clearing of the storage just done, as StorageCleared leaves it.
	static void ClearedAgain()
	{
		UberManager.stats[(int)Stat.totalClearedTimes] = 2;
		// justCleared is private, so it is set by reflection on the running GUI instance; if the
		// field is renamed, GetField returns null and this line throws.
		typeof(GUI_Control).GetField("justCleared", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GameHost.Gui, true);
	}

	[Fact]
	public void RateButtonShowsTheRateScreenYesThanksRecordsTheRatingAndNoLaterPromptShows()
	{
		GameHost host = GameHost.Start(data);
		UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
		host.Click("Storage");
		ClearedAgain();
		host.Click("Back");
		Assert.Equal(Containers.Rate, Screen_);
		host.Click("Btn_Later");
		Assert.Equal(Containers.MainMenu, Screen_);
		Assert.Contains("UniRate: remind later", EngineLoop.Log);

		host.Click("RateButton");
		Assert.Equal(Containers.Rate, Screen_);
		GUI_RateDialog dialog = Container(Containers.Rate).GetComponentInChildren<GUI_RateDialog>();
		bool thanksWhenRated = false;
		// The labels are checked at the moment the store page opens, because by the end of the
		// click the dialog has already gone back to the main menu.
		Action<string> seen = l => { if (l.StartsWith("Application.OpenURL")) thanksWhenRated = dialog.thanxLbl.activeInHierarchy && !dialog.rateLbl.activeInHierarchy; };
		EngineLoop.Logged += seen;
		// The handler is removed in finally so the static Logged event stops calling it in later
		// tests, even when the click throws.
		try { host.Click("Btn_Yes"); } finally { EngineLoop.Logged -= seen; }
		Assert.True(thanksWhenRated);
		Assert.True(UniRate.Instance.ratedThisVersion);
		Assert.Equal(UniRate.StoreUrl, Opened.Single());
		Assert.Equal(Containers.MainMenu, Screen_);

		host.Click("Storage");
		ClearedAgain();
		host.Click("Back");
		Assert.Equal(Containers.MainMenu, Screen_);
		Assert.Equal(2, Prompted);
	}

	[Fact]
	public void AgeGateRunsTheRatingOnlyAfterTheAskedSwipe()
	{
		GameHost host = GameHost.Start(data, null, () => UberManager.buildInfo.ageProtection = true);
		GUI_AgeProtection gate = Container(Containers.AgeProtection).GetComponent<GUI_AgeProtection>();
		LabelText[] ways = { LabelText.SwipeLeft, LabelText.SwipeRight, LabelText.SwipeUp, LabelText.SwipeDown };
		// End points in the same order as ways, 400 or 300 pixels from the centre of the 1280 by
		// 720 screen where each drag starts; y grows upward, so (640, 660) is the swipe up.
		Vector2[] ends = { new Vector2(240, 360), new Vector2(1040, 360), new Vector2(640, 660), new Vector2(640, 60) };

		host.Click("RateButton");
		Assert.Equal(Containers.AgeProtection, Screen_);
		int asked = Array.IndexOf(ways, gate.apLabel.GetComponent<GUI_Label>().label);
		// asked ^ 1 swaps each pair, left with right and up with down: asked 2 (up) picks ends[3],
		// the swipe down.
		Vector2 wrong = ends[asked ^ 1];
		host.Drag(640, 360, wrong.x, wrong.y);
		Assert.Equal(Containers.MainMenu, Screen_);
		Assert.Equal(0, Prompted);

		host.Click("RateButton");
		Assert.Equal(Containers.AgeProtection, Screen_);
		// The asked direction is read again, as the gate may ask another one each time it opens.
		Vector2 right = ends[Array.IndexOf(ways, gate.apLabel.GetComponent<GUI_Label>().label)];
		host.Drag(640, 360, right.x, right.y);
		Assert.Equal(Containers.Rate, Screen_);
		Assert.Equal(1, Prompted);
	}

	// A PNG header is all the engine reads of an image: its size.
	static byte[] Png(int w, int h) =>
		new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, (byte)(w >> 8), (byte)w, 0, 0, (byte)(h >> 8), (byte)h };

	[Fact]
	public void MoreGamesAndCrossPromoShowTheServedPromotionsAndOpenThemWithNothingServedNoConnectionPlays()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		// Port 0 lets the system pick a free port; the probe is stopped so the HttpListener can
		// take that port.
		probe.Stop();
		HttpListener http = new HttpListener();
		http.Prefixes.Add(root);
		http.Start();
		string list = root + "a.png http://promo.test/a\n" + root + "b.png http://promo.test/b\n";
		Task.Run(async () =>
		{
			while (true)
			{
				HttpListenerContext ctx;
				// Stopping the listener in the finally below makes this wait throw, which ends the
				// serving task.
				try { ctx = await http.GetContextAsync(); } catch (Exception) { return; }
				string path = ctx.Request.Url.AbsolutePath;
				// a.png is 40 pixels wide and every other path 50, so the widths asserted below
				// show that each button got its own image.
				byte[] body = path == "/list.txt" ? System.Text.Encoding.UTF8.GetBytes(list) : path == "/a.png" ? Png(40, 20) : Png(50, 20);
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		});
		try
		{
			GameHost host = GameHost.Start(data, null, () => Scene.PromoListUrl = root + "list.txt");
			Until(host, () => GUI_CrossPromoReader.crossPromos.Count == 2);
			host.Click("Btn_MoreGames");
			Assert.Equal(Containers.MoreGames, Screen_);
			GUI_Carousel promos = Container(Containers.MoreGames).GetComponent<GUI_MoreGames>().myCarousel;
			Assert.True(promos.gameObject.activeInHierarchy);
			Assert.Equal(new[] { 40, 50 }, promos.orderedButtons.Select(b => b.GetComponent<UITexture>().mainTexture.width));
			Assert.Equal(new[] { "http://promo.test/a", "http://promo.test/b" }, promos.orderedButtons.Select(b => b.GetComponent<GUI_MoreGamesBtn>().myAppUrl));
			// A swipe to the left brings the second promotion to the centre.
			host.Drag(740, 360, 540, 360);
			host.Click("Promo_02");
			Assert.Equal("http://promo.test/b", Opened.Single());
			Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
			host.Click("Back");
			// The cross-promotion shows each promotion once, in the list's order.
			foreach (string link in new[] { "http://promo.test/a", "http://promo.test/b" })
			{
				host.Click("Btn_CrossPromo");
				Assert.Equal(Containers.CrossPromo, Screen_);
				host.Click("Txtr_Promo");
				Assert.Equal(link, Opened.Last());
				host.Click("Back");
			}
			host.Click("Btn_CrossPromo");
			Assert.Equal(Containers.MainMenu, Screen_);
		}
		finally { http.Stop(); }

		// The same data folder with the server stopped: the list cannot be fetched, so More Games
		// stays on the main menu and shows its no-connection mark.
		GameHost again = GameHost.Start(data, null, () => Scene.PromoListUrl = root + "list.txt");
		again.Wait(1f);
		again.Click("Btn_MoreGames");
		Assert.Equal(Containers.MainMenu, Screen_);
		Assert.True(Container(Containers.MainMenu).transform.Find("Panel_MainMenu/Carousel/Carrier/Btn_MoreGames/Sprt_NoConnection").gameObject.activeSelf);
	}

	[Fact]
	public void PhotoshootShowsThePictureAFingerMovesItItIsSharedToWeChatAndBackResumesPlay()
	{
		GameHost host = GameHost.Start(data, null, () => WCOMActivity.WeChatInstalled = true);
		host.Click("Monsters");
		host.Click("Btn_Monster1");
		Assert.Equal(Containers.InGame, Screen_);
		host.Key("P");
		// Waits until the result screen is current and no switch between screens is still under
		// way (index -1).
		Until(host, () => Screen_ == Containers.PhotoshootResult && GameHost.Gui.switchingToContainerIndex == -1);
		Assert.Equal(Containers.PhotoshootResult, Screen_);
		Transform shot = Container(Containers.PhotoshootResult).transform.Find("Panel_PhotoshootResult/PhotoshootTexture");
		Assert.Equal(Screen.width, shot.GetComponent<UITexture>().mainTexture.width);
		UIWidget frame = shot.Find("PhotoshootBackground").GetComponent<UIWidget>();
		// With the 1280 by 720 screen: 318 * 1280 / 720 = 565.33, cut to 565.
		Assert.Equal((int)(318f * Screen.width / Screen.height), frame.width);
		Assert.Equal(318, frame.height);
		// A finger moves the picture (GUI_ImageTouchControl), which stays on its panel.
		Vector2 at = Scene.ScreenPos(shot.gameObject);
		host.Drag(at.x, at.y, at.x + 120f, at.y - 60f);
		host.Wait(0.5f);
		Assert.True((at + new Vector2(120f, -60f) - Scene.ScreenPos(shot.gameObject)).magnitude < 0.01f);
		Assert.Equal("Panel_PhotoshootResult", shot.parent.name);
		// Two fingers turn it a quarter and scale it by 1.5; the second, lifted and placed again,
		// goes on from there.
		at = Scene.ScreenPos(shot.gameObject);
		Quaternion turn0 = shot.rotation;
		float scale0 = shot.lossyScale.x;
		// Each call sets the touches, placed relative to the picture's screen position, and runs
		// one frame.
		void Fingers(params (float x, float y, TouchPhase phase)[] ts)
		{
			EngineLoop.SetTouches(Array.ConvertAll(ts, t => new Touch { position = at + new Vector2(t.x, t.y), phase = t.phase }));
			EngineLoop.Frame(GameHost.Dt);
		}
		Fingers((0f, 0f, TouchPhase.Began));
		Fingers((0f, 0f, TouchPhase.Stationary), (60f, 0f, TouchPhase.Began));
		Fingers((0f, 0f, TouchPhase.Stationary), (0f, 90f, TouchPhase.Moved));
		Fingers((0f, 0f, TouchPhase.Stationary), (0f, 90f, TouchPhase.Ended));
		Fingers((0f, 0f, TouchPhase.Stationary), (0f, 90f, TouchPhase.Began));
		// Trace: the second finger starts 60 to the right of the first and moves to 90 above it, a
		// quarter turn and a scale of 90 / 60 = 1.5; placed again at 90 above, it is the new
		// start, and its move to 99 adds 99 / 90 = 1.1 with no turn, so 1.5 * 1.1 = 1.65.
		Fingers((0f, 0f, TouchPhase.Stationary), (0f, 99f, TouchPhase.Moved));
		Assert.Equal(90f, Quaternion.Angle(turn0, shot.rotation), 1f);
		Assert.Equal(1.65f, shot.lossyScale.x / scale0, 0.01f);
		Fingers((0f, 0f, TouchPhase.Ended));
		// Called with no arguments, it clears the touches, so the clicks that follow are not mixed
		// with a held finger.
		EngineLoop.SetTouches();

		host.Click("Btn_Share");
		// "WCOMActivity.SendImage(" is 23 characters; the path runs up to the last ", ", so a
		// comma inside the path stays part of it.
		string sent = EngineLoop.Log.Single(l => l.StartsWith("WCOMActivity.SendImage(")), path = sent.Substring(23, sent.LastIndexOf(", ") - 23);
		Assert.StartsWith(Application.persistentDataPath, path);
		Assert.True(File.Exists(path));

		host.Click("Btn_Back");
		Assert.Equal(Containers.InGame, Screen_);
		Assert.Equal(1f, Time.timeScale);
		float played = Statics.secondsPlayed;
		host.Wait(1f);
		Assert.True(Statics.secondsPlayed > played);
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
	}
}
