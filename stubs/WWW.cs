// Stands in for the Unity engine's WWW download: it fetches the picture for real (http and https, or
// file:// from disk) and decodes it, or reports why it failed in error. Where WWW_HOST is set, it
// takes the place of the URL's scheme and host.
using System;
using System.IO;
using System.Net.Http;
using StbImageSharp;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        public WWW(string url)
        {
            string host = Environment.GetEnvironmentVariable("WWW_HOST");
            try
            {
                if (!string.IsNullOrEmpty(host))
                {
                    url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
                }
                Uri uri = new Uri(url);
                byte[] data = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
                ImageResult image = ImageResult.FromMemory(data);
                texture = new Texture2D { width = image.Width, height = image.Height };
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            progress = 1;
        }

        public Texture2D texture { get; }
        public string error { get; }
        public float progress { get; }

        public void Dispose()
        {
        }
    }
}
