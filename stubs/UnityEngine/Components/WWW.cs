// Stand-in for UnityEngine.WWW (the old web request): there is no network here, so every request fails at once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A web request. The stand-in has no network: a request is done as soon as it is made, with error
    /// "Cannot resolve destination host" (what Unity reports when offline), empty text and bytes, and no texture.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
        }

        public WWW(string url, byte[] postData) : this(url)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url)
        {
        }

        public string url { get; }

        public bool isDone => true;

        public float progress => 1f;

        public string error => "Cannot resolve destination host";

        public string text => "";

        public byte[] bytes => Array.Empty<byte>();

        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public Texture2D texture => null;

        public override bool keepWaiting => false;

        public void Dispose()
        {
        }
    }
}
