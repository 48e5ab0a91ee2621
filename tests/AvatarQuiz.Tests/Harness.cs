using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AvatarQuiz;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AvatarQuiz.Tests
{
    /// <summary>
    /// Runs the real AvatarQuizGame through the stand-in: a fresh home folder for its saved files,
    /// frames stepped with Tick, buttons pressed on the stand-in's pads.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public readonly string Home;
        public AvatarQuizGame Game;

        public Harness() : this(NewHome()) { }

        /// <summary>A new game on the saved files of an earlier one.</summary>
        public Harness(string home)
        {
            Home = home;
            Environment.SetEnvironmentVariable("HOME", home);
            StandIn.Reset();
            StandIn.Print = false;
            Game = new AvatarQuizGame();
            Game.Tick();
        }

        static string NewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "aq-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            return home;
        }

        public ScreenManager Screens { get { return Game.Components.OfType<ScreenManager>().First(); } }

        public T Top<T>() where T : GameScreen { return Screens.GetScreens().OfType<T>().LastOrDefault(); }

        public string Screen { get { return StandIn.Screen; } }

        public void Tick(int frames)
        {
            for (int i = 0; i < frames; i++) Game.Tick();
        }

        public void Seconds(double seconds) { Tick((int)(seconds * 60)); }

        /// <summary>Presses a button and runs the frames that apply it.</summary>
        public void Press(Buttons button, PlayerIndex pad = PlayerIndex.One)
        {
            StandIn.Press(pad, button);
            Tick(2);
        }

        /// <summary>Steps frames until the condition holds; fails after maxSeconds of game time.</summary>
        public void Until(Func<bool> condition, double maxSeconds = 60)
        {
            for (int i = 0; i < maxSeconds * 60; i++)
            {
                if (condition()) return;
                Game.Tick();
            }
            Assert.Fail("condition not reached in " + maxSeconds + " s; screen:\n" + Screen);
        }

        /// <summary>From the splash screen to the main menu, past every screen's transition.</summary>
        public void ToMainMenu()
        {
            Until(() => Screens.IsSettingsLoaded);
            Seconds(1.5);
            Press(Buttons.Start);
            Until(() => Top<MainMenuScreen>() != null && Top<MainMenuScreen>().ScreenState == ScreenState.Active);
        }

        /// <summary>A private field of the first commit's code, read the way the screen itself reads it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public void Dispose()
        {
            Game.Dispose();
            StandIn.Reset();
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}
