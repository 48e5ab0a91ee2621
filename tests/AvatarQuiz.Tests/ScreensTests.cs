/*
 * Drives the menus through Harness: the lobby's sign-in and ready rules, options saved to one home
 * folder and read by a new game, computer players switched off, pausing and quitting, the
 * high-score lists and line splitting. Top<T> finds the uppermost screen of a type. Active<T>
 * waits until that screen has finished its transition and is active, because a screen just pushed
 * may not take input yet. Saved files are written and read through the game's
 * HighScoreComponent.Storage, and a second Harness given the first one's Home starts a new game on
 * the same files. Private fields are read with Harness.Field to check what the lobby passed to the
 * game.
 */
using System.Collections.Generic;
using AvatarQuiz;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace AvatarQuiz.Tests
{
    public class ScreensTests
    {
        /// <summary>From the main menu to the quick game's lobby, pads One and Two signed in, pad One ready.</summary>
        static void ToLobby(Harness h, bool secondPad)
        {
            // Runs the splash only if the main menu is not already up, so a test can call this
            // after reaching the menu another way.
            if (h.Top<MainMenuScreen>() == null) h.ToMainMenu();
            h.Press(Buttons.A);
            h.Until(() => h.Top<LoginScreen>() != null && h.Top<LoginScreen>().ScreenState == ScreenState.Active);
            h.Press(Buttons.A);
            if (secondPad) h.Press(Buttons.A, PlayerIndex.Two);
            // Waiting for the player's name on screen confirms that the last sign-in took effect
            // before the final A readies pad One.
            h.Until(() => h.Screen.Contains(secondPad ? "Player 2" : "Player 1"));
            h.Press(Buttons.A);
        }

        static void Active<T>(Harness h) where T : GameScreen
        {
            // Top returns the last screen of type T, which is the uppermost one.
            h.Until(() => h.Top<T>() != null && h.Top<T>().ScreenState == ScreenState.Active);
        }

        [Fact]
        public void StartReachesTheMainMenuWithTheSettingsLoaded()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                Assert.True(h.Screens.IsSettingsLoaded);
                Assert.Contains("Quick Game", h.Screen);
            }
        }

        [Fact]
        public void LobbyStartsTheGameWithTheReadyPlayersAndComputerPlayers()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // A record with no answers is written before the lobby opens; the game later reads
                // it and sets its AI level to 60.
                PlayerStats stats = new PlayerStats();      // Player 1 has played without answering
                stats.Records.Add(new Record { GamerTag = "Player 1" });
                stats.WriteFile("playerstats.dat", h.Screens.HighScoreComponent.Storage, "AQCChristmas");
                h.Press(Buttons.A);
                Active<LoginScreen>(h);
                LoginScreen left = h.Top<LoginScreen>();
                h.Press(Buttons.B);                         // back to the menu: that lobby is gone
                Active<MainMenuScreen>(h);
                ToLobby(h, true);
                // The lobby that was left with B has no avatar cards left, although the object is
                // still held here.
                Assert.Empty(Harness.Field<List<AvatarCard>>(left, "AvatarCards"));
                Assert.DoesNotContain("Quick Game", h.Screen);   // the menu below is hidden
                Assert.True(h.Top<LoginScreen>().IsReady("Player 1"));
                Assert.False(h.Top<LoginScreen>().IsReady("Player 2"));

                // Start from a pad that is signed in but not ready does nothing: no message box
                // after 30 frames.
                h.Press(Buttons.Start, PlayerIndex.Two);   // signed in, not ready: ignored
                h.Tick(30);
                Assert.Null(h.Top<MessageBoxScreen>());

                // Start from pad One while pad Two is not ready opens a "Not Ready" box; B keeps
                // the lobby, A starts the game.
                h.Press(Buttons.Start);
                Active<MessageBoxScreen>(h);
                h.Seconds(1);
                Assert.Contains("Not Ready", h.Screen);     // a popup: the lobby stays drawn
                h.Press(Buttons.B);                         // no: stays in the lobby
                h.Seconds(1);
                Assert.Null(h.Top<MessageBoxScreen>());
                Assert.Equal(ScreenState.Active, h.Top<LoginScreen>().ScreenState);

                h.Press(Buttons.Start);
                Active<MessageBoxScreen>(h);
                h.Press(Buttons.A);
                h.Until(() => h.Top<LocalMultiplayer>() != null);
                LocalMultiplayer game = h.Top<LocalMultiplayer>();
                // Only the ready player joins, and three computer players fill the other places.
                Assert.Equal(new List<string> { "Player 1" }, Harness.Field<List<string>>(game, "gamerTags"));
                Assert.Equal(3, Harness.Field<int>(game, "numAI"));
                Assert.Equal(10, Harness.Field<int>(game, "numQuestions"));   // Quick Game
                Assert.Equal(60f, Harness.Field<float>(game, "aiLevel"));      // no answers yet: the lowest
                Assert.Null(h.Top<LoginScreen>());
            }
        }

        [Fact]
        public void OptionsAreSavedAndLoadedBackInANewGame()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // Options is three steps down from Quick Game; High Scores is two.
                for (int i = 0; i < 3; i++) h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);
                Active<OptionsScreen>(h);
                h.Press(Buttons.A);                         // computer players off
                h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);                         // sponsor breaks off
                h.Press(Buttons.DPadDown);
                // Each DPadRight or DPadLeft press moves a volume by 10.
                h.Press(Buttons.DPadRight);                 // sound effects 50 -> 60
                h.Press(Buttons.DPadDown);
                h.Press(Buttons.DPadLeft);                  // music 20 -> 10
                float loudest = 0;                          // each song fades in up to the new volume
                // Samples MediaPlayer.Volume over 180 frames (3 s); music at 10 on a 0 to 100
                // scale is expected to peak at 0.1, with 0.1011 allowing for float rounding.
                for (int i = 0; i < 180; i++)
                {
                    h.Tick(1);
                    loudest = System.Math.Max(loudest, MediaPlayer.Volume);
                }
                Assert.InRange(loudest, 0.1f, 0.1011f);
                Assert.Contains("Computer Players: Off", h.Screen);
                h.Press(Buttons.B);
                Active<MainMenuScreen>(h);

                // A new game on the same Home must load the options that the first game saved.
                using (Harness h2 = new Harness(h.Home))
                {
                    h2.Until(() => h2.Screens.IsSettingsLoaded);
                    Settings s = h2.Screens.GameSettings;
                    Assert.False(s.AIActive);
                    Assert.False(s.AdvertActive);
                    Assert.Equal(60f, s.SFXVolume);
                    Assert.Equal(10f, s.MusicVolume);
                }
            }
        }

        [Fact]
        public void ComputerPlayersOffStartsTheGameWithoutThem()
        {
            using (Harness h = new Harness())
            {
                h.Until(() => h.Screens.IsSettingsLoaded);
                // The setting is changed in memory before the menu is shown, so this lobby uses it
                // without the Options screen.
                h.Screens.GameSettings.AIActive = false;
                ToLobby(h, false);
                // With every signed-in player ready, Start goes straight to the scoring
                // explanation without a popup.
                h.Press(Buttons.Start);                     // everybody ready: no question asked
                h.Until(() => h.Top<LocalMultiplayer>() != null);
                Assert.Equal(0, Harness.Field<int>(h.Top<LocalMultiplayer>(), "numAI"));
            }
        }

        [Fact]
        public void PauseAndQuitReturnToTheMainMenu()
        {
            using (Harness h = new Harness())
            {
                ToLobby(h, false);
                h.Press(Buttons.Start);
                Active<ScoringExplainScreen>(h);
                h.Press(Buttons.A);
                h.Until(() => h.Top<ScoringExplainScreen>() == null);
                // Dismissing the explanation sets ScoringExplained.
                Assert.True(h.Screens.ScoringExplained);
                Active<LocalMultiplayer>(h);

                h.Press(Buttons.Start);
                Active<PauseMenuScreen>(h);
                // The second pause item is Quit Game; the A after it answers Yes in the
                // confirmation box.
                h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);                         // Quit Game
                Active<MessageBoxScreen>(h);
                h.Press(Buttons.A);                         // Yes
                Active<MainMenuScreen>(h);
                Assert.Null(h.Top<LocalMultiplayer>());
                Assert.Null(h.Top<PauseMenuScreen>());
                // Quitting removes the game and the pause menu but leaves the background screen
                // under the main menu.
                Assert.NotNull(h.Top<BackgroundScreen>());
            }
        }

        [Fact]
        public void HighScoresSwitchListsWithTheShoulderButtons()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // The list strings are set directly, so the screen shows these values.
                h.Screens.HighScoresLocal = "1. Local - 500";
                h.Screens.HighScoresGlobal = "1. Global - 900";
                h.Press(Buttons.DPadDown);
                h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);
                Active<HighScoresScreen>(h);
                Assert.Contains("1. Local - 500", h.Screen);
                // RightShoulder switches to the global list and LeftShoulder back to the local
                // one, each replacing the text shown.
                h.Press(Buttons.RightShoulder);
                Assert.Contains("1. Global - 900", h.Screen);
                Assert.DoesNotContain("1. Local", h.Screen);
                h.Press(Buttons.LeftShoulder);
                Assert.Contains("1. Local - 500", h.Screen);
                h.Press(Buttons.B);
                Active<MainMenuScreen>(h);
            }
        }

        [Fact]
        public void SplitTextBreaksBetweenWordsWithinTheWidth()
        {
            using (Harness h = new Harness())
            {
                SpriteFont font = h.Screens.Font;
                string text = "a right answer scores up to one hundred points";
                // The width of "scores up to" forces the sentence onto more than two lines.
                int maxWidth = (int)font.MeasureString("scores up to").X;
                string split = Text.SplitText(text, maxWidth, font);
                string[] lines = split.Split('\n');
                Assert.True(lines.Length > 2);
                foreach (string line in lines)
                    Assert.True(font.MeasureString(line).X <= maxWidth, line);
                // Joining the lines with spaces rebuilds the sentence, so each break replaced
                // exactly one space and no word was cut.
                Assert.Equal(text, string.Join(" ", lines));
                // The long word is kept whole and the break falls at the space after it.
                Assert.Equal("abcdefghijklmnop\nab", Text.SplitText("abcdefghijklmnop ab", maxWidth, font));
            }
        }
    }
}
