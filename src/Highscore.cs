namespace AvatarQuiz
{
    /// <summary>
    /// One gamer's entry in a high score list. Message holds the "Correct,Incorrect" counts.
    /// </summary>
    public class Highscore
    {
        public string Gamer;
        public int Score;
        public string Message;
    }//class
}//namespace
