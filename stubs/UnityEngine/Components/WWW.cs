// Stand-in for UnityEngine.WWW (the old web request): file:// addresses are read from disk, http(s) ones from Engine.WebRoot or fetched, at once.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A web request, done as soon as it is made (so runs are repeatable). A file:// address is read from disk; an
    /// http(s) address of a host that Engine.WebRoot holds is answered from its files ("404 Not Found" for a missing
    /// one); any other is fetched, and a reply other than success gives the error "CODE Reason". An address that can't
    /// be reached gives "Cannot resolve destination host" (what Unity reports when offline).
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url)
        {
            this.url = url;
            try
            {
                var uri = new Uri(url);
                string hosted = Path.Combine(Engine.WebRoot, uri.Host);
                if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                else if (Directory.Exists(hosted))
                {
                    string file = Path.Combine(hosted, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
                    if (File.Exists(file)) bytes = File.ReadAllBytes(file);
                    else error = "404 Not Found";
                }
                else
                {
                    using HttpResponseMessage reply = client.GetAsync(uri).GetAwaiter().GetResult();
                    if (reply.IsSuccessStatusCode) bytes = reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    else error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (IOException e) { error = "Couldn't open file: " + e.Message; }
            catch (Exception e) when (e is HttpRequestException || e is UriFormatException || e is OperationCanceledException)
            {
                error = "Cannot resolve destination host";
            }
        }

        public string url { get; }

        public bool isDone => true;

        public float progress => 1f;

        public string error { get; }

        public string text => Encoding.UTF8.GetString(bytes);

        public byte[] bytes { get; } = Array.Empty<byte>();

        public Texture2D texture
        {
            get
            {
                if (error != null) return null;
                var image = new Texture2D(8, 8) { name = Path.GetFileName(new Uri(url).AbsolutePath) };
                image.LoadImage(bytes);
                return image;
            }
        }

        public override bool keepWaiting => false;

        public void Dispose()
        {
        }
    }
}
