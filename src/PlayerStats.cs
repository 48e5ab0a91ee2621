using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    /// <summary>
    /// Lifetime stats of every gamer who played on this console, saved as XML in a storage container.
    /// </summary>
    public class PlayerStats
    {
        public List<Record> Records = new List<Record>();

        #region Storage

        /// <summary>
        /// Replaces Records with the ones saved in the file. With no file Records stays as it is.
        /// Errors are traced and not rethrown.
        /// </summary>
        public void ReadFile(string fileName, StorageDevice storage, string containerName)
        {
            List<Record> records = FileControl.ReadSaved<List<Record>>(storage, containerName, fileName);
            if (records != null)
                Records = records;
        }//function

        /// <summary>
        /// Saves all records, overwriting the file.
        /// </summary>
        public void WriteFile(string fileName, StorageDevice storage, string containerName)
        {
            FileControl.WriteSaved(storage, containerName, fileName, Records);
        }//function

        #endregion

        #region Update

        /// <summary>
        /// Adds one game's counts and score to the gamer's record and sets its IsGold. A gamer
        /// without a record gets the game's record itself.
        /// </summary>
        public void Update(Record game)
        {
            foreach (Record record in Records)
            {
                if (record.GamerTag == game.GamerTag)
                {
                    record.Correct += game.Correct;
                    record.Incorrect += game.Incorrect;
                    record.LifeTimeScore += game.LifeTimeScore;
                    record.IsGold = game.IsGold;
                    return;
                }
            }//foreach
            Records.Add(game);
        }//function

        /// <summary>
        /// Hands every record's lifetime score and "Correct,Incorrect" counts to the high scores.
        /// </summary>
        public void UpdateHighScores(ref HighScoreComponent highScoreComponent)
        {
            foreach (Record record in Records)
            {
                Highscore score = new Highscore();
                score.Gamer = record.GamerTag;
                score.Score = record.LifeTimeScore;
                score.Message = record.Correct + "," + record.Incorrect;
                highScoreComponent.SubmitScore(score, record.IsGold);
            }//foreach
        }//function

        #endregion
    }//class
}//namespace
