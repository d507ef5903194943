// The scene stand-in: builds in code the objects the game's scenes hold, named as the code finds
// them, and wires the references the scene would have serialized. The screens are in the
// Scene.*.cs parts; this part holds the level switch, the small builders and the lookups the host
// needs for input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	public const int UiLayer = 5;
	static readonly List<GameObject> made = new List<GameObject>();

	public static Camera GuiCamera { get { GameObject c = GameObject.Find("UI Root/Camera"); return c == null ? null : c.GetComponent<Camera>(); } }
	public static Transform UiParent { get { Camera c = GuiCamera; return c == null ? null : c.transform; } }

	// The first scene: the menu level with the objects that start the game.
	public static void Start()
	{
		Root("Focuser");
		Load(1);
	}

	// Application.LoadLevel's end: builds the level's objects; those that survived the load
	// (DontDestroyOnLoad) are not built twice.
	public static void Load(int level)
	{
		Managers();
		UiRoot();
		Level(level);
		Activate();
	}

	static void Activate()
	{
		List<GameObject> roots = new List<GameObject>(made);
		made.Clear();
		foreach (GameObject go in roots) go.SetActive(true);
	}

	// A new root object, inactive until the whole level is built (so Awake sees its references);
	// null when an object of that name is already there.
	static GameObject Root(string name, params Type[] comps)
	{
		if (GameObject.Find(name) != null || made.Exists(g => g.name == name)) return null;
		GameObject go = new GameObject(name);
		go.SetActive(false);
		made.Add(go);
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}

	// The object at path under parent ("a/b/c"), made where missing; a segment starting with '-'
	// is made inactive. The components are added if not there yet.
	public static GameObject Obj(GameObject parent, string path, params Type[] comps)
	{
		GameObject go = parent;
		if (path.Length > 0) foreach (string seg in path.Split('/'))
		{
			bool off = seg.StartsWith("-");
			string name = off ? seg.Substring(1) : seg;
			Transform t = go.transform.Find(name);
			if (t == null)
			{
				GameObject n = new GameObject(name);
				n.SetActive(!off);
				n.layer = go.layer;
				n.transform.parent = go.transform;
				n.transform.localPosition = Vector3.zero;
				n.transform.localScale = Vector3.one; // as scenes hold them (reparenting kept world scale 1 under the scaled UI Root)
				t = n.transform;
			}
			go = t.gameObject;
		}
		foreach (Type c in comps) Add(go, c);
		return go;
	}

	public static Component Add(GameObject go, Type t)
	{
		if (t == typeof(Transform)) return go.transform;
		Component c = go.GetComponent(t);
		if (c != null) return c;
		c = go.AddComponent(t);
		if (c is Renderer r) r.sharedMaterial = new Material(Shader.Find("Diffuse")) { name = go.name };
		return c;
	}

	public static T C<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }

	// Obj, then the target's field (a GameObject, Transform or component field) set to it.
	public static GameObject Set(object target, string field, GameObject parent, string path, params Type[] comps)
	{
		GameObject go = Obj(parent, path, comps);
		FieldInfo f = target.GetType().GetField(field);
		f.SetValue(target, Value(go, f.FieldType));
		return go;
	}

	// An array or list field set to the given objects (or their components of the element type).
	public static void SetAll(object target, string field, params GameObject[] gos)
	{
		FieldInfo f = target.GetType().GetField(field);
		Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
		IList list = ft.IsArray ? Array.CreateInstance(et, gos.Length) : (IList)Activator.CreateInstance(ft);
		for (int i = 0; i < gos.Length; i++)
			if (ft.IsArray) list[i] = Value(gos[i], et); else list.Add(Value(gos[i], et));
		f.SetValue(target, list);
	}

	static object Value(GameObject go, Type t)
	{
		return t == typeof(GameObject) ? go : (object)Add(go, t);
	}

	// Each unset GameObject field of c whose name starts with prefix gets a child of the same name.
	static void Slots(Component c, GameObject parent, string prefix)
	{
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.Name.StartsWith(prefix) && f.FieldType == typeof(GameObject) && f.GetValue(c) as GameObject == null)
				f.SetValue(c, Obj(parent, f.Name));
	}

	// A button: collider, sprite and the GUI_ButtonEvent that sends ev (with arg when given) to GUI_Control.
	public static GameObject Btn(GameObject parent, string path, string ev, int arg = int.MinValue, params Type[] comps)
	{
		GameObject go = Obj(parent, path, comps);
		if (go.GetComponent<GUI_ButtonEvent>() == null)
		{
			// Stacked down the screen's middle, 80 pixels apart, unless placed otherwise.
			int k = 0;
			foreach (Transform s in go.transform.parent) if (s.GetComponent<GUI_ButtonEvent>() != null) k++;
			go.transform.localPosition = new Vector3(0f, 250f - 80f * k, 0f);
		}
		if (go.GetComponent<UIWidget>() == null) Add(go, typeof(UISprite));
		UIWidget w = go.GetComponent<UIWidget>();
		w.width = 200; w.height = 60;
		Obj(go, "", typeof(BoxCollider), typeof(GUI_ButtonEvent));
		GUI_ButtonEvent b = go.GetComponent<GUI_ButtonEvent>();
		b.@event = ev;
		b.sendArgument = arg != int.MinValue;
		if (b.sendArgument) b.argument = arg;
		return go;
	}

	// A label; with a LabelText its text comes from the language file through GUI_Label.
	public static GameObject Lbl(GameObject parent, string path, object text, params Type[] comps)
	{
		GameObject go = Obj(parent, path, typeof(UILabel));
		if (text is LabelText lt)
		{
			GUI_Label g = C<GUI_Label>(go);
			g.label = lt;
			g.doSetText_ = true;
		}
		else if (text != null) go.GetComponent<UILabel>().text = text.ToString();
		foreach (Type c in comps) Add(go, c);
		return go;
	}

	// A disabled tweener of the given group, as scenes hold them until a UIPlayTween plays them.
	public static T Tween<T>(GameObject go, int group = 0, float duration = 0.3f) where T : UITweener
	{
		T tw = C<T>(go);
		tw.tweenGroup = group;
		tw.duration = duration;
		tw.enabled = false;
		return tw;
	}

	public static string PathOf(Transform t, Transform top)
	{
		string p = t.name;
		for (Transform x = t.parent; x != null && t != top && x != top; x = x.parent) p = x.name + "/" + p;
		return t == top ? t.name : p;
	}

	// Finds an active object by path ("Container_X/Panel_X/Btn_Y", or relative to an active
	// container or the GUI camera), by name (also "Btn_" + name) or by a button's event name,
	// preferring the current container.
	public static GameObject FindActive(string s)
	{
		List<Transform> tops = new List<Transform>();
		GUI_Control gc = GameHost.Gui;
		if (gc != null)
		{
			if (gc.currentContainerIndex >= 0 && gc.currentContainerIndex < gc.menuContainers.Count) tops.Add(gc.menuContainers[gc.currentContainerIndex].transform);
			foreach (Transform c in UiParent) tops.Add(c);
			tops.Add(gc.transform);
		}
		foreach (Transform top in tops)
		{
			GameObject hit = s.Contains("/") ? top.Find(s)?.gameObject : Search(top, s);
			if (hit != null && hit.activeInHierarchy) return hit;
		}
		return GameObject.Find(s);
	}

	static GameObject Search(Transform t, string s)
	{
		if (!t.gameObject.activeInHierarchy) return null;
		if (t.name == s || t.name == "Btn_" + s) return t.gameObject;
		GUI_ButtonEvent b = t.GetComponent<GUI_ButtonEvent>();
		if (b != null && b.@event == s && t.GetComponent<Collider>() != null) return t.gameObject;
		foreach (Transform c in t)
		{
			GameObject hit = Search(c, s);
			if (hit != null) return hit;
		}
		return null;
	}

	// Screen pixel of an object's centre as the GUI camera (or the main camera) sees it.
	public static Vector2 ScreenPos(GameObject go)
	{
		Camera cam = go.transform.root.name == "UI Root" ? GuiCamera : Camera.main;
		if (cam == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	// The NGUI object under a screen pixel: the last (topmost) active object under the GUI camera
	// with an enabled collider whose widget rectangle (100 x 100 without a widget) holds the point.
	public static GameObject UiHit(Vector2 p)
	{
		Camera cam = GuiCamera;
		if (cam == null) return null;
		GameObject hit = null;
		Hit(cam, UiParent, p, ref hit);
		return hit;
	}

	static void Hit(Camera cam, Transform t, Vector2 p, ref GameObject hit)
	{
		if (!t.gameObject.activeInHierarchy) return;
		Collider col = t.GetComponent<Collider>();
		if (col != null && col.enabled)
		{
			UIWidget w = t.GetComponent<UIWidget>();
			float hw = w != null ? w.width / 2f : 50f, hh = w != null ? w.height / 2f : 50f;
			Vector3 a = cam.WorldToScreenPoint(t.TransformPoint(new Vector3(-hw, -hh, 0f)));
			Vector3 b = cam.WorldToScreenPoint(t.TransformPoint(new Vector3(hw, hh, 0f)));
			if (p.x >= Math.Min(a.x, b.x) && p.x <= Math.Max(a.x, b.x) && p.y >= Math.Min(a.y, b.y) && p.y <= Math.Max(a.y, b.y)) hit = t.gameObject;
		}
		foreach (Transform c in t) Hit(cam, c, p, ref hit);
	}
}
