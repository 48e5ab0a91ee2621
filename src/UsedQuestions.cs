using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    /// <summary>
    /// The ids of the questions already asked, saved so the next session can avoid repeats.
    /// </summary>
    public class UsedQuestions
    {
        const string FILENAME = "usedquestions.dat";

        public List<int> QIDS = new List<int>();

        #region Storage

        public void Save(StorageDevice storage, string titleName)
        {
            FileControl.WriteSaved(storage, titleName, FILENAME, QIDS);
        }//function

        /// <summary>
        /// Reads QIDS from the file; with no file QIDS is empty.
        /// </summary>
        public void Load(StorageDevice storage, string titleName)
        {
            QIDS = FileControl.ReadSaved<List<int>>(storage, titleName, FILENAME) ?? new List<int>();
        }//function

        #endregion

        /// <summary>
        /// Moves the questions listed in QIDS out of the three pools into ScreenManager.UsedQuestions,
        /// adding each id there once.
        /// </summary>
        public void MoveToUsed(ScreenManager screenManager)
        {
            Questions[] pools = { screenManager.Questions, screenManager.USQuestions, screenManager.EUQuestions };
            List<Question> used = screenManager.UsedQuestions.TheQuestions;

            foreach (Questions pool in pools)
            {
                for (int i = pool.TheQuestions.Count - 1; i >= 0; i--)
                {
                    Question question = pool.TheQuestions[i];
                    if (!QIDS.Contains(int.Parse(question.QuestionID)))
                        continue;

                    pool.TheQuestions.RemoveAt(i);
                    if (!used.Exists(delegate(Question q) { return q.QuestionID == question.QuestionID; }))
                        used.Add(question);
                }//for
            }//foreach
        }//function
    }//class
}//namespace
