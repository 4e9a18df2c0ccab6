// Stand-in for the maker's native camera capture (com.jaltavex.Video): no camera is behind it. It keeps the
// capture state; while the process runs each frame reports a frame to the handler, the frame clock counts the
// length of the capture, and endCapture writes that length as the placeholder video the AVPro stand-in reads.
using System;
using System.IO;
using UnityEngine;

namespace com.jaltavex.Video
{
    public delegate void VideoProcessUpdateCallback(IntPtr texPtr, int flag);

    public class AndroidVideoProcessCallbackHandler
    {
        private Action m_onFrameAvaliable;
        private Action<bool> m_onRecordFinish;

        public void setOnFrameAvaliableDelegate(Action onFrameAvaliable)
        {
            m_onFrameAvaliable = onFrameAvaliable;
        }

        public void setOnAndroidRecordFinish(Action<bool> onRecordFinish)
        {
            m_onRecordFinish = onRecordFinish;
        }

        internal void FrameAvaliable()
        {
            if (m_onFrameAvaliable != null)
            {
                m_onFrameAvaliable();
            }
        }

        internal void RecordFinish(bool isOk)
        {
            if (m_onRecordFinish != null)
            {
                m_onRecordFinish(isOk);
            }
        }
    }

    public static class VideoProcess
    {
        private static int s_lastTextureId;
        private static AndroidVideoProcessCallbackHandler s_handler;
        private static bool s_running;
        private static string s_capturePath;
        private static bool s_capturing;
        private static double s_capturedSeconds;

        static VideoProcess()
        {
            EngineLoop.onFrameEnd += OnFrame;
        }

        // type 1 flips the picture; fps is the capture rate. Answers the id of the preview texture.
        public static int create(int type, int fps)
        {
            clear();
            s_lastTextureId++;
            return s_lastTextureId;
        }

        public static void start()
        {
            s_running = true;
        }

        public static void stop()
        {
            s_running = false;
        }

        public static void resume()
        {
            s_running = true;
        }

        public static void clear()
        {
            s_running = false;
            s_handler = null;
            s_capturePath = null;
            s_capturing = false;
            s_capturedSeconds = 0.0;
        }

        public static void Android_setOnFrameAvaliableCallback(AndroidVideoProcessCallbackHandler handler)
        {
            s_handler = handler;
        }

        public static void startCaptureWithPath(string path)
        {
            s_capturePath = path;
            s_capturing = true;
            s_capturedSeconds = 0.0;
        }

        public static void pauseCapture()
        {
            s_capturing = false;
        }

        public static void resumeCapture()
        {
            s_capturing = s_capturePath != null;
        }

        public static void endCapture()
        {
            if (s_capturePath == null)
            {
                return;
            }
            string path = s_capturePath;
            s_capturePath = null;
            s_capturing = false;
            bool isOk = true;
            try
            {
                File.WriteAllText(path, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{{\"duration\":{0:0.###}}}", s_capturedSeconds));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                isOk = false;
            }
            if (s_handler != null)
            {
                s_handler.RecordFinish(isOk);
            }
        }

        private static void OnFrame()
        {
            if (!s_running)
            {
                return;
            }
            if (s_capturing)
            {
                s_capturedSeconds += Time.deltaTime;
            }
            if (s_handler != null)
            {
                s_handler.FrameAvaliable();
            }
        }
    }
}
