using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class AvatarQuizGame : Microsoft.Xna.Framework.Game
    {
        #region AvatarQuizGame Properties and Members

        GraphicsDeviceManager graphics;

        public float AspectRatio;
        private ScreenManager screenManager;


        //Fields for high score
        HighScoreComponent hscCorrect;
        private const int SCORESTODISPLAY = 200;


        /// <summary>
        /// Used for keeping track of the property settings, for high score tracking, and Scheduler Sessions.
        /// </summary>
        private enum SessionProperty
        {
            /// <summary>
            /// A value of type GameMode
            /// </summary>
            GameMode,

            /// <summary>
            /// A value of type SkillLevel
            /// </summary>
            SkillLevel,

            /// <summary>
            /// Determines how many score a player needs to get to win the game.
            /// </summary>
            ScoreToWin
        }

        /// <summary>
        /// The different Game Modes for the High Score.
        /// </summary>
        private enum GameMode
        {
            Practice,
            Timed,
            CaptureTheFlag,
            Normal
        }

        /// <summary>
        /// The different Skill Levels for the High Score.
        /// </summary>
        private enum SkillLevel
        {
            Beginner,
            Intermediate,
            Advanced,
            Normal
        }
        #endregion


        #region AvatarQuizGame Constructor and Methods


        public AvatarQuizGame()
        {
            //ManageResolution stuff
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);

            // Asks for 1280x720 as the back buffer size.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            graphics.PreferMultiSampling = true;

            graphics.ApplyChanges();

            //End ManageResolution stuff

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            Components.Add(new MessageDisplayComponent(this));

            // Create and register the gamer services component.
            // This component is used to obtain information about the
            // local gamers over Xbox Live. It fires events when the
            // local gamer signs in or out.
            GamerServicesComponent gamerServices = new GamerServicesComponent(this);

            // Add the GamerServicesComponent to the Components collection.
            Components.Add(gamerServices);

            // Screens stack in order, so the background is added first and stays under the splash
            // screen.
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new SplashScreen(), null);

            // Create the properties used for high score tracking.
            NetworkSessionProperties properties = new NetworkSessionProperties();

            // setup the properties as 0 = Mode, 1 = SkillLevel
            properties[(int)SessionProperty.GameMode] = (int)GameMode.Normal;
            // These values must match the properties used when the scores were saved, or the lists
            // may not line up with the stored ones.
            properties[(int)SessionProperty.SkillLevel] = (int)SkillLevel.Normal;

            // hscCorrect
            hscCorrect = new HighScoreComponent(this, properties, ScreenManager.STORAGECONTAINER);
            Components.Add(hscCorrect);
            // The screen manager reads the component through this property, so it has to be set
            // before any screen asks for scores.
            screenManager.HighScoreComponent = hscCorrect;

            // add an event that signals when the high scores have changed on the hard disk
            hscCorrect.HighscoresChanged += new HighscoresChanged(hscCorrect_HighscoresChanged);

            // When something invites us to an XBOX LIVE session...
            NetworkSession.InviteAccepted +=
                delegate(object sender, InviteAcceptedEventArgs e)
            {
                // Hands the invite to the screen manager, so joining goes through the same screen
                // flow as a normal session.
                NetworkSessionComponent.InviteAccepted(screenManager, e);
            };

            // Exposes the device manager to screens after every component is registered.
            screenManager.Graphics = graphics;
        }

        /// <summary>
        /// Expects at least two comma-separated numbers, correct first and the other count second,
        /// and returns the first as a truncated percent. Example: "7,3" gives 7 / 10 * 100 = 70.
        /// With fewer than two fields or non-numeric text it throws; with "0,0" the float division
        /// gives NaN, and casting that to int yields no meaningful percent.
        /// </summary>
        private int CalculatePercent(string stats)
        {
            string[] values = stats.Split(new char[] { ',' });
            float correct = float.Parse(values[0]);
            float incorrect = float.Parse(values[1]);
            float total = correct + incorrect;
            return (int)((correct / total) * 100);
        }

        /// <summary>
        /// This gets called when the highscores change on the hard disk.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="highestScore"></param>
        void hscCorrect_HighscoresChanged(HighScoreComponent sender, Highscore highestScore)
        {

            Highscore[] scores;
            string strFormat = "";

            // Get gamer scores from global highscore list
            scores = new Highscore[SCORESTODISPLAY];
            // Fills at most SCORESTODISPLAY entries and returns how many are valid, so only
            // indexes below numScores are read; the rest of the array stays null.
            int numScores = hscCorrect.HighscoreLists.GetHighscores(scores);
            for (int i = 0; i < numScores; i++)
            {
                // Each entry's Message is read as the "correct,other" counts that CalculatePercent
                // parses; one malformed message throws and stops the whole list from being
                // rebuilt.
                strFormat += String.Format("{0}. {1} - {2} ({3}% Correct)\n", i + 1, scores[i].Gamer, scores[i].Score, CalculatePercent(scores[i].Message));
            }
            screenManager.HighScoresGlobal = strFormat;

            // Get gamer scores from local highscore list
            strFormat = "";
            // A fresh array is used so no global entry can leak into the local list.
            scores = new Highscore[SCORESTODISPLAY];
            numScores = hscCorrect.HighscoreLists.GetLocalHighscores(scores);
            for (int i = 0; i < numScores; i++)
            {
                strFormat += String.Format("{0}. {1} - {2} ({3}% Correct)\n", i + 1, scores[i].Gamer, scores[i].Score, CalculatePercent(scores[i].Message));
            }
            screenManager.HighScoresLocal = strFormat;
        }

        #endregion

        #region AvatarQuizGame Render Methods
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clears every frame before the components draw, so nothing from the last frame stays
            // on screen.
            graphics.GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
        #endregion
    }
}
