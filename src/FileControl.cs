using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    /// <summary>
    /// Reads the shipped question and answer XML files. Paths are relative to the game's folder,
    /// written with backslashes and without the ".xml" extension.
    /// </summary>
    public class FileControl
    {
        public Questions LoadQuestions(string path)
        {
            return (Questions)Load(path, typeof(Questions));
        }//function

        public Answers LoadAnswers(string path)
        {
            return (Answers)Load(path, typeof(Answers));
        }//function

        private object Load(string path, System.Type type)
        {
            string filename = Path.Combine(StorageContainer.TitleLocation,
                path.Replace('\\', Path.DirectorySeparatorChar) + ".xml");

            using (FileStream stream = File.OpenRead(filename))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                return serializer.Deserialize(stream);
            }
        }//function
    }//class
}//namespace
