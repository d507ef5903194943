// Stands in for the Unity engine's WWW: file:// reads the file, http(s):// fetches with HttpClient, in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> m_load;

        public WWW(string url) => m_load = Load(url);

        // The coroutine runner waits on this.
        public bool isDone => m_load.IsCompleted;
        public string error => isDone && m_load.IsFaulted ? m_load.Exception.InnerException.Message : null;
        public byte[] bytes => Ready() && !m_load.IsFaulted ? m_load.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        // A new texture each time, sized from the PNG or JPEG header (2x2 when the bytes are not such an image).
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        bool Ready() => isDone ? true : throw new InvalidOperationException("WWW is not ready downloading yet");

        static Task<byte[]> Load(string url)
        {
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring(7));
                return Task.Run(() => File.Exists(path) ? File.ReadAllBytes(path) : throw new IOException("Couldn't open file " + path));
            }
            if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                return Fetch(url);
            return Task.FromException<byte[]>(new ArgumentException("<url> malformed"));
        }

        static async Task<byte[]> Fetch(string url)
        {
            using var response = await http.GetAsync(url).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
        }
    }
}
