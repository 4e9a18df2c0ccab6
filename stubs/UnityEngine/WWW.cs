// Stand-in for UnityEngine.WWW (the old download class): loads a URL or local file like UnityWebRequest, finished on the frame loop.
using System;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private byte[] m_bytes;

        public WWW(string url)
        {
            this.url = url;
            WebLoad.Start(url, "GET", null, null, a =>
            {
                m_bytes = a.data ?? new byte[0];
                error = a.error;
                isDone = true;
            });
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }

        public byte[] bytes
        {
            get { return m_bytes ?? new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public AudioClip GetAudioClip()
        {
            return WebLoad.MakeClip(url, m_bytes);
        }

        /// <summary>
        /// These overloads ignore threeD, stream and audioType, which Unity uses.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD)
        {
            return GetAudioClip();
        }

        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            return GetAudioClip();
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return GetAudioClip();
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose releases the underlying request.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
