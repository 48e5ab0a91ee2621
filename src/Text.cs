using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// Text layout helpers.
    /// </summary>
    static class Text
    {
        /// <summary>
        /// Puts line breaks between words so that no line measures wider than maxWidth. A single
        /// word wider than maxWidth stays whole on its own line.
        /// </summary>
        public static string SplitText(string text, int maxWidth, SpriteFont font)
        {
            StringBuilder result = new StringBuilder();
            string line = "";

            foreach (string word in text.Split(' '))
            {
                string test = line.Length == 0 ? word : line + " " + word;
                if (line.Length > 0 && font.MeasureString(test).X > maxWidth)
                {
                    result.Append(line).Append('\n');
                    line = word;
                }
                else
                {
                    line = test;
                }
            }
            result.Append(line);
            return result.ToString();
        }//function
    }//class
}//namespace
