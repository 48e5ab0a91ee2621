using System.Collections.Generic;

namespace AvatarQuiz
{
    /// <summary>
    /// A pool of questions, as stored in the question XML files.
    /// </summary>
    public class Questions
    {
        public List<Question> TheQuestions = new List<Question>();
    }//class
}//namespace
