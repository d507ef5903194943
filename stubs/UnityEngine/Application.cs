// Stands in for the Unity engine's Application.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Set by EngineLoop.Reset; Unity fixes it per platform.
        /// </summary>
        public static string persistentDataPath { get; internal set; }

        public static void LoadLevel(int index) => EngineLoop.pendingLevel = index;

        public static void Quit()
        {
            // Only logs; Unity's Quit closes the running player.
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            // Only logs; Unity hands the URL to the system to open.
            Debug.Log("Application.OpenURL " + url);
        }

        // Written at the end of the frame; a name that is not already under persistentDataPath is placed there, as on the phone.
        public static void CaptureScreenshot(string filename) => EngineLoop.pendingShots.Add(filename);

        internal static void WriteScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) && filename.StartsWith(persistentDataPath)
                ? filename : Path.Combine(persistentDataPath, filename.TrimStart('/', '\\'));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Writes a blank image of Screen's size; Unity saves the rendered frame.
            File.WriteAllBytes(path, BlankPng(Screen.width, Screen.height));
        }

        static byte[] BlankPng(int w, int h)
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest)) z.Write(new byte[(w * 3 + 1) * h]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)w); BigEndian(header, 4, (uint)h);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BigEndian(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            BigEndian(b, 8 + data.Length, ~crc);
            s.Write(b);
        }
    }
}
