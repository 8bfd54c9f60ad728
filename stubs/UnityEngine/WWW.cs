// Stand-in for the Unity engine (not Unity itself): WWW and WWWForm over real HTTP (a form
// POST when a form is given, else GET) and file:// reads. A coroutine that yields the WWW waits
// until it is done; error is null on success, else the transport error or the HTTP status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum AudioType { OGGVORBIS }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string address;
        readonly WWWForm form;
        Task task;
        byte[] data;
        string failure;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            address = url;
            this.form = form;
            Begin();
        }

        public string url { get { return address; } }

        internal void Begin()
        {
            if (task == null) task = Task.Run(Fetch);
        }

        async Task Fetch()
        {
            try
            {
                if (address.StartsWith("file://"))
                {
                    string path = Uri.UnescapeDataString(address.Substring("file://".Length));
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else failure = "Couldn't open file " + path;
                    return;
                }
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(address)
                    : await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
                data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        // The simulated clock doesn't wait for the network: a request completes within the frame
        // that first asks whether it is done (or after 30 seconds of real time).
        public bool isDone { get { task.Wait(TimeSpan.FromSeconds(30)); return task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(address)) };
            return clip;
        }

        public void Dispose() { }
    }

    public static class WWWAudioExtensions
    {
        public static AudioClip GetAudioClip(this WWW www, bool threeD, bool stream, AudioType audioType) { return www.GetAudioClip(threeD, stream, audioType); }
    }
}
