namespace AvatarQuiz
{
    /// <summary>
    /// One quiz question. QuestionID is a number kept as text; it links the question to its answers.
    /// </summary>
    public class Question
    {
        public string QuestionID;
        public string TheQuestion;
    }//class
}//namespace
