// Stand-in for UnityEngine.Video: a player with no decoder; Prepare is ready at once and Play reaches the clip's end after one frame.
using System;

namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode
    {
        None = 0,
        AudioSource = 1,
        Direct = 2,
        APIOnly = 3
    }

    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1
    }

    public enum VideoRenderMode
    {
        CameraFarPlane = 0,
        CameraNearPlane = 1,
        RenderTexture = 2,
        MaterialOverride = 3,
        APIOnly = 4
    }

    public sealed class VideoClip : Object
    {
        public double length { get; set; }
        public uint width { get; set; }
        public uint height { get; set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public event EventHandler started;

        public VideoAudioOutputMode audioOutputMode { get; set; }
        public VideoSource source { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public VideoClip clip { get; set; }
        public string url { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool isLooping { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public double time { get; set; }
        public Texture texture { get; private set; }

        /// <summary>
        /// Both do nothing here, whereas Unity applies the audio track setting.
        /// </summary>
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        /// <summary>
        /// Finishes at once and fires prepareCompleted before returning, whereas Unity prepares in
        /// the background and raises it on a later frame.
        /// </summary>
        public void Prepare()
        {
            isPrepared = true;
            texture = new Texture2D(2, 2);
            prepareCompleted?.Invoke(this);
        }

        public void Play()
        {
            if (!isPrepared) Prepare();
            isPlaying = true;
            started?.Invoke(this);
            EngineHost.Later(() =>
            {
                if (!isPlaying || _destroyed) return;
                if (!isLooping) isPlaying = false;
                loopPointReached?.Invoke(this);
            });
        }

        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; isPrepared = false; }
    }
}
