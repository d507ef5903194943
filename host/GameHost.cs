// The player's side of the start: runs the frame loop over the scene that Scene builds and turns
// typed commands (click, key, touch, drag, wait, pause, resume, show, quit) into input, as NGUI's
// camera, the touch screen and the phone would deliver it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.AndroidStandIns;

public class GameHost
{
	public const float Dt = 1f / 30f;
	public TextWriter Out = TextWriter.Null;
	static Action<string> logHook;

	public static GUI_Control Gui
	{
		get { GameObject root = GameObject.Find("UI Root"); return root == null ? null : root.GetComponent<GUI_Control>(); }
	}

	// Starts the game on the saved data in dataDir (created if missing), as a new process would:
	// the scripts' static state begins afresh on a phone with no SIM and no WeChat, then setup (if
	// any) may set what the phone, the build and the scene hold before the scene is built; it
	// settles on the first screen.
	public static GameHost Start(string dataDir, TextWriter output = null, Action setup = null)
	{
		GameHost host = new GameHost();
		if (output != null) host.Out = output;
		if (logHook != null) EngineLoop.Logged -= logHook;
		EngineLoop.Reset(dataDir);
		FreshStatics();
		logHook = line => host.Out.WriteLine(line);
		EngineLoop.Logged += logHook;
		EngineLoop.LevelLoader = Scene.Load;
		SOMActivity.OperatorCode = "";
		WCOMActivity.WeChatInstalled = false;
		Scene.ConnectionCheckUrl = Scene.PromoListUrl = null;
		if (setup != null) setup();
		Scene.Start();
		host.Settle();
		return host;
	}

	// Static fields of the game's scripts and of NGUI back to the values they had at the first
	// start in this process (copies, so that play does not change the record).
	static List<KeyValuePair<FieldInfo, object>> firstStatics;

	static void FreshStatics()
	{
		Dictionary<object, object> memo = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		if (firstStatics != null)
		{
			foreach (KeyValuePair<FieldInfo, object> f in firstStatics) f.Key.SetValue(null, Copy(f.Value, memo));
			return;
		}
		firstStatics = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Assembly a in new[] { typeof(GUI_Control).Assembly, typeof(UICamera).Assembly })
			foreach (Type t in a.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) // events start with no subscribers (earlier runs may have left some)
							firstStatics.Add(new KeyValuePair<FieldInfo, object>(f, t.GetEvent(f.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) != null ? null : Copy(f.GetValue(null), memo)));
		FreshStatics();
	}

	// Lists, arrays and the scripts' plain data objects are copied (shared ones stay shared);
	// engine objects, strings and delegates are kept.
	static object Copy(object v, Dictionary<object, object> memo)
	{
		if (v == null || v is UnityEngine.Object || v is string || v is Delegate || v is Type || v.GetType().IsValueType) return v;
		if (memo.TryGetValue(v, out object done)) return done;
		Type t = v.GetType();
		if (v is Array a)
		{
			Array c = (Array)a.Clone();
			memo[v] = c;
			for (int i = 0; i < c.Length; i++) c.SetValue(Copy(c.GetValue(i), memo), i);
			return c;
		}
		if (v is IList l && t.IsGenericType)
		{
			IList c = (IList)Activator.CreateInstance(t);
			memo[v] = c;
			foreach (object x in l) c.Add(Copy(x, memo));
			return c;
		}
		if (!t.IsSerializable || t.Assembly != typeof(GUI_Control).Assembly) return v;
		object o = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		memo[v] = o;
		foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			f.SetValue(o, Copy(f.GetValue(o), memo));
		return o;
	}

	// Runs one command line; false after quit.
	public bool Execute(string line)
	{
		string[] a = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		try
		{
			switch (a[0].ToLowerInvariant())
			{
				case "quit": return false;
				case "click": if (a.Length > 1) { Click(line.Trim().Substring(5).Trim()); return true; } break;
				case "key": if (a.Length == 2) { Key(a[1]); return true; } break;
				case "touch": if (a.Length == 3) { Touch(F(a[1]), F(a[2])); return true; } break;
				case "drag": if (a.Length == 5) { Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4])); return true; } break;
				case "wait": if (a.Length == 2) { Wait(F(a[1])); return true; } break;
				case "pause": Pause(true); return true;
				case "resume": Pause(false); return true;
				case "show": Out.Write(Show()); return true;
			}
			Out.WriteLine("? " + line.Trim() + "  (click NAME-OR-PATH | key KEYCODE | touch X Y | drag X1 Y1 X2 Y2 | wait SECONDS | pause | resume | show | quit)");
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException)
		{
			Out.WriteLine("? " + e.Message);
		}
		return true;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Press, release and click on an active object, as NGUI's camera sends them.
	public bool Click(string nameOrPath)
	{
		GameObject go = Scene.FindActive(nameOrPath);
		if (go == null) { Out.WriteLine("no active object: " + nameOrPath); return false; }
		Hover(go);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Unhover();
		Settle();
		return true;
	}

	public void Key(string keyCode)
	{
		EngineLoop.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), keyCode, true));
		Settle();
	}

	// A tap at screen pixel (x, y), origin bottom left; an NGUI object there gets press, release and click.
	public void Touch(float x, float y)
	{
		Vector2 p = new Vector2(x, y);
		GameObject ui = Press(p);
		if (ui != null)
		{
			ui.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			ui.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		Release(p);
	}

	// A finger moved from (x1, y1) to (x2, y2) over several frames; an NGUI object under the start
	// gets OnDragStart, OnDrag(delta) and OnDragEnd.
	public void Drag(float x1, float y1, float x2, float y2)
	{
		const int steps = 10;
		Vector2 p = new Vector2(x1, y1);
		GameObject ui = Press(p);
		for (int i = 1; i <= steps; i++)
		{
			Vector2 next = new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps), d = next - p;
			p = next;
			if (ui != null)
			{
				UICamera.currentTouch.totalDelta += d;
				if (i == 1) ui.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
				ui.SendMessage("OnDrag", d, SendMessageOptions.DontRequireReceiver);
			}
			Feed(p, TouchPhase.Moved);
		}
		if (ui != null)
		{
			ui.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
			ui.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}
		Release(p);
	}

	public void Wait(float seconds) { EngineLoop.Run(seconds, Dt); }

	// The app goes to the background (paused) or comes back, as the engine tells it.
	public void Pause(bool paused)
	{
		EngineLoop.ApplicationPause(paused);
		EngineLoop.ApplicationFocus(!paused);
		Settle();
	}

	// The active containers (children of the GUI camera) and the text of every active label in them.
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		GUI_Control gc = Gui;
		if (gc != null) sb.AppendLine("screen: " + Enum.GetName(typeof(Containers), gc.currentContainerIndex));
		Transform ui = Scene.UiParent;
		if (ui != null)
			foreach (Transform c in ui)
				if (c.gameObject.activeInHierarchy)
				{
					sb.AppendLine("[" + c.name + "]");
					Labels(c, c, sb);
				}
		return sb.ToString();
	}

	static void Labels(Transform top, Transform t, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy) return;
		UILabel l = t.GetComponent<UILabel>();
		if (l != null && l.enabled && l.text.Trim().Length > 0) sb.AppendLine("  " + Scene.PathOf(t, top) + ": " + l.text.Trim().Replace("\r", "").Replace("\n", "\\n"));
		foreach (Transform c in t) Labels(top, c, sb);
	}

	static void Hover(GameObject go)
	{
		UICamera.hoveredObject = go != null ? go : UICamera.fallThrough;
		UICamera.currentTouch = go != null ? new UICamera.MouseOrTouch() : null;
	}

	static void Unhover()
	{
		UICamera.hoveredObject = null;
		UICamera.currentTouch = null;
	}

	static void Feed(Vector2 p, TouchPhase phase)
	{
		EngineLoop.SetMouse(new Vector3(p.x, p.y, 0f), false);
		EngineLoop.SetTouches(new Touch { position = p, phase = phase });
		EngineLoop.Frame(Dt);
	}

	// A finger down at p: the NGUI object there (if any) is hovered and pressed.
	static GameObject Press(Vector2 p)
	{
		GameObject ui = Scene.UiHit(p);
		Hover(ui);
		if (ui != null) ui.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Feed(p, TouchPhase.Began);
		return ui;
	}

	void Release(Vector2 p)
	{
		Feed(p, TouchPhase.Ended);
		EngineLoop.SetTouches();
		Unhover();
		Settle();
	}

	// Runs frames until the menus are idle again (no container switch, level load or set-up in
	// progress, input not held back), at most 15 seconds.
	public void Settle()
	{
		float t = 0f;
		int frames = 0;
		do { EngineLoop.Frame(Dt); t += Dt; frames++; }
		while (t < 15f && (frames < 2 || !Idle()));
	}

	static bool Idle()
	{
		GUI_Control gc = Gui;
		if (gc == null) return true;
		int c = gc.currentContainerIndex;
		// The age gate holds the GUI while it waits for its swipe: that wait is idle too.
		bool gate = c == (int)Containers.AgeProtection && gc.menuContainers[c].GetComponent<GUI_AgeProtection>().swipeDetector.collider.enabled;
		return Statics.finishedGuiSetup && (Statics.GUI_Controllable == 0 || gate) && gc.switchingToContainerIndex == -1
			&& !gc.dimmer.gameObject.activeSelf
			&& c != (int)Containers.Loading && c != (int)Containers.QualityCheck;
	}
}
