namespace AvatarQuiz
{
    /// <summary>
    /// One of the four answers to the question with the same QuestionID.
    /// </summary>
    public class Answer
    {
        public string QuestionID;
        public string TheAnswer;
        public bool CorrectAnswer;
    }//class
}//namespace
