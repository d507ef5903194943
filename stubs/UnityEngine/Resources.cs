// Stands in for the Unity engine's Resources: loads from the project's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static void Clear() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || EngineLoop.resourcesPath == null) return null;
            if (cache.TryGetValue((path, systemTypeInstance), out var hit) && hit) return hit;
            string dir = Path.Combine(EngineLoop.resourcesPath, Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            Object result = null;
            foreach (var file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != name || file.EndsWith(".meta")) continue;
                Type kind = KindOf(Path.GetExtension(file).ToLowerInvariant());
                Type want = systemTypeInstance == typeof(Object) ? kind : systemTypeInstance;
                if (want == typeof(Texture)) want = typeof(Texture2D);
                result = Create(want, file, name);
                if (result != null && systemTypeInstance.IsInstanceOfType(result)) break;
                result = null;
            }
            if (result != null) { result.name = name; cache[(path, systemTypeInstance)] = result; }
            return result;
        }

        static Type KindOf(string ext) => ext switch
        {
            ".txt" or ".bytes" or ".xml" or ".json" or ".csv" or ".html" or ".htm" or ".yaml" => typeof(TextAsset),
            ".png" or ".jpg" or ".jpeg" or ".tga" or ".psd" or ".gif" or ".bmp" or ".tif" or ".tiff" or ".exr" => typeof(Texture2D),
            ".mat" => typeof(Material),
            ".prefab" => typeof(GameObject),
            ".wav" or ".mp3" or ".ogg" or ".aif" or ".aiff" => typeof(AudioClip),
            _ => typeof(Object),
        };

        static Object Create(Type type, string file, string name)
        {
            if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file));
            if (type == typeof(Texture2D)) return new Texture2D(2, 2);
            if (type == typeof(GameObject)) return EngineLoop.Prefab(name);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            try { return (Object)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return null; }
        }
    }
}
