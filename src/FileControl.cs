using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    /// <summary>
    /// Reads the shipped question and answer XML files, and reads and writes the saved XML files
    /// in a storage container. Shipped paths are relative to the game's folder, written with
    /// backslashes and without the ".xml" extension.
    /// </summary>
    public class FileControl
    {
        public Questions LoadQuestions(string path)
        {
            return (Questions)Read(Path.Combine(StorageContainer.TitleLocation,
                path.Replace('\\', Path.DirectorySeparatorChar) + ".xml"), typeof(Questions));
        }//function

        public Answers LoadAnswers(string path)
        {
            return (Answers)Read(Path.Combine(StorageContainer.TitleLocation,
                path.Replace('\\', Path.DirectorySeparatorChar) + ".xml"), typeof(Answers));
        }//function

        /// <summary>
        /// The value saved in fileName of the container, or default(T) when there is no file yet
        /// or it cannot be read. Errors are traced and not rethrown.
        /// </summary>
        public static T ReadSaved<T>(StorageDevice storage, string containerName, string fileName)
        {
            try
            {
                using (StorageContainer container = storage.OpenContainer(containerName))
                {
                    string filename = Path.Combine(container.Path, fileName);
                    if (File.Exists(filename))
                        return (T)Read(filename, typeof(T));
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Error Reading {0}: {1}", fileName, e.Message));
            }
            return default(T);
        }//function

        /// <summary>
        /// Saves the value to fileName of the container, overwriting the file. Errors are traced
        /// and not rethrown.
        /// </summary>
        public static void WriteSaved<T>(StorageDevice storage, string containerName, string fileName, T value)
        {
            try
            {
                using (StorageContainer container = storage.OpenContainer(containerName))
                {
                    using (FileStream stream = File.Create(Path.Combine(container.Path, fileName)))
                    {
                        new XmlSerializer(typeof(T)).Serialize(stream, value);
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Error Writing {0}: {1}", fileName, e.Message));
            }
        }//function

        private static object Read(string filename, Type type)
        {
            using (FileStream stream = File.OpenRead(filename))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }//function
    }//class
}//namespace
