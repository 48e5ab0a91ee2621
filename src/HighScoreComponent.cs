using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    /// <summary>
    /// Raised after the lists are loaded and after every change, with the best score (null if none).
    /// </summary>
    public delegate void HighscoresChanged(HighScoreComponent sender, Highscore highestScore);

    /// <summary>
    /// Asks for the storage device every save of the game uses, and keeps the high score lists
    /// saved in the container TitleName, in a file named after the session properties' values.
    /// </summary>
    public class HighScoreComponent : GameComponent
    {
        #region Fields

        private string titleName;
        private string fileName;
        private StorageDevice storage;
        private IAsyncResult storageResult;
        private HighscoreLists highscoreLists = new HighscoreLists();

        public event HighscoresChanged HighscoresChanged;

        #endregion

        #region Properties

        public string TitleName
        {
            get { return titleName; }
        }

        /// <summary>
        /// Null until the storage device selector has completed.
        /// </summary>
        public StorageDevice Storage
        {
            get { return storage; }
        }

        public HighscoreLists HighscoreLists
        {
            get { return highscoreLists; }
        }

        #endregion

        #region Initialization

        public HighScoreComponent(Game game, NetworkSessionProperties properties, string titleName)
            : base(game)
        {
            this.titleName = titleName;
            // The lists are kept per game mode and skill level (properties 0 and 1).
            fileName = "highscores_" + properties[0] + "_" + properties[1] + ".dat";
        }//function

        #endregion

        #region Update

        /// <summary>
        /// Shows the storage device selector once the Guide is free, then loads the lists when
        /// the gamer has chosen a device.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (storage == null)
            {
                if (storageResult == null && !Guide.IsVisible)
                {
                    storageResult = Guide.BeginShowStorageDeviceSelector(null, null);
                }
                else if (storageResult != null && storageResult.IsCompleted)
                {
                    storage = Guide.EndShowStorageDeviceSelector(storageResult);
                    storageResult = null;
                    if (storage != null)
                        Load();
                }
            }//if
            base.Update(gameTime);
        }//function

        #endregion

        #region Scores

        /// <summary>
        /// Hands in a gamer's score: it replaces the gamer's entry in the local list, and in the
        /// global list for a Gold profile. The lists are saved and HighscoresChanged is raised.
        /// </summary>
        public void SubmitScore(Highscore score, bool isGold)
        {
            highscoreLists.Add(score, isGold);
            Save();
            OnHighscoresChanged();
        }//function

        private void OnHighscoresChanged()
        {
            if (HighscoresChanged != null)
                HighscoresChanged(this, highscoreLists.Best());
        }//function

        #endregion

        #region Storage

        private void Load()
        {
            HighscoreLists lists = FileControl.ReadSaved<HighscoreLists>(storage, titleName, fileName);
            if (lists != null)
                highscoreLists = lists;
            OnHighscoresChanged();
        }//function

        private void Save()
        {
            FileControl.WriteSaved(storage, titleName, fileName, highscoreLists);
        }//function

        #endregion
    }//class
}//namespace
