// Stand-in for XNA Framework 3.1: media. Songs and videos play for no time (State is Stopped right after Play).
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public enum MediaState { Stopped, Playing, Paused }

    public sealed class Song : IDisposable
    {
        internal Song(string name) { Name = name; }
        public string Name { get; private set; }
        public void Dispose() { }
    }

    public sealed class MediaQueue
    {
        internal MediaQueue() { }
        public Song ActiveSong { get; internal set; }
    }

    public static class MediaPlayer
    {
        static float volume = 1f;
        static MediaQueue queue = new MediaQueue();
        /// <summary>Kept within 0 to 1.</summary>
        public static float Volume { get { return volume; } set { volume = MathHelper.Clamp(value, 0f, 1f); } }
        public static bool IsRepeating { get; set; }
        public static MediaState State { get { return MediaState.Stopped; } }
        public static MediaQueue Queue { get { return queue; } }
        public static void Play(Song song) { queue.ActiveSong = song; }
        /// <summary>
        /// Pause and Resume have empty bodies here and State stays Stopped, whereas XNA switches
        /// State to Paused and back to Playing for a song that is playing.
        /// </summary>
        public static void Pause() { }
        public static void Resume() { }
        public static void Stop() { }
    }

    public sealed class Video
    {
        internal Video() { }
    }

    public sealed class VideoPlayer : IDisposable
    {
        Texture2D frame = new Texture2D(Content.ContentManager.TextureSize, Content.ContentManager.TextureSize);
        public MediaState State { get { return MediaState.Stopped; } }
        public void Play(Video video) { }
        public Texture2D GetTexture() { return frame; }
        public void Dispose() { }
    }
}
