// Stand-in for XNA Framework 3.1: audio. Reads no file; a cue or sound effect plays for no time and is only
// recorded (StandIn.Sounds) and printed as "(sound) NAME".
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }
        public AudioCategory GetCategory(string name) { return new AudioCategory(); }
    }

    public struct AudioCategory
    {
        public void SetVolume(float volume) { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }
        public Cue GetCue(string name) { return new Cue(name); }
        public void PlayCue(string name) { StandIn.Sound(name); }
    }

    /// <summary>Prepared until the first Play; Play leaves it stopped; Play on a stopped cue plays it again.</summary>
    public class Cue
    {
        string name;
        bool played;
        internal Cue(string name) { this.name = name; }
        public bool IsPrepared { get { return !played; } }
        public bool IsPlaying { get { return false; } }
        public bool IsPaused { get { return false; } }
        public bool IsStopped { get { return played; } }
        public void Play() { played = true; StandIn.Sound(name); }
        public void Pause() { }
        public void Resume() { }
    }

    public class SoundEffect
    {
        internal SoundEffect(string name) { Name = name; }
        public string Name { get; private set; }
        public SoundEffectInstance Play() { StandIn.Sound(Name); return new SoundEffectInstance(); }
    }

    /// <summary>Stopped at once: the sound played for no time.</summary>
    public sealed class SoundEffectInstance
    {
        internal SoundEffectInstance() { }
    }
}
