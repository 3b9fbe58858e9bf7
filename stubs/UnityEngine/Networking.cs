// Stand-in for Unity's web requests (namespace UnityEngine.Networking): not Unity's code.
// It fetches for real: http(s) with HttpClient, a file:// URL or a plain path from disk; textures are PNG.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        public string url;
        public bool isHttpError, isNetworkError;
        internal byte[] data;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    using (HttpResponseMessage response = client.GetAsync(url).Result)
                    {
                        isHttpError = (int)response.StatusCode >= 400;
                        data = response.Content.ReadAsByteArrayAsync().Result;
                    }
                }
                else
                {
                    data = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
                }
            }
            catch (Exception)
            {
                isNetworkError = true;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri);
        }
    }

    public static class DownloadHandlerTexture
    {
        static readonly byte[] pngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        // A texture of the PNG's width and height (from its header), or null when the bytes are no PNG.
        public static Texture2D GetContent(UnityWebRequest www)
        {
            byte[] data = www.data;
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(pngSignature))
            {
                return null;
            }
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)));
        }
    }
}
