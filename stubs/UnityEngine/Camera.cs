// Stands in for the Unity engine's Camera: a pinhole or orthographic projection from its transform onto the Screen.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

        // The first enabled camera tagged "MainCamera" on an active object; failing that the first such camera even if
        // disabled, so that the game's "if (Camera.main) Camera.main.enabled = true" can turn it back on.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var go in EngineLoop.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (var c in go.m_components)
                            if (c is Camera cam) { if (cam.enabled) return cam; first ??= cam; }
                return first;
            }
        }

        // Half width and height of the view at distance z in front of the camera (a perspective one sees 60° high).
        Vector2 Half(float z)
        {
            float h = orthographic ? orthographicSize : z * (float)Math.Tan(30f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 h = Half(l.z);
            return new Vector3(0.5f + 0.5f * l.x / h.x, 0.5f + 0.5f * l.y / h.y, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half(v.z);
            return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ToViewport(s, s.z));

        // The ray starts on the near plane; it leaves the eye (perspective) or runs along forward (orthographic).
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.forward : o - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ToViewport(s, 0f));

        Vector3 ToViewport(Vector3 s, float z) => new Vector3(s.x / Math.Max(1, Screen.width), s.y / Math.Max(1, Screen.height), z);
    }
}
