using System.Collections.Generic;

namespace AvatarQuiz
{
    /// <summary>
    /// Every answer to every question, as stored in answers.xml.
    /// </summary>
    public class Answers
    {
        public List<Answer> TheAnswers = new List<Answer>();

        /// <summary>
        /// The answers to one question, in file order.
        /// </summary>
        public List<Answer> GetAnswers(string questionID)
        {
            List<Answer> result = new List<Answer>();
            foreach (Answer answer in TheAnswers)
            {
                if (answer.QuestionID == questionID)
                    result.Add(answer);
            }//foreach
            return result;
        }//function
    }//class
}//namespace
