namespace AvatarQuiz
{
    /// <summary>
    /// A gamer's lifetime stats on this console.
    /// </summary>
    public class Record
    {
        public string GamerTag;
        public int Correct;
        public int Incorrect;
        public int LifeTimeScore;
        public bool IsGold;
    }//class
}//namespace
