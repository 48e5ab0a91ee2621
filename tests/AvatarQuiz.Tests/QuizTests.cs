/*
 * Plays whole quiz games through Harness, steering the lobby with pad-one presses and timing each
 * answer against LocalMultiplayer's countdown, which is read from its private fields. The helpers
 * read those fields (timeLeft, currentAnswer1 to 4, correctAnswer, currentQuestionNumber), so the
 * asserts follow whatever questions and computer answers the game picked. Start leads from the
 * main menu to the first question. NextQuestion must then be called once for each question, in
 * order, because it waits for that exact question number. The quick-game test checks each
 * question's score and then the stats and used-question list read back from storage; the full-game
 * test records at which question the camera turns to the advert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AvatarQuiz;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarQuiz.Tests
{
    /// <summary>
    /// Whole quiz games through LocalMultiplayer, started from the lobby, one player against three
    /// computer players. Random AI and questions: the asserts read what the game chose.
    /// </summary>
    public class QuizTests
    {
        /// <summary>
        /// The order matches currentAnswer1 to 4: the answer at index i of Answers is chosen with
        /// AnswerButtons[i].
        /// </summary>
        static readonly Buttons[] AnswerButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y };

        /// <summary>
        /// Seconds left on the current question; the tests treat a value below 0 as answering
        /// closed.
        /// </summary>
        static double TimeLeft(LocalMultiplayer lm) { return Harness.Field<double>(lm, "timeLeft"); }

        static string[] Answers(LocalMultiplayer lm)
        {
            // Indexes 1 to 4 build the field names currentAnswer1 to currentAnswer4.
            return Enumerable.Range(1, 4).Select(i => Harness.Field<string>(lm, "currentAnswer" + i)).ToArray();
        }

        /// <summary>The button of the right answer, or of a wrong one.</summary>
        static Buttons ButtonFor(LocalMultiplayer lm, bool right)
        {
            string correct = Harness.Field<string>(lm, "correctAnswer");
            // FindIndex takes the first answer whose match with correctAnswer equals right; with
            // answers {"x","y","z","w"} and correct "z", right gives index 2 (X) and wrong gives
            // index 0 (A).
            return AnswerButtons[Array.FindIndex(Answers(lm), a => (a == correct) == right)];
        }

        /// <summary>Main menu, Quick Game (A) or Full Game, All questions, pad 1 signs in, readies, starts.</summary>
        static LocalMultiplayer Start(Harness h, bool fullGame)
        {
            // DPadDown moves the selection from Quick Game to Full Game before A picks it.
            if (fullGame) h.Press(Buttons.DPadDown);
            h.Press(Buttons.A);
            h.Until(() => h.Top<LoginScreen>() != null && h.Top<LoginScreen>().ScreenState == ScreenState.Active);
            while (h.Screens.SelectedRegion != Region.All) h.Press(Buttons.DPadRight);
            h.Press(Buttons.A);
            // The first A signs in pad One; once it is signed in, the second A readies it and
            // Start opens the scoring explanation.
            h.Until(() => SignedInGamer.SignedInGamers[PlayerIndex.One] != null);
            h.Press(Buttons.A);
            h.Press(Buttons.Start);
            h.Until(() => h.Top<ScoringExplainScreen>() != null);
            // A dismisses the explanation, leaving the quiz screen on top.
            h.Press(Buttons.A);
            return h.Top<LocalMultiplayer>();
        }

        /// <summary>The "Press A for the first / next / last question" prompt is shown.</summary>
        static bool Prompt(Harness h) { return h.Screen.Contains(" question"); }

        /// <summary>Waits for the prompt, presses A and waits until question q's answers open.</summary>
        static void NextQuestion(Harness h, LocalMultiplayer lm, int q)
        {
            // Waits up to 90 s, longer than Until's default 60, because the gap between questions
            // can run long; Sounds is cleared so each question's checks see only its own sounds.
            h.Until(() => Prompt(h), 90);
            StandIn.Sounds.Clear();
            h.Press(Buttons.A);
            // The number must already be q, and timeLeft below 14 is taken as the answers being
            // open.
            h.Until(() => Harness.Field<int>(lm, "currentQuestionNumber") == q && TimeLeft(lm) < 14);
        }

        [Fact]
        public void QuickGameScoresEachAnswerAndSavesTheResultsBackToTheMainMenu()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                LocalMultiplayer lm = Start(h, false);
                AvatarDude me = (AvatarDude)SignedInGamer.SignedInGamers[PlayerIndex.One].Tag;
                List<AvatarDude> ai = Harness.Field<List<AvatarDude>>(lm, "aiPlayers");
                Assert.Equal(3, ai.Count);
                // An AI level of 100 is expected to make this computer player right every time, as
                // asserted after each question and at the end.
                ai[0].AILevel = 100;
                // Seconds left at lock-in of a right answer; negative: a wrong one; 0: no answer.
                int[] plan = { 12, 10, 8, 13, 11, -9, 0, 12, 10, 8 };
                List<int> asked = new List<int>();
                for (int q = 1; q <= 10; q++)
                {
                    NextQuestion(h, lm, q);
                    if (q == 1)
                    {
                        // On question 1, each RightTrigger press plays one "kazoo" and the presses
                        // do not lock in an answer.
                        StandIn.Sounds.Clear();
                        h.Press(Buttons.RightTrigger);
                        h.Press(Buttons.RightTrigger);
                        Assert.Equal(new[] { "kazoo", "kazoo" }, StandIn.Sounds);
                    }
                    // The newest entry in UsedQuestions is the question just asked.
                    asked.Add(int.Parse(h.Screens.UsedQuestions.TheQuestions.Last().QuestionID));
                    int n = plan[q - 1], score = me.Score;
                    double left = 0;
                    if (n != 0)
                    {
                        // Waits until the countdown reaches |n|; for plan value 12 the press comes
                        // at 12 s or less.
                        h.Until(() => TimeLeft(lm) <= Math.Abs(n));
                        Buttons press = ButtonFor(lm, n > 0);
                        if (n < 0)                          // two wrong answers in the same frame
                            press |= AnswerButtons[Array.FindLastIndex(Answers(lm), a => a != Harness.Field<string>(lm, "correctAnswer"))];
                        StandIn.Press(PlayerIndex.One, press);
                        h.Until(() => me.CurrentAnswer != "");
                        left = TimeLeft(lm);
                        // With 12.0 s left the score is (int)(100 / 14.0 * 12) = (int)85.71 = 85;
                        // pressing two buttons in one frame must still lock a single answer.
                        Assert.Equal((int)(100 / 14.0 * left), me.PotentialScore);   // locked once
                    }
                    // After time runs out, each computer player's answer must be one of the four
                    // on screen.
                    h.Until(() => TimeLeft(lm) < 0);
                    foreach (AvatarDude a in ai) Assert.Contains(a.CurrentAnswer, Answers(lm));
                    Assert.Equal(Harness.Field<string>(lm, "correctAnswer"), ai[0].CurrentAnswer);
                    h.Until(() => Harness.Field<bool>(lm, "answersMarked"));
                    // Everyone locked in: the question ends early, without the buzzer.
                    Assert.Equal(n == 0, StandIn.Sounds.Contains("buzzer"));
                    // The fifth right answer in a row adds 100; the wrong one at 6 resets the run.
                    int expected = n > 0 ? score + (int)(100 / 14.0 * left) + (q == 5 ? 100 : 0) : score;
                    // For question 5 at 11 s: score + (int)78.57 + 100 = score + 178; a wrong or
                    // missing answer leaves the score unchanged.
                    Assert.Equal(expected, me.Score);
                }
                // The closing screen can take up to 120 s before it asks to continue.
                h.Until(() => h.Screen.Contains("to continue"), 120);
                h.Press(Buttons.A);                         // the splash leaves once the closing cue ends
                h.Until(() => h.Top<MainMenuScreen>() != null && h.Top<LocalMultiplayer>() == null);

                // The -9 and the 0 entries of the plan both count as incorrect, giving 8 right and
                // 2 wrong.
                Assert.Equal(new[] { 8, 2 }, new[] { me.NumCorrectAnswers, me.NumIncorrectAnswers });
                Assert.Equal(10, ai[0].NumCorrectAnswers);
                Assert.All(ai, a => Assert.Equal(10, a.NumCorrectAnswers + a.NumIncorrectAnswers));
                PlayerStats saved = new PlayerStats();
                // Reads the stats back from storage, so the saved record is checked against the
                // record held in memory.
                saved.ReadFile("playerstats.dat", h.Screens.HighScoreComponent.Storage, "AQCChristmas");
                foreach (Record r in new[] { h.Screens.GetPlayerStats("Player 1"), saved.Records.Single() })
                    Assert.Equal(new object[] { "Player 1", 8, 2, me.Score }, new object[] { r.GamerTag, r.Correct, r.Incorrect, r.LifeTimeScore });
                UsedQuestions used = new UsedQuestions();
                used.Load(h.Screens.HighScoreComponent.Storage, h.Screens.HighScoreComponent.TitleName);
                // Question IDs are saved in the order asked; all ten differ, and none is left in
                // the pool of questions.
                Assert.Equal(asked, used.QIDS);
                Assert.Equal(10, asked.Distinct().Count());
                Assert.DoesNotContain(h.Screens.Questions.TheQuestions, x => asked.Contains(int.Parse(x.QuestionID)));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FullGameTakesTheSponsorBreakAfterQuestionTenOnlyWithAdvertsOn(bool adverts)
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                h.Screens.GameSettings.AdvertActive = adverts;
                LocalMultiplayer lm = Start(h, true);
                int advertAt = 0;
                for (int q = 1; q <= 11; q++)
                {
                    h.Until(() =>
                    {
                        // Keeps the first question number at which the camera shows the advert; it
                        // stays 0 if that never happens.
                        if (advertAt == 0 && Harness.Field<object>(lm, "currentCameraOn").ToString() == "Advert")
                            advertAt = Harness.Field<int>(lm, "currentQuestionNumber");
                        return Prompt(h);
                    }, 90);
                    // The sponsor sound is checked just before the eleventh question, after the
                    // break.
                    if (q == 11) Assert.Equal(adverts, StandIn.Sounds.Contains("sponsor"));
                    NextQuestion(h, lm, q);
                    // A presses the first answer's button, so each question ends with an answer.
                    h.Press(Buttons.A);
                }
                Assert.Equal(adverts ? 10 : 0, advertAt);
            }
        }
    }
}
