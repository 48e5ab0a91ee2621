using System.Collections.Generic;

namespace AvatarQuiz
{
    /// <summary>
    /// The global (Gold profiles) and local (every profile) high score lists, each kept best score
    /// first with one entry per gamertag. Saved as XML by HighScoreComponent.
    /// </summary>
    public class HighscoreLists
    {
        public List<Highscore> Global = new List<Highscore>();
        public List<Highscore> Local = new List<Highscore>();

        #region Queries

        /// <summary>
        /// Fills scores from the global list, best first, and returns how many were filled.
        /// </summary>
        public int GetHighscores(Highscore[] scores)
        {
            return Fill(Global, scores);
        }//function

        /// <summary>
        /// Fills scores from the local list, best first, and returns how many were filled.
        /// </summary>
        public int GetLocalHighscores(Highscore[] scores)
        {
            return Fill(Local, scores);
        }//function

        /// <summary>
        /// The best local score, or null when there is none.
        /// </summary>
        public Highscore Best()
        {
            return Local.Count > 0 ? Local[0] : null;
        }//function

        private static int Fill(List<Highscore> list, Highscore[] scores)
        {
            int count = System.Math.Min(list.Count, scores.Length);
            list.CopyTo(0, scores, 0, count);
            return count;
        }//function

        #endregion

        #region Changes

        /// <summary>
        /// Puts the score in the local list, and in the global list too for a Gold profile,
        /// replacing the gamer's earlier entry.
        /// </summary>
        public void Add(Highscore score, bool isGold)
        {
            Insert(Local, score);
            if (isGold)
                Insert(Global, score);
        }//function

        /// <summary>
        /// Removes the gamer's entry and inserts the score after every entry at least as good.
        /// </summary>
        private static void Insert(List<Highscore> list, Highscore score)
        {
            list.RemoveAll(delegate(Highscore h) { return h.Gamer == score.Gamer; });

            int i = 0;
            while (i < list.Count && list[i].Score >= score.Score)
                i++;
            list.Insert(i, score);
        }//function

        #endregion
    }//class
}//namespace
