// Stand-in for NGUI's helpers: RealTime (time that ignores Time.timeScale), NGUITools and
// NGUIMath, with the members the game calls.
using System.Collections.Generic;
using UnityEngine;

public class RealTime : MonoBehaviour
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public static class NGUITools
{
    // Volume of UI sounds (UIPlaySound); 0 mutes them.
    public static float soundVolume = 1f;

    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}

public static class NGUIMath
{
    // World-space box around the active widgets at and below t (a zero box at t without any).
    public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
    {
        var widgets = new List<UIWidget>();
        Collect(t, widgets);
        if (widgets.Count == 0) return new Bounds(t.position, Vector3.zero);
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = -min;
        foreach (UIWidget w in widgets)
            for (int i = 0; i < 4; i++)
            {
                // Corners are taken as if each widget were centred on its transform; NGUI offsets
                // them by the widget's pivot.
                Vector3 c = w.transform.TransformPoint(new Vector3((i & 1) == 0 ? -w.width * 0.5f : w.width * 0.5f, i < 2 ? -w.height * 0.5f : w.height * 0.5f, 0f));
                min = new Vector3(Mathf.Min(min.x, c.x), Mathf.Min(min.y, c.y), Mathf.Min(min.z, c.z));
                max = new Vector3(Mathf.Max(max.x, c.x), Mathf.Max(max.y, c.y), Mathf.Max(max.z, c.z));
            }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    static void Collect(Transform t, List<UIWidget> widgets)
    {
        if (!t.gameObject.activeInHierarchy) return;
        foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>())
            if (w.enabled) widgets.Add(w);
        foreach (Transform child in t) Collect(child, widgets);
    }
}
