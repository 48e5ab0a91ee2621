// Stand-in for XNA Framework 3.1: storage. A container is the folder $HOME/SavedGames/NAME.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice() { }
        public bool IsConnected { get { return true; } }
        /// <summary>Opens the folder SavedGames/titleName under the home folder (HOME read at each call), made if missing.</summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            if (string.IsNullOrEmpty(home)) home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string path = System.IO.Path.Combine(home, "SavedGames", titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string path) { Path = path; }
        public string Path { get; private set; }
        /// <summary>The game's own folder, where Content/ is copied.</summary>
        public static string TitleLocation { get { return AppContext.BaseDirectory; } }
        public void Dispose() { }
    }
}
