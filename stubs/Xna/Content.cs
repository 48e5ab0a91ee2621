// Stand-in for XNA Framework 3.1: content. Load reads no file and returns blank placeholders named after the asset.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager : IDisposable
    {
        /// <summary>Width and height of every placeholder texture.</summary>
        internal const int TextureSize = 64;
        Dictionary<string, object> loaded = new Dictionary<string, object>();
        /// <summary>
        /// The service provider is ignored and never checked, so a null one is accepted here,
        /// whereas XNA's ContentManager throws ArgumentNullException for it.
        /// </summary>
        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, "") { }
        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            RootDirectory = rootDirectory;
        }
        public string RootDirectory { get; set; }

        /// <summary>The same asset name gives the same object until Unload, as in XNA.</summary>
        public virtual T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                Type t = typeof(T);
                if (t == typeof(Texture2D)) asset = new Texture2D(TextureSize, TextureSize);
                else if (t == typeof(SpriteFont)) asset = new SpriteFont();
                else if (t == typeof(Model)) asset = new Model();
                else if (t == typeof(Song)) asset = new Song(assetName);
                else if (t == typeof(SoundEffect)) asset = new SoundEffect(assetName);
                else if (t == typeof(Video)) asset = new Video();
                else throw new ContentLoadException("The stand-in has no placeholder for " + t.Name);
                loaded[assetName] = asset;
            }
            return (T)asset;
        }
        public virtual void Unload() { loaded.Clear(); }
        public void Dispose() { Unload(); }
    }

    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }
}
