/*
 * Owns the stack of game screens and runs them each frame, and also serves as a shared hub for
 * audio, textures, question data and player stats that screens reach through their ScreenManager
 * reference. Initialize builds the audio engine and picks a region from the current culture. It
 * then calls base.Initialize, which runs LoadContent. LoadContent loads assets, starts a random
 * song and loads every screen already added. Update plays the songs in turn with a fade-in, then
 * updates screens from top to bottom so that only the topmost active one gets input. Draw paints
 * the screens that are not hidden, bottom first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;

namespace AvatarQuiz
{
    public class ScreenManager : DrawableGameComponent
    {
        #region DataStructures
        
        /// <summary>
        /// Master list in stacking order: index 0 is the bottom screen, and the last entry is the
        /// topmost, which is updated first and drawn last.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Scratch copy that Update refills each frame and pops from its end.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        /// <summary>
        /// Single input snapshot, refreshed once per Update before any screen sees it and handed
        /// only to the first active screen.
        /// </summary>
        InputState input = new InputState();

        public string HighScoresLocal = "";
        public string HighScoresGlobal = "";
        public const string FILENAME = "playerstats.dat";
        public const string STORAGECONTAINER = "AQCChristmas";

        public PlayerStats PlayerStats = new PlayerStats();
        public Random Random = new Random();
        public string[] MaleNames = { "Frank Lee", "Telly Vision", "Carl Board", "Hank A Chief", "Cofe Mug", "Jammie Dodger", "Phil Terr", "Barry Cade", "Al Fresco", "Bill Board", "Bill Ding", "Brock Lee", "Dan Druff", "Don Key", "Earl E Bird", "Jed Dye", "Joe Kerr", "Lou Zar", "Pepe Roni", "Phil Rupp", "Ray Gunn", "Ray Zenz", "Rick Shaw", "Sonny Day", "Tad Moore", "Tad Pohl", "Fizzy Hornet" };
        public string[] FemaleNames = { "May Anne Aze", "May Din China", "Julie Duty", "Ali Katt", "Eileen Dover", "Cara Van", "Ella Vader", "Iona Ford", "Jo King", "Joy Rider", "Kerry Oki", "May Day", "Sue Flay", "Terry Bull", "Misty Cupp", "May Read", "Dusty Carr", "Mary Gold", "Annie Key", "Sybil Rights", "Anne Teak", "Annie Howe", "Barb E Dahl", "Brooke Trout", "Crystal Ball", "Holly Day" };

        /// <summary>
        /// Seconds after each Play during which a Stopped media state is ignored, so the song
        /// rotation can't advance until this window has passed.
        /// </summary>
        private const float PLAYTIMERLENGTH = 2.5f;
        
        /// <summary>
        /// Volume added per Update while fading in. Reaching the default 0.2 from 0 takes 200
        /// updates, about 3.3 seconds at 60 updates a second.
        /// </summary>
        private const float VOLUMEINCREMENT = .001f;

        #endregion

        #region PrivateVariables
        
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        public Texture2D BlankTexture;
        private Texture2D smallA, smallB, smallX, smallY, smallRB, smallLB, smallBack, smallStart, messageBox, star;

        public Texture2D BackgroundTexture;
        private Settings gameSettings = new Settings();
        UsedQuestions usedQuestionIDS = new UsedQuestions();
        private ButtonConfig buttonConfig = new ButtonConfig();

        private List<Song> songs = new List<Song>();
        private bool isInitialized = false;
        private FileControl fileControl = new FileControl();


        /// <summary>
        /// When true, Update writes the type names of all screens to the trace output every frame.
        /// </summary>
        private bool traceEnabled = false;

        public HighScoreComponent HighScoreComponent;

        // Stuff for Resolution indpendence
        private GraphicsDeviceManager graphics;
        /// <summary>
        /// These viewport fields are captured once in LoadContent from the device's viewport, as it
        /// is at that moment.
        /// </summary>
        private Viewport origViewport;
        private Viewport newViewport;
        private Rectangle origViewportRect;
        private Rectangle origTileSafeArea;

        /// <summary>
        /// Overwritten in Initialize from the current culture, so this default only holds before
        /// that.
        /// </summary>
        private Region selectedRegion = Region.All;

        public AudioEngine AudioEngine;
        public WaveBank WaveBank;
        public SoundBank SoundBank;

        /// <summary>
        /// Index into songs of the one now playing; Update advances it and wraps to 0 after the
        /// last.
        /// </summary>
        private int currentSongIndex;
        /// <summary>
        /// Loaded as SoundEffects, which can be played again and again without keeping an instance.
        /// </summary>
        private SoundEffect applause, mildApplause, wooHoo;
        /// <summary>
        /// Cues play only once, so the Play methods below fetch a fresh cue from SoundBank after
        /// one has stopped.
        /// </summary>
        private Cue mediumApplause, winner, boo, jingle;

        /// <summary>
        /// Fetched in Initialize. SetSFXVolume scales both categories, ChangeTickingVolume only the
        /// ticking one.
        /// </summary>
        private AudioCategory defaultCategory;
        private AudioCategory tickingCategory;
        #endregion

        #region PublicProperties

        public Cue Winner
        {
          get {return winner;}
          set {winner = value;}
        }

        public Region SelectedRegion
        {
            get { return selectedRegion; }
            set { selectedRegion = value; }
        }
			
        private Questions questions;
        private Questions USquestions;
        private Questions EUquestions;
        private Questions usedQuestions;

        private Answers answers;

        public bool IsSettingsLoaded = false;
        public bool ScoringExplained = false;
        public bool ScoringActive = false;
        public Object3D QuestionMark;

        public Texture2D AQCLogo;

        public Model PrezziePile1;
        public Model PrezziePile2;
        public AnimatedModels SnowFlakes = new AnimatedModels(125);

        // start of play sequence stuff for fading music in using timer and a "has play started" flag.
        float playStartedTimer = 0f;
        /// <summary>
        /// Set together with the timer when a song starts and cleared once the timer runs out;
        /// while it is set, Update doesn't react to a stopped player.
        /// </summary>
        bool playStarted = false;

        /// <summary>
        /// Volume each song starts at before fading up.
        /// </summary>
        float minVolume = 0f;
        /// <summary>
        /// Target volume for the fade-in. SetMusicVolume sets it, and while no fade is running,
        /// Update copies the current MediaPlayer.Volume into it.
        /// </summary>
        float maxVolume = 0f;

        float currentVolume = 0f;

        /// <summary>
        /// True while Update raises MediaPlayer.Volume toward maxVolume.
        /// </summary>
        bool fadingMusic = false;

        public Questions Questions
        {
          get { return questions; }
          set { questions = value; }
        }
			
		    public Questions USQuestions
        {
            get { return USquestions; }
            set { USquestions = value; }
        }
			
		    public Questions EUQuestions
        {
            get { return EUquestions; }
            set { EUquestions = value; }
        }

        public Questions UsedQuestions
        {
          get { return usedQuestions; }
          set { usedQuestions = value; }
        }

        public UsedQuestions UsedQuestionIDS
        {
            get { return usedQuestionIDS; }
            set { usedQuestionIDS = value; }
        }

        public Answers Answers
        {
          get { return answers; }
          set { answers = value; }
        }

        public Viewport ViewPort
        {
            // Reads the device's live viewport, unlike OrigViewport, which is captured once in
            // LoadContent.
            get { return GraphicsDevice.Viewport; }
        }

        public Viewport OrigViewport
        {
            get { return origViewport; }
            set { origViewport = value; }
        }

        public Viewport NewViewport
        {
            get { return newViewport; }
            set { newViewport = value; }
        }

        public Rectangle OrigViewportRect
        {
            get { return origViewportRect; }
            set { origViewportRect = value; }
        }

        public Rectangle OrigTileSafeArea
        {
            get { return origTileSafeArea; }
            set { origTileSafeArea = value; }
        }

        public Settings GameSettings
        {
            get { return gameSettings; }
            set { gameSettings = value; }
        }

        public ButtonConfig ButtonConfig
        {
            get { return buttonConfig; }
            set { buttonConfig = value; }
        }

        public GraphicsDeviceManager Graphics
        {
            get { return graphics; }
            set { graphics = value; }
        }

        public Rectangle ViewPortRect
        {
            get
            {
                // Requires Graphics to be set. The rectangle is placed at 0,0 with the live
                // viewport's size, ignoring the viewport's X and Y offset.
                return new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            }
        }

        public Texture2D SmallA
        {
            get { return smallA; }
        }

        public Texture2D SmallB
        {
            get { return smallB; }
        }

        public Texture2D SmallX
        {
            get { return smallX; }
        }

        public Texture2D SmallY
        {
            get { return smallY; }
        }

        public Texture2D SmallRB
        {
            get { return smallRB; }
        }

        public Texture2D SmallLB
        {
            get { return smallLB; }
        }

        public Texture2D SmallBack
        {
            get { return smallBack; }
        }

        public Texture2D SmallStart
        {
            get { return smallStart; }
        }

        public Texture2D MessageBox
        {
            get { return messageBox; }
        }

        public Texture2D Star
        {
            get { return star; }
        }

        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        public SpriteFont Font
        {
            get
            {
                return font;
            }
        }

        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }

        #endregion

        #region Initialization

        public ScreenManager(Game game)
            : base(game)
        {
        }
        
        /// <summary>
        /// Audio must exist before base.Initialize, because that call runs LoadContent, which
        /// fetches cues from SoundBank.
        /// </summary>
        public override void Initialize()
        {
            AudioEngine = new AudioEngine(@"Content\Assets\Audio\audio.xgs");
            WaveBank = new WaveBank(AudioEngine, @"Content\Assets\Audio\wb.xwb");
            SoundBank = new SoundBank(AudioEngine, @"Content\Assets\Audio\sb.xsb");
            
            // The category names must match categories defined in the audio project loaded above,
            // or GetCategory fails.
            defaultCategory = AudioEngine.GetCategory("Default");
            tickingCategory = AudioEngine.GetCategory("Ticking");

            // Set Default region according to locale
            if (CultureInfo.CurrentCulture.Name == "en-US")
            {
                // Only the exact en-US culture selects US; every other culture, including other
                // English ones, falls back to EU.
                selectedRegion = Region.US;
            }
            else
            {
                selectedRegion = Region.EU;
            }

            // Calling the base implementation automatically calls  LoadContent() on components.
            base.Initialize();

            // Set after base.Initialize, so screens added earlier are loaded only by LoadContent's
            // loop, and screens added later load in AddScreen instead.
            isInitialized = true;
        }


        /// <summary>
        /// Runs from base.Initialize and again whenever the graphics device is recreated. It loads
        /// shared assets, then every screen already in the list.
        /// </summary>
        protected override void LoadContent()
        {
            ContentManager content = Game.Content;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            
            // First time only at game start-up stuff.
            if (questions == null)
            {
                // Question and answer data load only while questions is still null, so a later
                // LoadContent call keeps the data already loaded.
                questions = new Questions();
                usedQuestions = new Questions();
                answers = new Answers();
                USquestions = fileControl.LoadQuestions(@"Content\Assets\Data\Questions\USquestions");
                EUquestions = fileControl.LoadQuestions(@"Content\Assets\Data\Questions\EUquestions");
                questions = fileControl.LoadQuestions(@"Content\Assets\Data\Questions\questions");
                answers = fileControl.LoadAnswers(@"Content\Assets\Data\Answers\answers");
            }

            SnowFlakes.LoadContent(content);
          
            BackgroundTexture = content.Load<Texture2D>(@"Assets\backgrounds\menubackground");
            PrezziePile1 = content.Load<Model>(@"Assets\3DModels\prezzies\prezzie_pile_1");
            PrezziePile2 = content.Load<Model>(@"Assets\3DModels\prezzies\prezzie_pile_2");


            // Sets the fade target to 0.2 before the first song starts. The later reset to
            // minVolume doesn't touch maxVolume, so the fade-in climbs to 0.2.
            SetMusicVolume(20f);



            

            songs.Add(content.Load<Song>(@"Assets\Audio\Wavs\Angels We Have Heard"));
            songs.Add(content.Load<Song>(@"Assets\Audio\Wavs\Deck the Halls B"));
            songs.Add(content.Load<Song>(@"Assets\Audio\Wavs\Jingle Bells 3"));
            songs.Add(content.Load<Song>(@"Assets\Audio\Wavs\Oh Holy Night"));
            songs.Add(content.Load<Song>(@"Assets\Audio\Wavs\Oh Xmas"));
            songs.Add(content.Load<Song>(@"Assets\Audio\Wavs\Silent Night"));
            songs.Add(content.Load<Song>(@"Assets\Audio\Wavs\We Wish You"));



            // With seven songs, Random.Next picks an index from 0 to 6; Update then plays the rest
            // in order, wrapping around.
            currentSongIndex = Random.Next(songs.Count);
            MediaPlayer.Play(songs[currentSongIndex]);
            // Repeat is off so that a finished song reaches the Stopped state, which Update uses
            // to move on to the next song.
            MediaPlayer.IsRepeating = false;
            // Starts silent and lets Update fade the volume up; the timer keeps Update from
            // treating the first frames as a stopped song.
            MediaPlayer.Volume = minVolume;
            fadingMusic = true;
            playStarted = true;
            playStartedTimer = PLAYTIMERLENGTH;


            applause = content.Load<SoundEffect>(@"Assets\Audio\Wavs\applause");
            mildApplause = content.Load<SoundEffect>(@"Assets\Audio\Wavs\mildapplause");
            wooHoo = content.Load<SoundEffect>(@"Assets\Audio\Wavs\crowdwoohoo");
            // Cues are fetched now so the Play methods have a prepared cue the first time they are
            // called.
            boo = SoundBank.GetCue("boo");
            jingle = SoundBank.GetCue("kazoo");
            mediumApplause = SoundBank.GetCue("mediumcrowd");
            winner = SoundBank.GetCue("winner");
            font = content.Load<SpriteFont>(@"Assets\fonts\calibri24");

            // Put all grapfics onto the Texture2D sprites
            BlankTexture = content.Load<Texture2D>(@"Assets\textures\blank");
            smallA = content.Load<Texture2D>(@"Assets\buttons\A");
            smallB = content.Load<Texture2D>(@"Assets\buttons\B");
            smallX = content.Load<Texture2D>(@"Assets\buttons\X");
            smallY = content.Load<Texture2D>(@"Assets\buttons\Y");
            smallLB = content.Load<Texture2D>(@"Assets\buttons\LB");
            smallRB = content.Load<Texture2D>(@"Assets\buttons\RB");
            smallBack = content.Load<Texture2D>(@"Assets\buttons\back");
            smallStart = content.Load<Texture2D>(@"Assets\buttons\start");
            messageBox = content.Load<Texture2D>(@"Assets\messageBox");
            star = content.Load<Texture2D>(@"Assets\other\star");
            AQCLogo = content.Load<Texture2D>(@"Assets\backgrounds\AQCC_splash_screen_v2");

            


            QuestionMark = new Object3D();
            QuestionMark.Model = content.Load<Model>(@"Assets\3DModels\large_3D_qmark");
            QuestionMark.Position = Vector3.Zero;
            QuestionMark.Scale = 0.15f;
            


            // graphics must be assigned through Graphics before this runs, or these reads throw.
            origViewport = graphics.GraphicsDevice.Viewport;
            origTileSafeArea = graphics.GraphicsDevice.Viewport.TitleSafeArea;

            // Rectangle copy of the same viewport, for code that needs bounds rather than a
            // Viewport.
            origViewportRect = new Rectangle(
                origViewport.X,
                origViewport.Y,
                origViewport.Width,
                origViewport.Height);


            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                // Loads screens added before the manager was initialized; screens added later load
                // in AddScreen.
                screen.LoadContent();
            }

        }

        #endregion 

        /// <summary>
        /// Unloads every screen still in the list; RemoveScreen has already unloaded any screen
        /// taken out earlier.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }


        public override void Update(GameTime gameTime)
        {

            if (playStarted)
            {
                // Counts down by elapsed game time, so the grace period lasts PLAYTIMERLENGTH
                // seconds whatever the frame rate.
                playStartedTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (playStartedTimer <= 0f)
                {
                    playStarted = false;
                }
            }

            if (fadingMusic)
            {
                // The check comes before the add, so the last step can overshoot maxVolume by up
                // to one increment before fadingMusic clears.
                if (MediaPlayer.Volume < maxVolume)
                {
                    MediaPlayer.Volume += VOLUMEINCREMENT;
                }
                else
                {
                    fadingMusic = false;
                }
            }
            else
            {
                // Outside a fade, maxVolume follows the player's current volume. The next song
                // therefore fades up to the level last in effect, including changes made without
                // SetMusicVolume.
                maxVolume = MediaPlayer.Volume;
            }
            
            // A song counts as finished only after the grace window, so this check can't fire
            // again right after a Play call.
            if (MediaPlayer.State == MediaState.Stopped && !playStarted)
            {
                // With seven songs, index 6 becomes 7, fails the bound and wraps to 0.
                currentSongIndex ++;
                if (currentSongIndex >= songs.Count)
                {
                    currentSongIndex = 0;
                }
                MediaPlayer.Play(songs[currentSongIndex]);
                MediaPlayer.Volume = minVolume;
                fadingMusic = true;
                
                playStarted = true;
                playStartedTimer = PLAYTIMERLENGTH;

                
               
            }
            
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // When the game is inactive this starts as true, so no screen receives input this
            // frame, though all screens still update.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Screens that are transitioning off or hidden neither take input nor cover the
                // screens beneath them.
                if (screen.ScreenState ==  ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across, give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input, gameTime);

                        // Marks input as taken, so screens further down see otherScreenHasFocus as
                        // true.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled)
                TraceScreens();
        }


        /// <summary>
        /// Lists screens bottom to top, joined with commas, on a single trace line.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

            Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }


        public override void Draw(GameTime gameTime)
        {
            // Tell each of the screens to draw themselves.
            foreach (GameScreen screen in screens)
            {
                // Because of list order, bottom screens draw first and later ones paint over them.
                if (screen.ScreenState != ScreenState.Hidden)
                    screen.Draw(gameTime);
            }
        }

        /// <summary>
        /// Takes a percentage. For example, 20 becomes a MediaPlayer volume of 0.2, also the target
        /// of the fade-in.
        /// </summary>
        public void SetMusicVolume(float musicVolume)
        {
            MediaPlayer.Volume = musicVolume / 100;
            // Read back from MediaPlayer rather than computed, so the fade target matches the
            // value the player actually holds.
            maxVolume = MediaPlayer.Volume;
        }

        /// <summary>
        /// Takes a percentage, like SetMusicVolume: 50 becomes 0.5 for both categories. This also
        /// overwrites any separate level set by ChangeTickingVolume.
        /// </summary>
        public void SetSFXVolume(float sfxVolume)
        {
          defaultCategory.SetVolume(sfxVolume / 100);
          tickingCategory.SetVolume(sfxVolume / 100);
        }

        /// <summary>
        /// Adjusts only the ticking category; a later SetSFXVolume overwrites it.
        /// </summary>
        public void ChangeTickingVolume(float tickingVolume)
        {
            tickingCategory.SetVolume(tickingVolume / 100);
        }

        
        /// <summary>
        /// Each call starts another instance, which can overlap earlier ones.
        /// </summary>
        public void StartApplause()
        {
          applause.Play();
        }

        public void StartMildApplause()
        {
          mildApplause.Play();
        }

        public void PlayWooHoo()
        {
          wooHoo.Play();
        }

        /// <summary>
        /// A prepared cue is played, and a stopped one is replaced with a fresh cue and played. A
        /// cue that is playing or paused is left as it is, so calls made during playback are
        /// ignored.
        /// </summary>
        public void PlayBoo()
        {
          if (boo.IsPrepared)
          {
            boo.Play();
          }
          else
          {
            if (boo.IsStopped)
            {
              boo = SoundBank.GetCue("boo");
              boo.Play();
            }
          }
        }

        /// <summary>
        /// Same pattern as PlayBoo, using the cue named kazoo.
        /// </summary>
        public void PlayJingle()
        {
          if (jingle.IsPrepared)
          {
            jingle.Play();
          }
          else
          {
            if (jingle.IsStopped)
            {
              jingle = SoundBank.GetCue("kazoo");
              jingle.Play();
            }
          }
        }

        /// <summary>
        /// Same pattern again. Because the Winner property exposes this field, replacing the cue
        /// here also changes what Winner returns.
        /// </summary>
        public void PlayWinner()
        {
          if (winner.IsPrepared)
          {
            winner.Play();
          }
          else
          {
            if (winner.IsStopped)
            {
              winner = SoundBank.GetCue("winner");
              winner.Play();
            }
          }
        }

        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            // Ownership is set before LoadContent, so the screen can reach shared assets through
            // ScreenManager while loading.
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            // Resets the exit flag, so a reused instance doesn't start out exiting.
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Appended last, so the new screen becomes the topmost one: it is updated first and
            // drawn last.
            screens.Add(screen);
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also dropped from the pending update list, so a screen removed during Update's loop
            // is not updated later in that pass.
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            
            // SaveState restores device state afterwards, so render states set by other drawing
            // survive the overlay.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            
            
            // Alpha is cast to a byte: 0 leaves the frame unchanged, 255 blacks it out and 128
            // darkens it by about half. Values outside 0 to 255 wrap, so 256 acts as 0.
            spriteBatch.Draw(BlankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height),
                                     new Color(0, 0, 0, (byte)alpha));
            spriteBatch.End();
            
        }

        /// <summary>
        /// Helper function to return an individual players stats from the local stats held in ScreenManager.
        /// </summary>
        /// <param name="gamerTag">The gamertag to find to find in the records list</param>
        public Record GetPlayerStats(string gamerTag)
        {
            // Linear scan that returns the first record whose GamerTag matches exactly, case
            // included.
            foreach (Record record in PlayerStats.Records)
            {
                if (record.GamerTag == gamerTag)
                {
                    return record;
                }
            }
            return null;
        }

        /// <summary>
        /// Resumes the cue if StopMediumApplause paused it. Otherwise it starts the cue, fetching a
        /// fresh one once the last has stopped. A cue still playing is left alone.
        /// </summary>
        public void StartMediumApplause()
        {
          if (!mediumApplause.IsPaused)
          {
            if (mediumApplause.IsStopped)
              mediumApplause = SoundBank.GetCue("mediumcrowd");
            if (mediumApplause.IsPrepared)
              mediumApplause.Play();
          }
          else
          {
            mediumApplause.Resume();
          }
        }

        public void StopMediumApplause()
        {
          // Pausing rather than stopping keeps the cue resumable, which StartMediumApplause
          // detects through IsPaused.
          mediumApplause.Pause();
        }
    }


}
