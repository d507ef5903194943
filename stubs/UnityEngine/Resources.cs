// Stands in for the Unity engine's Resources: loads from the project's Resources folder.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Clear() => cache.Clear();

        public static Object Load(string path)
        {
            if (path == null || EngineLoop.resourcesPath == null) return null;
            if (cache.TryGetValue(path, out var hit) && hit) return hit;
            string dir = Path.Combine(EngineLoop.resourcesPath, Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            Object result = null;
            foreach (var file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == name && (result = Create(Path.GetExtension(file).ToLowerInvariant(), file, name)) != null) break;
            if (result != null) { result.name = name; cache[path] = result; }
            return result;
        }

        // The kinds of file the Resources folder holds.
        static Object Create(string ext, string file, string name) => ext switch
        {
            ".txt" => new TextAsset(File.ReadAllText(file)),
            ".png" => new Texture2D(2, 2),
            ".mat" => new Material(),
            ".prefab" => EngineLoop.Prefab(name),
            ".wav" => new AudioClip(),
            _ => null,
        };
    }
}
