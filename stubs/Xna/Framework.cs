// Stand-in for XNA Framework 3.1: the game loop (Game, components, services, GameTime, GraphicsDeviceManager).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
        TimeSpan totalGame, elapsedGame;
        /// <summary>
        /// The two real-time arguments are dropped, so unlike XNA 3.1 this GameTime keeps only game
        /// time.
        /// </summary>
        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            totalGame = totalGameTime; elapsedGame = elapsedGameTime;
        }
        public TimeSpan TotalGameTime { get { return totalGame; } }
        public TimeSpan ElapsedGameTime { get { return elapsedGame; } }
    }

    public interface IGameComponent { void Initialize(); }
    public interface IUpdateable { bool Enabled { get; } void Update(GameTime gameTime); }
    public interface IDrawable { bool Visible { get; } void Draw(GameTime gameTime); }

    public class GameComponent : IGameComponent, IUpdateable, IDisposable
    {
        Game game;
        bool enabled = true;
        public GameComponent(Game game) { this.game = game; }
        public Game Game { get { return game; } }
        public bool Enabled { get { return enabled; } set { enabled = value; } }
        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }

    public class DrawableGameComponent : GameComponent, IDrawable
    {
        bool visible = true, initialized;
        public DrawableGameComponent(Game game) : base(game) { }
        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }
        public bool Visible { get { return visible; } set { visible = value; } }
        /// <summary>As XNA: LoadContent runs inside Initialize.</summary>
        public override void Initialize()
        {
            base.Initialize();
            if (!initialized) LoadContent();
            initialized = true;
        }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        public virtual void Draw(GameTime gameTime) { }
        protected override void Dispose(bool disposing)
        {
            if (disposing && initialized) UnloadContent();
            initialized = false;
            base.Dispose(disposing);
        }
    }

    /// <summary>A component added once the game has initialized is initialized at once.</summary>
    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
        internal Game Owner;
        protected override void InsertItem(int index, IGameComponent item)
        {
            base.InsertItem(index, item);
            if (Owner != null && Owner.initialized) item.Initialize();
        }
        protected override void RemoveItem(int index)
        {
            IGameComponent item = this[index];
            base.RemoveItem(index);
            if (ComponentRemoved != null) ComponentRemoved(this, new GameComponentCollectionEventArgs(item));
        }
        public event EventHandler<GameComponentCollectionEventArgs> ComponentRemoved;
    }

    public class GameComponentCollectionEventArgs : EventArgs
    {
        public GameComponentCollectionEventArgs(IGameComponent gameComponent) { GameComponent = gameComponent; }
        public IGameComponent GameComponent { get; private set; }
    }

    public class GameServiceContainer : IServiceProvider
    {
        Dictionary<Type, object> services = new Dictionary<Type, object>();
        public void AddService(Type type, object provider) { services.Add(type, provider); }
        public object GetService(Type type) { object o; return services.TryGetValue(type, out o) ? o : null; }
    }

    /// <summary>
    /// Runs fixed 1/60 s frames, each Update then Draw. Run paces them to real time until Exit or the end of
    /// standard input; Tick (a stand-in hook) runs one frame at once.
    /// </summary>
    public class Game : IDisposable
    {
        static readonly TimeSpan frame = TimeSpan.FromTicks(166667);
        GameComponentCollection components = new GameComponentCollection();
        GameServiceContainer services = new GameServiceContainer();
        ContentManager content;
        internal bool initialized;
        bool exiting;
        TimeSpan totalGame;
        Stopwatch clock = Stopwatch.StartNew();

        public Game()
        {
            components.Owner = this;
            content = new ContentManager(services);
        }
        public GameComponentCollection Components { get { return components; } }
        public GameServiceContainer Services { get { return services; } }
        public ContentManager Content { get { return content; } set { content = value; } }
        /// <summary>
        /// Always true here; in XNA it is false while the game window does not have focus.
        /// </summary>
        public bool IsActive { get { return true; } }
        public GraphicsDevice GraphicsDevice
        {
            get
            {
                IGraphicsDeviceService s = (IGraphicsDeviceService)services.GetService(typeof(IGraphicsDeviceService));
                return s == null ? null : s.GraphicsDevice;
            }
        }
        public void Exit() { exiting = true; }
        /// <summary>Nothing to do: frames are fixed, and Run never tries to catch up on a long frame.</summary>
        public void ResetElapsedTime() { }

        public void Run()
        {
            StandIn.StartReadingInput();
            if (!initialized) Initialize();
            TimeSpan next = clock.Elapsed;
            do
            {
                Tick();
                next += frame;
                TimeSpan wait = next - clock.Elapsed;
                if (wait > TimeSpan.Zero) Thread.Sleep(wait);
                else if (wait < -frame) next = clock.Elapsed;
            } while (!exiting && !StandIn.InputFinished);
        }

        /// <summary>Stand-in hook: runs one frame (Update then Draw) at once, initializing the game first if needed.</summary>
        public void Tick()
        {
            if (!initialized) Initialize();
            StandIn.BeginFrame();
            totalGame += frame;
            GameTime time = new GameTime(clock.Elapsed, frame, totalGame, frame);
            Update(time);
            Draw(time);
            StandIn.EndFrame();
        }

        protected virtual void Initialize()
        {
            for (int i = 0; i < components.Count; i++) components[i].Initialize();
            initialized = true;
            if (GraphicsDevice != null) LoadContent();
        }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        /// <summary>Updates the enabled components in the order they were added (a copy, so they may add or remove others).</summary>
        protected virtual void Update(GameTime gameTime)
        {
            foreach (IGameComponent c in new List<IGameComponent>(components))
                if (c is IUpdateable && ((IUpdateable)c).Enabled) ((IUpdateable)c).Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            // Drawn in the order added, as there is no DrawOrder here; XNA sorts drawable
            // components by DrawOrder.
            foreach (IGameComponent c in new List<IGameComponent>(components))
                if (c is IDrawable && ((IDrawable)c).Visible) ((IDrawable)c).Draw(gameTime);
        }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            foreach (IGameComponent c in new List<IGameComponent>(components))
                if (c is IDisposable) ((IDisposable)c).Dispose();
            if (initialized) UnloadContent();
            initialized = false;
        }
    }

    /// <summary>Makes the stand-in's 1280x720 device and offers it to the game as its graphics service.</summary>
    public class GraphicsDeviceManager : IGraphicsDeviceService
    {
        /// <summary>
        /// The device exists from construction, so Game.GraphicsDevice is not null even before Run;
        /// in XNA it stays null until Run creates the device.
        /// </summary>
        GraphicsDevice device = new GraphicsDevice(1280, 720);
        public GraphicsDeviceManager(Game game) { game.Services.AddService(typeof(IGraphicsDeviceService), this); }
        public GraphicsDevice GraphicsDevice { get { return device; } }
        int width = 1280, height = 720;
        public int PreferredBackBufferWidth { get { return width; } set { width = value; } }
        public int PreferredBackBufferHeight { get { return height; } set { height = value; } }
        /// <summary>
        /// Only stored: ApplyChanges ignores it, whereas XNA uses it when it sets up the device.
        /// </summary>
        public bool PreferMultiSampling { get; set; }
        public void ApplyChanges() { device.Resize(width, height); }
    }
}
