/*
 * Tests the game's data paths end to end through a Harness: shipped questions and answers, stats
 * and settings written to storage, saved used-question ids, the high-score strings and the
 * handling of an accepted invite. Most tests first tick the harness until storage or settings are
 * ready, then call the game's own load and save methods. To check persistence, they open a second
 * Harness on the first one's Home and read back what the first one wrote.
 */
using System.Collections.Generic;
using System.Linq;
using AvatarQuiz;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace AvatarQuiz.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Title name passed with the storage to the stats and settings file methods; the
        /// used-question test passes HighScoreComponent.TitleName instead.
        /// </summary>
        const string Title = "AQCChristmas";

        /// <summary>
        /// Ticks until HighScoreComponent has a storage device, so the file calls that follow get a
        /// non-null one. It returns the same harness so the call can sit inside a using.
        /// </summary>
        static Harness WithStorage(Harness h)
        {
            h.Until(() => h.Screens.HighScoreComponent.Storage != null);
            return h;
        }

        /// <summary>
        /// One finished game's result for a gamer tag, in the form PlayerStats.Update takes.
        /// </summary>
        static Record Game(string tag, int correct, int incorrect, int score, bool gold)
        {
            Record r = new Record();
            r.GamerTag = tag; r.Correct = correct; r.Incorrect = incorrect; r.LifeTimeScore = score; r.IsGold = gold;
            return r;
        }

        [Fact]
        public void ShippedQuestionsLoadWithFourDistinctAnswersOneCorrect()
        {
            using (Harness h = new Harness())
            {
                ScreenManager s = h.Screens;
                List<Question> us = s.USQuestions.TheQuestions, eu = s.EUQuestions.TheQuestions;
                // Each regional set has at least 24 questions.
                Assert.True(us.Count >= 24 && eu.Count >= 24);
                // Region.All is the two sets together, each question under the same id and text.
                Assert.Equal(us.Concat(eu).Select(q => q.QuestionID + q.TheQuestion).OrderBy(x => x),
                             s.Questions.TheQuestions.Select(q => q.QuestionID + q.TheQuestion).OrderBy(x => x));
                // Every question id parses as an int, and no id occurs twice in the combined set.
                Assert.Equal(s.Questions.TheQuestions.Count, s.Questions.TheQuestions.Select(q => int.Parse(q.QuestionID)).Distinct().Count());
                foreach (Question q in s.Questions.TheQuestions)
                {
                    List<Answer> answers = s.Answers.GetAnswers(q.QuestionID);
                    // Four distinct texts plus a count of four means exactly four different
                    // answers, and Single requires exactly one of them to be correct.
                    Assert.Equal(4, answers.Select(a => a.TheAnswer).Distinct().Count());
                    Assert.Equal(4, answers.Count);
                    Assert.Single(answers, a => a.CorrectAnswer);
                }
            }
        }

        [Fact]
        public void GameStatsAddUpThroughWriteAndRead()
        {
            using (Harness h = WithStorage(new Harness()))
            {
                var storage = h.Screens.HighScoreComponent.Storage;
                PlayerStats first = new PlayerStats();
                first.ReadFile(ScreenManager.FILENAME, storage, Title);
                // The home starts with no stats file, so this first read must yield no records.
                Assert.Empty(first.Records);
                first.Update(Game("Player 1", 3, 1, 300, true));
                first.WriteFile(ScreenManager.FILENAME, storage, Title);

                PlayerStats second = new PlayerStats();
                second.ReadFile(ScreenManager.FILENAME, storage, Title);
                second.Update(Game("Player 1", 2, 4, 150, false));
                second.Update(Game("Player 2", 1, 0, 50, true));
                second.WriteFile(ScreenManager.FILENAME, storage, Title);

                PlayerStats third = new PlayerStats();
                third.ReadFile(ScreenManager.FILENAME, storage, Title);
                Assert.Equal(2, third.Records.Count);
                Record known = third.Records.Single(r => r.GamerTag == "Player 1");
                // The two games for Player 1 add up: 3+2 = 5 correct, 1+4 = 5 incorrect, 300+150 =
                // 450 points. IsGold is false after a gold game and then a non-gold one.
                Assert.Equal(new object[] { 5, 5, 450, false }, new object[] { known.Correct, known.Incorrect, known.LifeTimeScore, known.IsGold });
                Record added = third.Records.Single(r => r.GamerTag == "Player 2");
                // A gamer first seen in the second batch keeps that game's values unchanged.
                Assert.Equal(new object[] { 1, 0, 50, true }, new object[] { added.Correct, added.Incorrect, added.LifeTimeScore, added.IsGold });
            }
        }

        [Fact]
        public void SavedSettingsAndButtonOrderAreLoadedByTheNextGame()
        {
            using (Harness h = WithStorage(new Harness()))
            {
                Settings settings = h.Screens.GameSettings;
                // These are the default positions before any order is saved: X at (535,460) and A
                // at (535,605).
                Assert.Equal(new Vector2(535, 460), h.Screens.ButtonConfig.GetButtonPosition(Buttons.X));
                Assert.Equal(new Vector2(535, 605), h.Screens.ButtonConfig.GetButtonPosition(Buttons.A));
                settings.MusicVolume = 35; settings.SFXVolume = 70; settings.AIActive = false;
                // Button order for the next game to load and apply.
                settings.ButtonConfig = "A,B,X,Y";
                settings.Save(h.Screens.HighScoreComponent.Storage, Title);

                using (Harness next = new Harness(h.Home))
                {
                    // The saved settings are read only after loading finishes, so wait for that.
                    next.Until(() => next.Screens.IsSettingsLoaded);
                    Settings loaded = next.Screens.GameSettings;
                    Assert.True(loaded.Loaded);
                    // Equal encoded lines mean every field that Encode writes came back unchanged.
                    Assert.Equal(settings.Encode(), loaded.Encode());
                    // Under the order A,B,X,Y, A takes (535,460), the spot X holds by default, and
                    // Y ends at (685,605).
                    Assert.Equal(new Vector2(535, 460), next.Screens.ButtonConfig.GetButtonPosition(Buttons.A));
                    Assert.Equal(new Vector2(685, 605), next.Screens.ButtonConfig.GetButtonPosition(Buttons.Y));
                }
            }
        }

        [Fact]
        public void DecodeRefusesWrongFieldCountAndBadNumber()
        {
            Settings settings = new Settings();
            string line = settings.Encode();
            // Encode's own output must decode.
            Assert.True(settings.Decode(line));
            // One field too many is refused.
            Assert.False(settings.Decode(line + ";1"));
            // A leading letter makes the first field a bad number, which is refused too.
            Assert.False(settings.Decode("x" + line));
        }

        [Fact]
        public void UsedQuestionsSavedInOneRunAreOutOfThePoolsInTheNext()
        {
            using (Harness h = new Harness())
            {
                // Used questions are only read once settings have loaded; a fresh home has none.
                h.Until(() => h.Screens.IsSettingsLoaded);
                Assert.Empty(h.Screens.UsedQuestions.TheQuestions);
                int all = h.Screens.Questions.TheQuestions.Count, us = h.Screens.USQuestions.TheQuestions.Count, eu = h.Screens.EUQuestions.TheQuestions.Count;
                // One id from each regional pool, so the combined pool should lose two questions
                // and each regional pool one.
                List<int> ids = new List<int> { int.Parse(h.Screens.USQuestions.TheQuestions[0].QuestionID), int.Parse(h.Screens.EUQuestions.TheQuestions[0].QuestionID) };
                // As LocalMultiplayer.UnloadContent saves them.
                h.Screens.UsedQuestionIDS.QIDS = ids;
                h.Screens.UsedQuestionIDS.Save(h.Screens.HighScoreComponent.Storage, h.Screens.HighScoreComponent.TitleName);

                using (Harness next = new Harness(h.Home))
                {
                    ScreenManager s = next.Screens;
                    next.Until(() => s.IsSettingsLoaded);
                    Assert.Equal(ids.OrderBy(i => i), s.UsedQuestions.TheQuestions.Select(q => int.Parse(q.QuestionID)).OrderBy(i => i));
                    // Worked counts: with, say, 30 in all, 15 US and 15 EU, the next game expects
                    // 28, 14 and 14.
                    Assert.Equal(new[] { all - 2, us - 1, eu - 1 }, new[] { s.Questions.TheQuestions.Count, s.USQuestions.TheQuestions.Count, s.EUQuestions.TheQuestions.Count });
                    Assert.DoesNotContain(s.Questions.TheQuestions.Concat(s.USQuestions.TheQuestions).Concat(s.EUQuestions.TheQuestions),
                                          q => ids.Contains(int.Parse(q.QuestionID)));
                }
            }
        }

        [Fact]
        public void HighScoresListBothLocallyOnlyGoldGloballyAndComeBackFromStorage()
        {
            using (Harness h = WithStorage(new Harness()))
            {
                // As LocalMultiplayer.UnloadContent hands in a finished game.
                h.Screens.PlayerStats.Update(Game("Player 1", 3, 1, 300, true));
                // Guest got 1 right of 2 (50%) and Player 1 got 3 of 4 (75%). The local list
                // orders by score, highest first, and the global list holds only the gold record.
                h.Screens.PlayerStats.Update(Game("Guest", 1, 1, 500, false));
                h.Screens.PlayerStats.UpdateHighScores(ref h.Screens.HighScoreComponent);
                // Each line reads rank, tag, score and the percent correct, and ends with a
                // newline.
                Assert.Equal("1. Guest - 500 (50% Correct)\n2. Player 1 - 300 (75% Correct)\n", h.Screens.HighScoresLocal);
                Assert.Equal("1. Player 1 - 300 (75% Correct)\n", h.Screens.HighScoresGlobal);

                using (Harness next = WithStorage(new Harness(h.Home)))
                {
                    ScreenManager s = next.Screens;
                    // Two frames are expected to be enough for the high scores loaded from storage
                    // to reach both strings.
                    next.Tick(2);
                    Assert.Equal(h.Screens.HighScoresLocal, s.HighScoresLocal);
                    Assert.Equal(h.Screens.HighScoresGlobal, s.HighScoresGlobal);

                    // The same gamer handed in again replaces the entry.
                    s.PlayerStats.Update(Game("Player 1", 5, 1, 600, true));
                    s.PlayerStats.UpdateHighScores(ref s.HighScoreComponent);
                    // 5 of 6 correct is about 83%. Player 1 shows 600, not 900, so the new entry
                    // replaces the old one and moves ahead of Guest's 500.
                    Assert.Equal("1. Player 1 - 600 (83% Correct)\n2. Guest - 500 (50% Correct)\n", s.HighScoresLocal);
                    Assert.Equal("1. Player 1 - 600 (83% Correct)\n", s.HighScoresGlobal);
                }
            }
        }

        [Fact]
        public void AcceptedInviteEndsOnTheMainMenuWithTheRefusalShown()
        {
            using (Harness h = new Harness())
            {
                h.Until(() => h.Screens.IsSettingsLoaded);
                NetworkSession.RaiseInviteAccepted(new InviteAcceptedEventArgs(null, false));
                // A fresh exception gives the same message text that the game should show.
                string refusal = new NetworkNotAvailableException().Message;
                h.Until(() => h.Top<MainMenuScreen>() != null && h.Top<MainMenuScreen>().ScreenState == ScreenState.Active);
                Assert.Null(h.Top<SplashScreen>());
                Assert.Contains(refusal, h.Screen);
                Assert.Contains("Quick Game", h.Screen);
                // After the refusal, no network session component may be left behind.
                Assert.DoesNotContain(h.Game.Components, c => c is NetworkSessionComponent);
                // After five seconds the refusal message must be gone from the screen.
                h.Seconds(5);
                Assert.DoesNotContain(refusal, h.Screen);
            }
        }
    }
}
