/*
 * Runs one local quiz game in a 3D studio where the signed-in gamers named in gamerTags and up to
 * a few computer contestants answer timed four-choice questions. LoadContent loads every asset,
 * waits for the crowd avatars and tops up the region's question pool; the first Update then builds
 * one AvatarDude per human, stored in SignedInGamer.Tag, and per computer player, stored in
 * aiPlayers. Each frame Update moves a state machine made of currentCameraOn plus many flags and
 * timers through question display, the clock, answer locking, marking, a midpoint sponsor video,
 * the results sequence and a closing splash. HandleInput locks answers and advances between
 * questions, and Draw renders either the studio or the crowd view, with render targets for the
 * results screen and the lectern counter. Contestants fill four slots left to right, humans first
 * and then computer players, and that slot index selects every per-contestant position array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace AvatarQuiz
{
	/// <summary>
	/// The local multiplayer quiz screen, where the signed in players
	/// and the computer players compete in the studio.
	/// </summary>
	internal class LocalMultiplayer : GameScreen
	{
		#region Fields

        const int ADDSCORE = 100;
        /// <summary>
        /// Flat bonus added in MarkAnswers and MarkAIAnswers whenever a contestant's streak stands
        /// at SPECIALBONUSCOUNT or more after marking, so a run of seven correct answers earns it
        /// on the fifth, sixth and seventh.
        /// </summary>
        const int SPECIALBONUS = 100;
        /// <summary>
        /// Streak length that triggers the bonus and snowflake burst; DrawMultiplier also caps its
        /// star row here, turning the stars green once a streak reaches five.
        /// </summary>
        const int SPECIALBONUSCOUNT = 5;
        #region gamerstruct
        private struct GamerStruct
        {
            public string gamer;
            public int score;
            public int position;
        }
        #endregion
        #region Score
        /// <summary>
        /// One row of the results table: filled from every contestant once the game is over, sorted
        /// by Score from high to low, then drawn by RenderMainScreen as "tag - score
        /// (correct/numQuestions)".
        /// </summary>
        private struct score
        {
            public string GamerTag; // the Winner's live username
            public int Score; //The winner's score
            public int Correct;
        }
        #endregion
        #region CameraOn
        /// <summary>
        /// Selects what Draw renders and which half of Update runs: Audience draws the crowd view
        /// and runs the crowd timing branch, every other value draws the studio and runs the quiz
        /// logic. BetweenQuestions waits for an A press, Advert runs the sponsor break and Splash
        /// is the closing screen.
        /// </summary>
        private enum CameraOn
        {
            Players,
            Audience,
            Advert,
            BetweenQuestions,
            Splash
        };
        #endregion
        /// <summary>
        /// Seconds per question and also the divisor of the speed bonus: an answer locked with
        /// timeLeft seconds remaining is worth (int)(100 / 14 * timeLeft), so 7 seconds left gives
        /// 50 points and 10.5 seconds gives 75.
        /// </summary>
        const double TIMERTIME = 14;
        /// <summary>
        /// Seconds elapsedQuestionPause must reach, together with nextQuestion being set by an A
        /// press, before GetNewQuestion runs; the counter only grows while the camera is on neither
        /// Advert nor BetweenQuestions.
        /// </summary>
        const float TIMEBETWEENQUESTIONS = 3.5f;
        /// <summary>
        /// The camera eases 0.1 units per Update toward its target and snaps exactly onto it once
        /// within this distance. Because the step is smaller than this threshold the snap is always
        /// reached, which lets Draw test targetCamera.Position == currentCamera.Position to know
        /// the results camera has arrived.
        /// </summary>
        const float CAMERACLOSEENOUGHDISTANCE = 0.25f;
        /// <summary>
        /// Number of single-particle releases per bonus burst, each with a randomly chosen
        /// snowflake model.
        /// </summary>
        const int NUMPARTICLES = 100;
        
        /// <summary>
        /// Big-screen meshes are found by texture size: any studio effect whose current texture is
        /// exactly 768×576 gets the screen texture swapped in. The results render target uses the
        /// same size, so the match keeps working after a swap.
        /// </summary>
        const int MAINSCREENWIDTH = 768;
        const int MAINSCREENHEIGHT = 576;
        /// <summary>
        /// Size used both to find the host lectern's panel texture among lecternsModel's effects
        /// and to create the lectern render target, so the panel still matches after the first
        /// swap.
        /// </summary>
        const int HOSTSCREENWIDTH = 100;
        const int HOSTSCREENHEIGHT = 60;

        /// <summary>
        /// LoadContent polls the crowd avatars every 0.25 seconds and stops waiting after this
        /// total, that is after 40 polls, whether or not all have loaded.
        /// </summary>
        const float MAXAVATARLOADTIME = 10;
        /// <summary>
        /// Seconds counted in endofGameTimeElapsed after answers are revealed before
        /// endOfQuestionPause clears; on the last question this is the moment gameOver is set.
        /// </summary>
        const float ENDOFGAMEPAUSE = 6;
        /// <summary>
        /// Seconds between PreMarkAnswers showing the chosen buttons and MarkAnswers revealing
        /// right and wrong, which is also when the correct-answer banner appears.
        /// </summary>
        const float TIMEBEFOREANSWER = 3;

        /// <summary>
        /// Percentage points between successive computer players: with aiLevel 80 and three of them
        /// they start at 80, 75 and 70, and UpdateAI keeps the same spacing when it raises them.
        /// </summary>
        const float AIDIFFERENCE = 5.0f;
        /// <summary>
        /// Lower bound for the strength UpdateAI derives from the humans' records, so computer
        /// players are never pushed up toward anything below 60 percent.
        /// </summary>
        const float MINAI = 60;

        const float FIRSTANSWER = 0.6f;
        const float SECONDANSWER = 1.6f;
        const float THIRDANSWER = 0.6f;

        /// <summary>
        /// Seconds a crowd shot lasts before Update cuts to BetweenQuestions. The welcome applause
        /// subtracts this from currentAudienceTimer, so the opening crowd shot runs about 3.5 + 6.5
        /// = 10 seconds: the timer is near 3.5 when it drops to -1.5 and must then climb past 5.
        /// </summary>
        const float AUDIENCEVISIBLEFOR = 5f;

        /// <summary>
        /// Seconds pressAElapsed must reach before A is accepted and the next-question prompt is
        /// drawn. Setting pressAElapsed to -PRESSAPAUSE doubles the wait to 4 seconds.
        /// </summary>
        const float PRESSAPAUSE = 2;
        /// <summary>
        /// Seconds Update waits after the sponsor cue before starting a video; it returns early
        /// every frame during this wait.
        /// </summary>
        const float TIMETILLVIDEO = 5.5f;
        /// <summary>
        /// Seconds into the opening crowd shot before the welcome applause starts.
        /// </summary>
        const float WELCOMEPAUSE = 3.5f;
        /// <summary>
        /// Seconds after MarkAnswers before the camera leaves the players; elapsedAnswersPause must
        /// also reach it before the next-question prompt appears.
        /// </summary>
        const float SHOWANSWERSPAUSE = 4;
        /// <summary>
        /// Seconds the results table stays on the big screen before the camera moves to the
        /// celebrating contestants.
        /// </summary>
        const float SHOWSCORESFOR = 4;
        /// <summary>
        /// Seconds on the celebrating contestants before the final crowd shot.
        /// </summary>
        const float SHOWPLAYERSFOR = 8.5f;
        /// <summary>
        /// Seconds of the final crowd shot before the closing prompt appears.
        /// </summary>
        const float SHOWAUDIENCEFOR = 4;
        /// <summary>
        /// Seconds the question text shows alone; answers, the clock, AI answering and answer input
        /// all wait until questionDisplayElapsed reaches it.
        /// </summary>
        const float DISPLAYQUESTIONFOR = 4;
        /// <summary>
        /// Seconds PlayAd waits after the camera switches to Advert before the sponsor cue, camera
        /// move and video begin.
        /// </summary>
        const float MOVETOADD = 2;

        ContentManager content;

        SpriteFont calibri70;
        SpriteFont calibri60;
        SpriteFont calibri50;
        SpriteFont calibri45;
        SpriteFont calibri40;
        SpriteFont calibri28;
        SpriteFont calibri24;
        SpriteFont calibri22;
        SpriteFont calibri10;

        Model studioModel;
        Model lecternsModel;
        Model tick;
        Model cross;
        Model padlock;
        Model multiplierModelRed;
        Model multiplierModelGreen;
        Model questionMark;
        Model aButton;
        Model bButton;
        Model xButton;
        Model yButton;
        Model whiteTree;
        Model greenTree;

        /// <summary>
        /// Spin of the status and button markers, advanced by 0.1 degree per elapsed millisecond,
        /// which is 100 degrees per second.
        /// </summary>
        Vector3 modelRotation = Vector3.Zero;
        /// <summary>
        /// Spin of the leader stars, advanced one degree per studio Update, so its speed follows
        /// the frame rate.
        /// </summary>
        Vector3 leadingModelRotation = Vector3.Zero;
        /// <summary>
        /// Taken once from the viewport in LoadAssets; every projection in this class uses it.
        /// </summary>
        float aspectRatio;

        /// <summary>
        /// Draws the question console when true; Update also needs it before starting the clock, so
        /// hiding it between questions freezes the timer path.
        /// </summary>
        bool showConsole = false;
        bool gameOver = false;
        /// <summary>
        /// Set once by Draw after the results have been rendered onto the big screen; the results
        /// sequence in Update and the closing input both wait for it.
        /// </summary>
        bool scoreScreenSet = false;

        Texture2D gradient;
        Texture2D aTex; //For easier lining up in the same way as the B X and Y,
        //we keep a separate texture with the A in, and a messageBox around it
        Texture2D bTex;
        Texture2D xTex;
        Texture2D yTex;
        Texture2D console; //The console panel
        Texture2D qTexture; //The 3/4 screen question mark
        Texture2D hTexture; //The host's lectern
        Texture2D mainScreenTexture;
        Texture2D mainScreenAQTexture;
        Texture2D mainScreenAdTexture;

        /// <summary>
        /// Set by an A press in BetweenQuestions and cleared by GetNewQuestion, so each question
        /// needs its own press.
        /// </summary>
        bool nextQuestion = false;
        /// <summary>
        /// Set by PreMarkAnswers. While true, Update counts TIMEBEFOREANSWER, calls MarkAnswers,
        /// then counts ENDOFGAMEPAUSE before clearing it.
        /// </summary>
        bool endOfQuestionPause = false;
        bool whistlePlayed = false;

        /// <summary>
        /// Guards the one-time creation of the human and computer avatars in Update, which is
        /// deferred while the Guide is visible.
        /// </summary>
        bool avatarsLoaded = false;

        /// <summary>
        /// Seconds left on the current question. It starts at 0, is set to TIMERTIME by
        /// GetNewQuestion and only falls while the clock runs. Any negative value sends Update down
        /// the timeout path, and it stays negative until the next GetNewQuestion, so that path also
        /// drives every pause after the first question.
        /// </summary>
        double timeLeft = 0;
        Clock clock;

        float elapsedAvatarLoadTime = 0;

        /// <summary>
        /// Counts the ENDOFGAMEPAUSE after each question's reveal, not just the last question's.
        /// </summary>
        float endofGameTimeElapsed = 0;
        /// <summary>
        /// Seconds since PreMarkAnswers, compared with TIMEBEFOREANSWER.
        /// </summary>
        float waitForAnswerElapsed = 0;
        /// <summary>
        /// Seconds the clock has run on the current question; reset by GetNewQuestion and compared
        /// in SetAIAnswers with each computer player's AnswerIn.
        /// </summary>
        float elapsedSinceLastAnswer = 0;

        /// <summary>
        /// Incremented by GetNewQuestion before the question is fetched, so it is 1-based while a
        /// question is up and equals numQuestions on the last one; it is 0 only before the first.
        /// </summary>
        int currentQuestionNumber = 0;
        int numQuestions;

        /// <summary>
        /// Grows only while betweenQuestionPause is set and the camera is on neither Advert nor
        /// BetweenQuestions; reset to 0 whenever a question is fetched.
        /// </summary>
        float elapsedQuestionPause = 0;
        bool betweenQuestionPause = false;

        List<GamerStruct> gamerScores = new List<GamerStruct>();

        //For the stars that sit by the leading player
        Vector3[] leadingIndicatorPositions; //Set in the constructor for aesthetics
        //For the scores place over the contestants' podiums
        Vector3[] scorePositions; //Set in the constructor for aesthetics
        /// <summary>
        /// Per-slot anchor of the streak star row, in the pre-scale units DrawModel expects.
        /// </summary>
        Vector3[] multiplierPositions;
        /// <summary>
        /// Per-slot origin of the bonus snowflake bursts; MarkAnswers indexes it with plrIdx - 1.
        /// </summary>
        Vector3[] particlePositions;

        Vector2 consolePosition;

        Random random = new Random();

        /// <summary>
        /// Digit models 0 to 9, loaded in order so that the list index equals the digit DrawScore
        /// draws.
        /// </summary>
        List<Model> numbers = new List<Model>();
        List<Model> particleModels = new List<Model>();

        Particles3D particles = new Particles3D();

        /// <summary>
        /// Scenery drawn through the Object3D overload of DrawModel; the lighting rig, standing
        /// lamp and crowd lights belong to the crowd view, studioLights to the studio view.
        /// </summary>
        List<Object3D> lightingRig = new List<Object3D>();
        List<Object3D> standingLamp = new List<Object3D>();
        List<Object3D> studioLights = new List<Object3D>();
        List<Object3D> audienceLights = new List<Object3D>();
        Object3D crewFloor = new Object3D();

        Vector3 studioPosition = new Vector3(0f, 5f, 0f);
        Vector3 studioRotation = Vector3.Zero;

        Vector3 prezzie1Position = new Vector3(-1.506302f, -55.25667f, -7.03436f);
        Vector3 prezzie2Position = new Vector3(-13.02806f, -12.52279f, 89.05976f);
        Vector3 prezzie3Position = new Vector3(20.91344f, -12.52279f, 89.96515f);

        /// <summary>
        /// The A lists are drawn only in the crowd view and the C lists only in the studio view.
        /// </summary>
        List<Vector3> whiteTreePositionsA = new List<Vector3>();
        List<Vector3> whiteTreePositionsC = new List<Vector3>();
        List<Vector3> greenTreePositionsA = new List<Vector3>();
        List<Vector3> greenTreePositionsC = new List<Vector3>();
        List<Vector3> prezziePositionsA = new List<Vector3>();
        List<Vector3> prezziePositionsC = new List<Vector3>();

        Texture2D redTex, blueTex, whiteTex, yellowTex;

        RenderTarget2D scoreRenderTarget;
        RenderTarget2D hostLecternRenderTarget;

        RuleOfThirds thirds;

        Audience audience;
        float currentAudienceTimer = 0;
        /// <summary>
        /// Starts on Audience, so the game opens on the crowd shot and the welcome sequence in
        /// Update's crowd branch.
        /// </summary>
        CameraOn currentCameraOn = CameraOn.Audience;

        /// <summary>
        /// Counts only while the camera is on BetweenQuestions; A is accepted and the prompt drawn
        /// once it reaches PRESSAPAUSE.
        /// </summary>
        float pressAElapsed = 0;
        Video videoFile1;
        Video videoFile2;
        VideoPlayer videoPlayer;
        /// <summary>
        /// Set by PlayAd once the sponsor cue plays; Update then waits TIMETILLVIDEO, starts one of
        /// the two videos and clears it.
        /// </summary>
        bool playVideo = false;
        float sponsorPause = 0;

        /// <summary>
        /// One-shot flags: each cue or step plays at most once per game.
        /// </summary>
        bool welcomePlayed = false;
        bool welcomeApplauseStarted = false;
        bool winnerPlayed = false;
        bool sponsorPlayed = false;
        bool firstQuestionPlayed = false;

        float welcomePauseElapsed = 0;

        /// <summary>
        /// Set when the results list has been built and sorted, so that work happens in one frame
        /// only.
        /// </summary>
        bool scoringSorted = false;

        /// <summary>
        /// Set by MarkAnswers for the reveal. While true, Draw skips every status model and shows
        /// only button models; the camera leaves the players once elapsedAnswersPause reaches
        /// SHOWANSWERSPAUSE.
        /// </summary>
        bool showAnswers = false;
        /// <summary>
        /// Keeps MarkAnswers to one call per question; GetNewQuestion clears it, and the midpoint
        /// advert also requires it.
        /// </summary>
        bool answersMarked = false;
        /// <summary>
        /// Reset to 0 by MarkAnswers and advanced on every studio Update.
        /// </summary>
        float elapsedAnswersPause = 0;

        bool scoresShown = false;
        float scoresShownElapsed = 0;

        bool playersShown = false;
        float playersShownElapsed = 0;

        bool audienceShown = false;
        float audienceShownElapsed = 0;

        float questionDisplayElapsed = 0;

        float moveToAddElapsed = 0;

        bool endSequenceDone = false;

        /// <summary>
        /// Set when every contestant has locked an answer; it forces timeLeft to -0.1 and makes the
        /// timeout path skip the buzzer once, then clears itself there.
        /// </summary>
        bool allAnswered = false;

        /// <summary>
        /// Fetched once in LoadContent. ticking and heartBeat are paused and resumed rather than
        /// stopped, so one instance of each serves the whole game.
        /// </summary>
        Cue ticking;
        Cue heartBeat;
        Cue thankYouForPlaying;

        /// <summary>
        /// currentCamera is the view every draw call uses; targetCamera is where Update eases it
        /// toward, and reassigning targetCamera is how each scene change moves the shot.
        /// </summary>
        Camera3D screenCamera = new Camera3D();
        Camera3D mainCamera = new Camera3D();
        Camera3D closeCamera = new Camera3D();
        Camera3D currentCamera = new Camera3D();
        Camera3D targetCamera = new Camera3D();

        /// <summary>
        /// Per-frame position and look-at steps toward targetCamera, each either 0.1 units long or
        /// zero.
        /// </summary>
        Vector3 cameraDirection = Vector3.Zero;
        Vector3 cameraRotation = Vector3.Zero;

        /// <summary>
        /// The host avatar beside the lectern, updated and drawn only in the studio view.
        /// </summary>
        AvatarDude showHost = new AvatarDude("ShowHost", new Vector3(0.8123162f, 1.176513f, 0.9475235f));

        //Three avatars to hide the prezzies
        CameraDude cameraDude1 = new CameraDude();
        /// <summary>
        /// Drawn only in the crowd view, and skipped while the Guide is visible.
        /// </summary>
        CameraDude cameraDude2 = new CameraDude();
        CameraDude cameraDude3 = new CameraDude();

        /// <summary>
        /// Human avatars update and draw with animation blending; computer players and the host
        /// always pass false.
        /// </summary>
        bool useAnimationBlending = true;

        bool normalMainScreen = true;

        Vector3 avatarRotation = new Vector3(0, 3, 0);

        /// <summary>
        /// Text of the question on screen; it stays "" only before the first question, and Update
        /// uses that to run the opening pause.
        /// </summary>
        string currentQuestion = "";

        /// <summary>
        /// Answers map to buttons as A = 1, B = 2, X = 3, Y = 4. Marking, button markers, the
        /// reveal banner and AI answers all compare by text, so two options with identical text
        /// cannot be told apart.
        /// </summary>
        string currentAnswer1 = "";
        string currentAnswer2 = "";
        string currentAnswer3 = "";
        string currentAnswer4 = "";

        /// <summary>
        /// Text of the answer flagged correct, taken from the last flagged answer in
        /// GetNewQuestion.
        /// </summary>
        string correctAnswer = "";

        /// <summary>
        /// X and Z of each slot's status marker; Draw and DrawAI compute Y from the avatar's
        /// height.
        /// </summary>
        Vector3 p1Status = new Vector3(-43.56415f, -12.89585f, 91.19918f);
        Vector3 p2Status = new Vector3(-17.06656f, -12.89585f, 91.19918f);
        Vector3 p3Status = new Vector3(14.87124f, -12.89585f, 91.19918f);
        Vector3 p4Status = new Vector3(44.58928f, -12.89585f, 91.19918f);

        /// <summary>
        /// Results rows, filled and sorted once when the game ends and read by RenderMainScreen and
        /// by the celebration check.
        /// </summary>
        List<score> playerScores = new List<score>();
        /// <summary>
        /// Tags of the human contestants. IsTakingPart matches signed-in gamers against it, and its
        /// Count is used as the number of humans when checking whether everyone answered or got it
        /// right.
        /// </summary>
        List<string> gamerTags = new List<string>();

        /// <summary>
        /// Ticker tape effect sized for 500 pieces and started by the results sequence.
        /// </summary>
        AnimatedModels tickerTape = new AnimatedModels(500);

        /// <summary>
        /// Computer contestants, occupying the slots after the humans in list order.
        /// </summary>
        List<AvatarDude> aiPlayers = new List<AvatarDude>();

        /// <summary>
        /// Four stocking models; in the studio each is drawn at the matching stockingPositions
        /// entry and in the crowd view at the matching stockingPositionsA entry.
        /// </summary>
        List<Model> stockings = new List<Model>();
        List<Vector3> stockingPositions = new List<Vector3>();
        List<Vector3> stockingPositionsA = new List<Vector3>();

        /// <summary>
        /// Set only when the pause menu paused the cue, so Update resumes just the cues that
        /// HandlePlayerInput paused.
        /// </summary>
        bool isTicking = false;
        bool isHeartBeat = false;

        /// <summary>
        /// Both splash fields load the same asset, so the random pick in Draw shows the same image
        /// either way.
        /// </summary>
        Texture2D splash;
        Texture2D splash1;
        Texture2D usedSplash;

        /// <summary>
        /// Keeps the closing greeting cue to one play.
        /// </summary>
        bool messagePlayed = false;

        /// <summary>
        /// Number of computer contestants, and the strength of the first; later ones start
        /// AIDIFFERENCE lower each.
        /// </summary>
        int numAI;
        float aiLevel;
        #endregion

        /// <summary>
        /// Hides the base IsActive with a pass-through to it.
        /// </summary>
        bool IsActive { get { return base.IsActive; } }


        /// <summary>
        /// Constructor.
        /// </summary>
        public LocalMultiplayer(int numQuestions, List<string> gamerTags, int numAI, float aiLevel)
		{
            // Stores the game settings; avatars are not created here but in the first Update that
            // runs with the Guide hidden.
            this.numQuestions = numQuestions;
            this.gamerTags = gamerTags;
            this.aiLevel = aiLevel;
            this.numAI = numAI;

            // Four slots, left to right. The large coordinates are pre-scale: DrawModel scales
            // after translating, so scale 0.06 puts slot 0's score near (-5.3, 1.3, 12.2).
            scorePositions = new Vector3[4];
            scorePositions[0] = new Vector3(-88.79936f, 22.26299f, 202.7031f);
            scorePositions[1] = new Vector3(-36.34490f, 22.26299f, 202.7031f);
            scorePositions[2] = new Vector3(15.192286f, 22.26299f, 202.7031f);
            scorePositions[3] = new Vector3(67.114220f, 22.26299f, 202.7031f);

            // Leader star anchor per slot, drawn at scale 0.05.
            leadingIndicatorPositions = new Vector3[4];
            leadingIndicatorPositions[0] = new Vector3(-93.3526f, 46.97858f, 240.5055f);
            leadingIndicatorPositions[1] = new Vector3(-31.10556f, 46.97858f, 240.5055f);
            leadingIndicatorPositions[2] = new Vector3(31.14148f, 46.97858f, 240.5055f);
            leadingIndicatorPositions[3] = new Vector3(93.38852f, 46.97858f, 240.5055f);

            // Streak star anchor per slot, drawn at scale 0.015.
            multiplierPositions = new Vector3[4];
            multiplierPositions[0] = new Vector3(-258.0668f, 65.40063f, 813.2048f);
            multiplierPositions[1] = new Vector3(-51.48949f, 65.40063f, 813.2048f);
            multiplierPositions[2] = new Vector3( 159.3316f, 65.40063f, 813.2048f);
            multiplierPositions[3] = new Vector3( 365.3316f, 65.40063f, 813.2048f);

            // Burst origins per slot; these go to the particle system rather than through
            // DrawModel, so they are in a smaller range.
            particlePositions = new Vector3[4];
            particlePositions[0] = new Vector3(-5.714787f, -0.1506562f, 7.399995f);
            particlePositions[1] = new Vector3(-2.245242f, -0.1506562f, 7.399995f);
            particlePositions[2] = new Vector3(1.616873f, -0.1506562f, 7.399995f);
            particlePositions[3] = new Vector3(5.390762f, -0.1506562f, 7.399995f);

            // Fade in over 1.5 seconds and out over 0.5 seconds.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Created once here and disposed in UnloadContent.
            videoPlayer = new VideoPlayer();
        }


		/// <summary>
		/// Load graphics content for the game.
		/// </summary>
		public override void LoadContent()
		{
			// Creates the content manager only when none exists, so a second LoadContent reuses
			// it.
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");

            thirds = new RuleOfThirds(ScreenManager.GraphicsDevice);

            // ticking and heartBeat are reused every question; thankYouForPlaying is played once
            // on the splash and polled by Update for when it stops.
            ticking = ScreenManager.SoundBank.GetCue("ticking");
            heartBeat = ScreenManager.SoundBank.GetCue("singleheartbeat");
            thankYouForPlaying = ScreenManager.SoundBank.GetCue("endgame");

            // The two sponsor videos Update chooses between at random.
            videoFile1 = content.Load<Video>(@"Assets\movies\AB");
            videoFile2 = content.Load<Video>(@"Assets\movies\PelveLin");

            calibri70 = content.Load<SpriteFont>(@"Assets\fonts\calibri70");
            calibri60 = content.Load<SpriteFont>(@"Assets\fonts\calibri60");
            calibri50 = content.Load<SpriteFont>(@"Assets\fonts\calibri50");
            calibri45 = content.Load<SpriteFont>(@"Assets\fonts\calibri45");
            calibri40 = content.Load<SpriteFont>(@"Assets\fonts\calibri40");
            calibri28 = content.Load<SpriteFont>(@"Assets\fonts\calibri28");
            calibri24 = content.Load<SpriteFont>(@"Assets\fonts\calibri24");
            calibri22 = content.Load<SpriteFont>(@"Assets\fonts\calibri22");
            calibri10 = content.Load<SpriteFont>(@"Assets\fonts\calibri10");

            redTex = content.Load<Texture2D>(@"Assets\3DModels\textures\redTex");
            blueTex = content.Load<Texture2D>(@"Assets\3DModels\textures\blueTex");
            whiteTex = content.Load<Texture2D>(@"Assets\3DModels\textures\whiteTex");
            yellowTex = content.Load<Texture2D>(@"Assets\3DModels\textures\yellowTex");

            splash = content.Load<Texture2D>(@"Assets\backgrounds\AQC_Orig_splash");
            splash1 = content.Load<Texture2D>(@"Assets\backgrounds\AQC_Orig_splash");
            
            // Must run before the clock, cameras or aspectRatio are used. Its question-mark loop
            // over aiPlayers finds nothing yet, because that list is filled in Update.
            LoadAssets();

            // The crowd is created and loaded here, then polled below until its avatars report
            // loaded.
            audience = new Audience(ScreenManager.GraphicsDevice);
            audience.Initialize();
            audience.LoadContent(content);

            //Make sure all the avatars are loaded before we continue
            bool allLoaded = false;
            // Polls every 250 ms until every crowd avatar's renderer reports IsLoaded or 10
            // seconds pass. The inner loop clears allLoaded and stops at the first unloaded
            // avatar; if audience.Avatars is empty it never sets allLoaded, so the loop runs to
            // the cap.
            while (!allLoaded)
            {
                foreach (CrowdAvatar crowd in audience.Avatars)
                {
                    if (!crowd.Renderer.IsLoaded)
                    {
                        allLoaded = false; 
                        break;
                    }
                    allLoaded = true;
                }
                elapsedAvatarLoadTime += 0.25f;
                // Blocks the calling thread for each poll.
                System.Threading.Thread.Sleep(250);

                //After loading avatars for 10 seconds, just let it go.
                if (elapsedAvatarLoadTime >= MAXAVATARLOADTIME)
                    break;
            }

            // Replaces PlayerStats with a fresh object read from storage; UnloadContent adds this
            // game's results and writes it back.
            ScreenManager.PlayerStats = new PlayerStats();
            ScreenManager.PlayerStats.ReadFile(ScreenManager.FILENAME, ScreenManager.HighScoreComponent.Storage, ScreenManager.STORAGECONTAINER);

            // Loads the ticker tape, which stays idle until the results sequence sets IsRunning.
            tickerTape.LoadContent(content);

            //Why are we doing this here? Well, in case someone just got a question wrong,
            //it will be added back into the available question list prior to the check
            //happening next time
            switch (ScreenManager.SelectedRegion)
            {
                // When fewer than 50 questions remain in the selected region's pool, every used
                // question is moved back. The i-- after RemoveAt keeps the index at 0, so the loop
                // drains UsedQuestions front to back: with three used questions it adds and
                // removes item 0 three times.
                case Region.US:
                    if(ScreenManager.USQuestions.TheQuestions.Count<50)
                    {
                        for (int i = 0; i < ScreenManager.UsedQuestions.TheQuestions.Count; i++)
                        {
                            ScreenManager.USQuestions.TheQuestions.Add(ScreenManager.UsedQuestions.TheQuestions[i]);
                            ScreenManager.UsedQuestions.TheQuestions.RemoveAt(i);
                            i--;
                        }
                    }
                    break;
                case Region.EU:
                    if(ScreenManager.EUQuestions.TheQuestions.Count<50)
                    {
                        for (int i = 0; i < ScreenManager.UsedQuestions.TheQuestions.Count; i++)
                        {
                            ScreenManager.EUQuestions.TheQuestions.Add(ScreenManager.UsedQuestions.TheQuestions[i]);
                            ScreenManager.UsedQuestions.TheQuestions.RemoveAt(i);
                            i--;
                        }
                    }
                    break;
                default:
                    if (ScreenManager.Questions.TheQuestions.Count < 50)
                    {
                        for (int i = 0; i < ScreenManager.UsedQuestions.TheQuestions.Count; i++)
                        {
                            ScreenManager.Questions.TheQuestions.Add(ScreenManager.UsedQuestions.TheQuestions[i]);
                            ScreenManager.UsedQuestions.TheQuestions.RemoveAt(i);
                            i--;
                        }
                    }
                    break;
            }
            //We want this anyway because we have loaded a lot, and we don't want the game to
            //try to catch up all those frames when it starts
            ScreenManager.Game.ResetElapsedTime();
        }


		/// <summary>
		/// Unload graphics content used by the game.
		/// </summary>
		public override void UnloadContent()
		{
            // If the ticking is still running it is paused and its volume restored, as
            // PreMarkAnswers does, so the doubled volume does not carry over.
            if (ticking.IsPlaying)
            {
                ticking.Pause();
                ScreenManager.ChangeTickingVolume(ScreenManager.GameSettings.SFXVolume);
                tickingVolumeIncrease = false;
            }
            ScreenManager.StopMediumApplause();
            AvatarDude player;
            // Builds one Record per human contestant with this game's counts and score and passes
            // it to PlayerStats.Update; a gamer without an AvatarDude in Tag is skipped.
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gamer.Gamertag))
                {
                    player = gamer.Tag as AvatarDude;

                    if (player != null)
                    {
                        Record record = new Record();
                        record.GamerTag = gamer.Gamertag;
                        record.Correct = player.NumCorrectAnswers;
                        record.Incorrect = player.NumIncorrectAnswers;
                        record.LifeTimeScore = player.Score;
                        // IsGold is true only for a non-guest gamer whose privileges allow online
                        // sessions.
                        if (gamer.Privileges.AllowOnlineSessions && !gamer.IsGuest)
                            record.IsGold = true;
                        else
                            record.IsGold = false;

                        ScreenManager.PlayerStats.Update(record);
                    }
                }
            }

            // Same pool top-up as LoadContent, done before the used IDs are saved: if the pool
            // dropped below 50, UsedQuestions is emptied back into it and no IDs are saved.
            switch (ScreenManager.SelectedRegion)
            {
                case Region.US:
                    if (ScreenManager.USQuestions.TheQuestions.Count < 50)
                    {
                        for (int i = 0; i < ScreenManager.UsedQuestions.TheQuestions.Count; i++)
                        {
                            ScreenManager.USQuestions.TheQuestions.Add(ScreenManager.UsedQuestions.TheQuestions[i]);
                            ScreenManager.UsedQuestions.TheQuestions.RemoveAt(i);
                            i--;
                        }
                    }
                    break;
                case Region.EU:
                    if (ScreenManager.EUQuestions.TheQuestions.Count < 50)
                    {
                        for (int i = 0; i < ScreenManager.UsedQuestions.TheQuestions.Count; i++)
                        {
                            ScreenManager.EUQuestions.TheQuestions.Add(ScreenManager.UsedQuestions.TheQuestions[i]);
                            ScreenManager.UsedQuestions.TheQuestions.RemoveAt(i);
                            i--;
                        }
                    }
                    break;
                default:
                    if (ScreenManager.Questions.TheQuestions.Count < 50)
                    {
                        for (int i = 0; i < ScreenManager.UsedQuestions.TheQuestions.Count; i++)
                        {
                            ScreenManager.Questions.TheQuestions.Add(ScreenManager.UsedQuestions.TheQuestions[i]);
                            ScreenManager.UsedQuestions.TheQuestions.RemoveAt(i);
                            i--;
                        }
                    }
                    break;
            }
            // Writes the updated stats first, then derives high scores from them.
            ScreenManager.PlayerStats.WriteFile(ScreenManager.FILENAME, ScreenManager.HighScoreComponent.Storage, ScreenManager.STORAGECONTAINER);
            ScreenManager.PlayerStats.UpdateHighScores(ref ScreenManager.HighScoreComponent);
            // Rebuilds the saved ID list from the questions still in UsedQuestions; each
            // QuestionID must parse as an int or int.Parse throws.
            ScreenManager.UsedQuestionIDS.QIDS = new List<int>();
            foreach (Question question in ScreenManager.UsedQuestions.TheQuestions)
            {
                ScreenManager.UsedQuestionIDS.QIDS.Add(int.Parse(question.QuestionID));
            }
            ScreenManager.UsedQuestionIDS.Save(ScreenManager.HighScoreComponent.Storage, ScreenManager.HighScoreComponent.TitleName);
            ScreenManager.StopMediumApplause();
            // The video player made in the constructor is disposed before the content manager
            // unloads the assets.
            videoPlayer.Dispose();
            content.Unload();
        }

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The base call runs first; nothing below pauses the quiz when another screen has
            // focus except the IsActive test.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Adds the scoring explanation screen once; ScoringActive stops it being added again
            // each frame, and the whole game below waits for ScoringExplained.
            if (!ScreenManager.ScoringExplained && !ScreenManager.ScoringActive)
            {
                ScreenManager.AddScreen(new ScoringExplainScreen(), null);
                ScreenManager.ScoringActive = true;
            }

            // One-time avatar creation, skipped while the Guide is up. The scoring screen is not
            // awaited here, so this can run while it is showing.
            if (!avatarsLoaded && !Guide.IsVisible)
            {
                int i = 1; //First player goes at the back
                Vector3 playerPos = Vector3.Zero;
                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    if (IsTakingPart(gamer.Gamertag))
                    {
                        switch (i)
                        {
                            case 1:
                                playerPos = new Vector3(-0.9182478f, -0.3066042f, 1.881644f);
                                break;
                            case 2:
                                playerPos = new Vector3(-0.317991f, -0.3066042f, 1.881644f);
                                break;
                            case 3:
                                playerPos = new Vector3(0.31883985f, -0.3066042f, 1.881644f);
                                break;
                            case 4:
                                playerPos = new Vector3(0.941495f, -0.3066042f, 1.881644f);
                                break;
                        }
                        AvatarDude plr;
                        // Uses the gamer's own avatar when valid, otherwise a random one.
                        if (gamer.Avatar.IsValid)
                        {
                            plr = new AvatarDude(gamer.Gamertag, playerPos, new AvatarDescription(gamer.Avatar.Description));
                        }
                        else
                            plr = new AvatarDude(gamer.Gamertag, playerPos, AvatarDescription.CreateRandom());
                        plr.Rotation = new Vector3(0f, 3f, 0f);
                        plr.SetBlendedAnimation(new AvatarAnimation(AvatarAnimationPreset.Wave));
                        // The avatar lives in gamer.Tag from now on; every other method reads it
                        // back with "as AvatarDude".
                        gamer.Tag = plr;

                        i++;
                    }
                }
                // Copies of the shared name lists, so names can be removed as they are drawn,
                // giving computer players distinct names without changing ScreenManager's lists.
                List<string> maleNames = new List<string>();
                foreach (string name in ScreenManager.MaleNames)
                {
                    maleNames.Add(name);
                }
                List<string> femaleNames = new List<string>();
                foreach (string name in ScreenManager.FemaleNames)
                {
                    femaleNames.Add(name);
                }
                // Creates the computer players. The position chosen here is provisional: the
                // placement loop below reassigns each AI's Position on every active frame.
                for (int a = 0; a < numAI; a++)
                {
                    Vector3 aiPos = Vector3.Zero;
                    switch (i + a + 1)
                    {
                        case 2:
                            aiPos = new Vector3(-0.317991f, -0.3066042f, 1.881644f);
                            break;
                        case 3:
                            aiPos = new Vector3(0.31883985f, -0.3066042f, 1.881644f);
                            break;
                        case 4:
                            aiPos = new Vector3(0.941495f, -0.3066042f, 1.881644f);
                            break;
                    }
                    // The random body type chooses which name list to draw from; the drawn name is
                    // removed so it cannot repeat.
                    AvatarDescription desc = AvatarDescription.CreateRandom();
                    string aiName = "";
                    if (desc.BodyType == AvatarBodyType.Male)
                    {
                        int x = random.Next(maleNames.Count);
                        aiName = maleNames[x];
                        maleNames.RemoveAt(x);
                    }
                    if (desc.BodyType == AvatarBodyType.Female)
                    {
                        int x = random.Next(femaleNames.Count);
                        aiName = femaleNames[x];
                        femaleNames.RemoveAt(x);
                    }
                    // The last argument is the AI's starting level, AIDIFFERENCE lower per AI:
                    // aiLevel 70 with two AIs gives 70 and 65.
                    AvatarDude aiPlr = new AvatarDude(aiName, aiPos, desc, true, aiLevel - (AIDIFFERENCE * a));
                    aiPlr.Rotation = new Vector3(0f, 3f, 0f);
                    aiPlr.SetNoBlendingAnimation(new AvatarAnimation(AvatarAnimationPreset.Wave));
                    aiPlayers.Add(aiPlr);
                }
                // Set before the lectern render so creation never repeats; the panel drawn here
                // shows 0 of numQuestions.
                avatarsLoaded = true;
                RenderLecternPanel(ScreenManager.SpriteBatch); //Done here so that we know how many players
                                                               //might not be the best place, but serves the purpose
            }
            // The quiz only advances while this screen is active and the scoring explanation has
            // been dismissed.
            if (IsActive && ScreenManager.ScoringExplained)
            {
                // Resumes a cue only if the pause menu paused it, then clears the flag.
                if (isTicking && ticking.IsPaused)
                {
                    isTicking = false;
                    ticking.Resume();
                }
                if (isHeartBeat && heartBeat.IsPaused)
                {
                    isHeartBeat = false;
                    heartBeat.Resume();
                }
                // Once time has run out, or before the first question when timeLeft is still 0,
                // both cues are paused.
                if (heartBeat.IsPlaying && timeLeft <= 0)
                {
                    isHeartBeat = false;
                    heartBeat.Pause();
                }
                if (ticking.IsPlaying && timeLeft <= 0)
                {
                    isTicking = false;
                    ticking.Pause();
                }
                // Once the closing cue finishes on the splash, the game returns to the main menu.
                if (currentCameraOn == CameraOn.Splash)
                {
                    if (thankYouForPlaying.IsStopped)
                    {
                        LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                    }
                }
                tickerTape.Update(gameTime);
                // Counts the human contestants and places each at its slot in SignedInGamers order
                // on every frame, so a gamer leaving shifts the others left.
                int numPlayers = 0;
                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    if (IsTakingPart(gamer.Gamertag))
                    {
                        numPlayers++;

                        AvatarDude plr = gamer.Tag as AvatarDude;
                        switch (numPlayers)
                        {
                            case 1:
                                plr.Position = new Vector3(-0.9182478f, -0.3066042f, 1.881644f);
                                break;
                            case 2:
                                plr.Position = new Vector3(-0.317991f, -0.3066042f, 1.881644f);
                                break;
                            case 3:
                                plr.Position = new Vector3(0.31883985f, -0.3066042f, 1.881644f);
                                break;
                            case 4:
                                plr.Position = new Vector3(0.941495f, -0.3066042f, 1.881644f);
                                break;
                        }
                    }
                }
                // Computer players take the 1-based slots after the humans; only slots 2 to 4 have
                // a position, so an AI landing anywhere else keeps its previous one.
                for (int a = 0; a < numAI; a++)
                {
                    switch (numPlayers + a + 1)
                    {
                        case 2:
                            aiPlayers[a].Position = new Vector3(-0.317991f, -0.3066042f, 1.881644f);
                            break;
                        case 3:
                            aiPlayers[a].Position = new Vector3(0.31883985f, -0.3066042f, 1.881644f);
                            break;
                        case 4:
                            aiPlayers[a].Position = new Vector3(0.941495f, -0.3066042f, 1.881644f);
                            break;
                    }
                }
                // Runs every frame, so AI levels can rise as this game's answers are counted.
                UpdateAI();
                //This is just a fail safe when someone drops out and dumps AQC in the process, the game still
                //throws a signed in gamer check on the leaderboards. It's not the best fix, but it stops the game
                if (numPlayers == 0)
                {
                    // Requests the main menu when no human is left; the rest of this Update still
                    // runs for the frame.
                    LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                }

                // The studio branch holds the quiz logic; the Audience value runs the crowd branch
                // instead.
                if (currentCameraOn == CameraOn.Players || currentCameraOn == CameraOn.Advert ||
                    currentCameraOn == CameraOn.BetweenQuestions || currentCameraOn == CameraOn.Splash)
                {
                    leadingModelRotation.Y += MathHelper.ToRadians(1f);

                    // Timeline after a question ends: waitForAnswerElapsed counts 3 seconds,
                    // MarkAnswers runs once, then endofGameTimeElapsed counts 6 more seconds
                    // before the pause clears.
                    if (endOfQuestionPause)
                    {
                        waitForAnswerElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (waitForAnswerElapsed >= TIMEBEFOREANSWER)
                        {
                            if (!answersMarked)
                            {
                                MarkAnswers();
                            }
                            if (endofGameTimeElapsed >= ENDOFGAMEPAUSE)
                            {
                                // currentQuestionNumber equals numQuestions only once the last
                                // question has been fetched, so the game ends after that
                                // question's reveal.
                                if (currentQuestionNumber == numQuestions)
                                {
                                    gameOver = true;
                                    // Retargets the camera to the big screen; when it arrives,
                                    // Draw renders the results onto it.
                                    ScreenManager.SoundBank.PlayCue("winner");
                                    targetCamera = screenCamera;
                                    showConsole = false;
                                }
                                endOfQuestionPause = false;
                                endofGameTimeElapsed = 0;
                            }
                            else
                            {
                                endOfQuestionPause = true;
                                endofGameTimeElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            }
                        }
                    }

                    elapsedAnswersPause += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // After the reveal, the shot alternates: when the number of the question just
                    // marked is even, the next shot is the crowd; when it is odd, BetweenQuestions
                    // with pressAElapsed at -2, so A waits 4 seconds. After question 1 this gives
                    // BetweenQuestions, after question 2 the crowd.
                    if (elapsedAnswersPause >= SHOWANSWERSPAUSE && showAnswers)
                    {
                        if ((currentQuestionNumber + 1) % 2 != 0)
                        {
                            currentCameraOn = CameraOn.Audience;
                            audience.Active = true;
                        }
                        else
                        {
                            pressAElapsed = -PRESSAPAUSE;
                            currentCameraOn = CameraOn.BetweenQuestions;
                        }
                        showAnswers = false;
                    }

                    // During the sponsor break this returns early on every frame until a video
                    // starts, so camera easing, the host, contestants and PlayAd all wait those
                    // 5.5 seconds.
                    if (playVideo)
                    {
                        sponsorPause += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (sponsorPause >= TIMETILLVIDEO)
                        {

                            // Next(2) gives 0 or 1, choosing between the two videos.
                            int opt = random.Next(2);

                            switch (opt)
                            {
                                case 0:
                                    videoPlayer.Play(videoFile1);
                                    break;
                                case 1:
                                    videoPlayer.Play(videoFile2);
                                    break;
                                default:
                                    videoPlayer.Play(videoFile1);
                                    break;
                            }
                            playVideo = false;
                            sponsorPause = 0;
                        }
                        return;
                    }

                    // The clock runs only after the question has been shown alone for
                    // DISPLAYQUESTIONFOR and while the console is visible.
                    if (questionDisplayElapsed >= DISPLAYQUESTIONFOR && showConsole)
                    {
                        if (!clock.IsRunning)
                        {
                            clock.ChangeStartTimer((float)TIMERTIME);
                            clock.Start();
                            
                            // Resumes the paused ticking from the previous question, or plays it
                            // the first time.
                            if (ticking.IsPaused)
                                ticking.Resume();
                            else if(!ticking.IsPlaying)
                                ticking.Play();
                        }

                        // Computer players lock their answers only while the clock runs.
                        SetAIAnswers(gameTime);

                        clock.Update(gameTime);
                        // timeLeft is a separate count from the clock's own; the scores, the
                        // on-screen number and the timeout all use timeLeft.
                        timeLeft -= gameTime.ElapsedGameTime.TotalSeconds;
                        
                        // Once per question, at 7 seconds left, the ticking volume doubles and the
                        // heartbeat starts; PreMarkAnswers undoes this.
                        if (!tickingVolumeIncrease && timeLeft <= 7.0)
                        {
                            tickingVolumeIncrease = true;
                            ScreenManager.ChangeTickingVolume(ScreenManager.GameSettings.SFXVolume * 2);

                            if (heartBeat.IsPaused)
                                heartBeat.Resume();
                            else if (heartBeat.IsPrepared)
                                heartBeat.Play();
                        }
                    }
                    else
                    {
                        // Counts the question's display time; GetNewQuestion resets it, and it
                        // keeps growing between questions while the console is hidden.
                        questionDisplayElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }

                    particles.Update(gameTime);
                    // Eases the camera toward targetCamera: position and look-at each move 0.1
                    // units per frame and snap once within 0.25. From 10 units away the position
                    // reaches 0.2 after 98 steps and snaps on the 99th frame.
                    if (targetCamera.Position != currentCamera.Position || targetCamera.Target != currentCamera.Target)
                    {
                        if (Vector3.Distance(targetCamera.Position, currentCamera.Position) > CAMERACLOSEENOUGHDISTANCE)
                        {
                            cameraDirection = targetCamera.Position - currentCamera.Position;
                            if (cameraDirection != Vector3.Zero)
                            {
                                cameraDirection.Normalize();
                                cameraDirection *= 0.1f;
                            }
                        }
                        else
                        {
                            currentCamera.Position = targetCamera.Position;
                            cameraDirection = Vector3.Zero;
                        }
                        currentCamera.Position += cameraDirection;

                        if (Vector3.Distance(targetCamera.Target, currentCamera.Target) > CAMERACLOSEENOUGHDISTANCE)
                        {
                            cameraRotation = targetCamera.Target - currentCamera.Target;
                            if (cameraRotation != Vector3.Zero)
                            {
                                cameraRotation.Normalize();
                                cameraRotation *= 0.1f;
                            }
                        }
                        else
                        {
                            currentCamera.Target = targetCamera.Target;
                            cameraRotation = Vector3.Zero;
                        }
                        currentCamera.Target += cameraRotation;
                    }

                    // Frame-time based spin, so markers turn at the same speed at any frame rate.
                    modelRotation.Y += (float)gameTime.ElapsedGameTime.TotalMilliseconds * MathHelper.ToRadians(0.1f);

                    if (!gameOver)
                    {
                        // currentQuestion is "" only before the first question, so this block runs
                        // the opening pause; later pauses go through the timeout path below. The
                        // first frame hides the console and starts the pause.
                        if (currentQuestion == "")
                        {
                            if (!betweenQuestionPause)
                            {
                                betweenQuestionPause = true;
                                showConsole = false;
                            }
                            else
                            {
                                if (currentQuestionNumber == (numQuestions / 2) && currentCameraOn != CameraOn.Advert && 
                                    !sponsorPlayed && answersMarked && numQuestions >= 20)
                                {
                                    currentCameraOn = CameraOn.Advert;
                                    return;
                                }

                                // Fetching needs both the 3.5-second pause and an A press: A
                                // switches to Players, the pause then counts, and the question
                                // appears 3.5 seconds later.
                                if (elapsedQuestionPause >= TIMEBETWEENQUESTIONS && nextQuestion)
                                {
                                    GetNewQuestion();
                                    betweenQuestionPause = false;
                                    showConsole = true;
                                    elapsedQuestionPause = 0;
                                }
                                else
                                {
                                    //If we have moved to this camera position because there is an 
                                    //advert, then don't increment the pause timer, as it will roll on
                                    //to a question really quickly
                                    if (currentCameraOn != CameraOn.Advert && currentCameraOn != CameraOn.BetweenQuestions)
                                        elapsedQuestionPause += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    else if(currentCameraOn == CameraOn.Advert)
                                    {
                                        PlayAd(gameTime);
                                    }
                                }
                            }
                            
                        }

                        // On the first frame after time runs out (or everyone answers), the buzzer
                        // sounds unless everyone had answered, and PreMarkAnswers shows the chosen
                        // buttons. The next block sets betweenQuestionPause in the same frame, so
                        // this runs once per question.
                        if (timeLeft < 0)
                        {
                            if (!betweenQuestionPause)
                            {
                                if (!allAnswered)
                                {
                                    if (heartBeat.IsPlaying)
                                        heartBeat.Pause();
                                    ScreenManager.SoundBank.PlayCue("buzzer");
                                }
                                else
                                    allAnswered = false;
                                PreMarkAnswers();
                                if (gameOver)
                                    return;
                            }
                            if (!betweenQuestionPause)
                            {
                                betweenQuestionPause = true;
                                showConsole = false;
                            }
                            else
                            {
                                // The sponsor break happens once, at the halfway question, only
                                // for games of 20 or more questions with adverts enabled, and only
                                // after marking and the reveal: with 20 questions it comes after
                                // question 10. The early return skips the rest of this frame.
                                if (currentQuestionNumber == (numQuestions / 2) && currentCameraOn != CameraOn.Advert &&
                                    !sponsorPlayed && !showAnswers && answersMarked && numQuestions >= 20 && ScreenManager.GameSettings.AdvertActive)
                                {
                                    currentCameraOn = CameraOn.Advert;
                                    return;
                                }

                                // Same advance rule as the opening pause; GetNewQuestion sets
                                // timeLeft back to 14, which ends this timeout path.
                                if (elapsedQuestionPause >= TIMEBETWEENQUESTIONS && nextQuestion)
                                {
                                    GetNewQuestion();
                                    betweenQuestionPause = false;
                                    showConsole = true;
                                    elapsedQuestionPause = 0;
                                }
                                else
                                {
                                    //If we have moved to this camera position because there is an 
                                    //advert, then don't increment the pause timer, as it will roll on
                                    //to a question really quickly
                                    if (currentCameraOn != CameraOn.Advert && currentCameraOn != CameraOn.BetweenQuestions)
                                        elapsedQuestionPause += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    else if (currentCameraOn == CameraOn.Advert)
                                    {
                                        PlayAd(gameTime);
                                    }
                                }
                            }
                        }
                        // Counts the wait before A is accepted, only while the BetweenQuestions
                        // shot is up.
                        if (currentCameraOn == CameraOn.BetweenQuestions)
                        {
                            pressAElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                    }
                    else
                    {
                        // Results phase: the camera heads to the big screen, the results list is
                        // built and sorted once, and the winner music plays; scoresShown is set
                        // only when that music stops.
                        if (!scoresShown)
                        {
                            targetCamera = screenCamera;
                            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                            {
                                if (IsTakingPart(gamer.Gamertag))
                                {
                                    AvatarDude player = gamer.Tag as AvatarDude;
                                    if (!scoringSorted)
                                    {
                                        score box = new score();
                                        box.GamerTag = player.GamerTag;
                                        box.Score = player.Score;
                                        box.Correct = player.NumCorrectAnswers;
                                        playerScores.Add(box);
                                    }
                                }
                            }
                            foreach (AvatarDude plr in aiPlayers)
                            {
                                if (!scoringSorted)
                                {
                                    score box = new score();
                                    box.GamerTag = plr.GamerTag;
                                    box.Score = plr.Score;
                                    box.Correct = plr.NumCorrectAnswers;
                                    playerScores.Add(box);
                                }
                            }
                            if (!scoringSorted)
                            {
                                // unsorted is the old list object and playerScores gets a new one,
                                // so emptying unsorted leaves the result intact.
                                List<score> unsorted = playerScores;
                                playerScores = new List<score>();
                                // Selection sort: each pass moves the highest remaining score to
                                // the result. The test is strict, so ties keep entry order (humans
                                // before computer players) and a pass where every remaining score
                                // is 0 takes the first entry: scores 120, 300, 120 come out 300,
                                // 120, 120.
                                while (!scoringSorted)
                                {
                                    int leadingPlayer = 0;
                                    int highscore = 0;
                                    for (int i = 0; i < unsorted.Count; i++)
                                    {
                                        if (highscore < unsorted[i].Score)
                                        {
                                            highscore = unsorted[i].Score;
                                            leadingPlayer = i;
                                        }
                                    }
                                    score box = new score();
                                    box.GamerTag = unsorted[leadingPlayer].GamerTag;
                                    box.Score = unsorted[leadingPlayer].Score;
                                    box.Correct = unsorted[leadingPlayer].Correct;
                                    playerScores.Add(box);

                                    unsorted.RemoveAt(leadingPlayer);
                                    if (unsorted.Count == 0)
                                        scoringSorted = true;
                                }
                            }
                            // The first frame starts the winner music; later frames wait for it to
                            // stop.
                            if (!winnerPlayed)
                            {
                                ScreenManager.PlayWinner();
                                winnerPlayed = true;
                            }
                            else
                            {
                                if (ScreenManager.Winner.IsStopped)
                                    scoresShown = true;
                            }
                        }
                        else
                        {
                            if (!endSequenceDone)
                            {
                                // Waits for Draw to put the results on the big screen; markers are
                                // cleared each frame so none show during the results shots.
                                if (scoreScreenSet)
                                {
                                    foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                                    {
                                        if (IsTakingPart(gamer.Gamertag))
                                        {
                                            AvatarDude player = gamer.Tag as AvatarDude;

                                            player.ButtonModel = null;
                                            player.StatusModel = null;
                                        }
                                    }
                                    foreach (AvatarDude plr in aiPlayers)
                                    {
                                        plr.ButtonModel = null;
                                        plr.StatusModel = null;
                                    }

                                    scoresShownElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (scoresShownElapsed >= SHOWSCORESFOR)
                                    {
                                        // Runs once: ticker tape and applause start, every
                                        // contestant whose score equals the top score celebrates
                                        // (so tied winners all do) and the others play a sad
                                        // animation, and the camera moves to the contestants.
                                        if (!playersShown)
                                        {
                                            tickerTape.IsRunning = true;
                                            ScreenManager.StartMediumApplause();
                                            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                                            {
                                                if (IsTakingPart(gamer.Gamertag))
                                                {
                                                    AvatarDude plr = gamer.Tag as AvatarDude;
                                                    if (plr.Score == playerScores[0].Score)
                                                        plr.SetBlendedAnimation(new AvatarAnimation(AvatarAnimationPreset.Celebrate));
                                                    else
                                                        plr.SetBlendedAnimation(plr.SetSadAnimation());
                                                }
                                            }
                                            foreach (AvatarDude plr in aiPlayers)
                                            {
                                                if (plr.Score == playerScores[0].Score)
                                                    plr.SetNoBlendingAnimation(new AvatarAnimation(AvatarAnimationPreset.Celebrate));
                                                else
                                                    plr.SetNoBlendingAnimation(plr.SetSadAnimation());
                                            }
                                            showHost.SetNoBlendingAnimation(new AvatarAnimation(AvatarAnimationPreset.Clap));
                                            targetCamera = new Camera3D();
                                            targetCamera.Name = "Contestants Close Camera";
                                            targetCamera.Target = new Vector3(
                                                0.0f,
                                                -1.0f,
                                                0.0f);
                                            targetCamera.Position = new Vector3(
                                                -0.08145148f,
                                                9.274216f,
                                                43.60009f);
                                        }
                                        playersShown = true;
                                        playersShownElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                        if (playersShownElapsed >= SHOWPLAYERSFOR)
                                        {
                                            // Switching to Audience hands the last step to
                                            // Update's crowd branch, which ends the sequence after
                                            // SHOWAUDIENCEFOR.
                                            currentCameraOn = CameraOn.Audience;
                                            ScreenManager.StartApplause();
                                            audienceShown = true;
                                            audience.Active = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    showHost.Update(gameTime, currentCamera, aspectRatio, false);
                    // Counts contestants with a locked answer; each shows a padlock until
                    // PreMarkAnswers gives them a button marker.
                    int plAnswers = 0;
                    foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                    {
                        if (IsTakingPart(gamer.Gamertag))
                        {
                            AvatarDude player = gamer.Tag as AvatarDude;
                            if (player != null)
                            {
                                if (player.CurrentAnswer != "" && !gameOver)
                                {
                                    if (player.ButtonModel == null)
                                        player.StatusModel = padlock;
                                    plAnswers++;

                                }
                                player.Update(gameTime, currentCamera, aspectRatio, useAnimationBlending);
                                // Stores the same avatar back in Tag; the object was updated in
                                // place.
                                gamer.Tag = player;
                            }
                        }
                    }
                    foreach(AvatarDude plr in aiPlayers)
                    {
                        if (plr.CurrentAnswer != "" && !gameOver)
                        {
                            if (plr.ButtonModel == null)
                                plr.StatusModel = padlock;
                            plAnswers++;

                        }
                        plr.Update(gameTime, currentCamera, aspectRatio, false);
                    }
                    // When every contestant has answered, timeLeft is forced negative so the
                    // timeout path marks at once. Any tag in gamerTags that is not signed in keeps
                    // the count short, so the question then runs to the clock.
                    if(plAnswers == gamerTags.Count + aiPlayers.Count)
                    {
                        timeLeft = -0.1f;
                        allAnswered = true;
                    }
                }
                else //The intro sequence
                {
                    // Crowd branch, used for the opening shot, mid-game crowd shots and the final
                    // crowd shot. This counter grows on every crowd frame but only matters for the
                    // welcome.
                    welcomePauseElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // The welcome cue plays on the first crowd frame; 3.5 seconds later applause
                    // starts, the crowd reacts, and the shot is lengthened by AUDIENCEVISIBLEFOR.
                    if (!welcomePlayed)
                    {
                        ScreenManager.SoundBank.PlayCue("welcome");
                        welcomePlayed = true;
                    }
                    else
                    {
                        if (welcomePauseElapsed >= WELCOMEPAUSE && !welcomeApplauseStarted)
                        {
                            ScreenManager.StartApplause();
                            audience.SetEmotions(4, 4);
                            welcomeApplauseStarted = true;
                            currentAudienceTimer -= AUDIENCEVISIBLEFOR;
                        }
                    }

                    // Final crowd shot: the camera is fixed on the contestants' view and after 4
                    // seconds the shot becomes BetweenQuestions with endSequenceDone, where
                    // HandlePlayerInput waits for A to show the splash.
                    if (scoreScreenSet && playersShown && audienceShown && currentCameraOn == CameraOn.Audience && gameOver)
                    {
                        currentCamera.Target = new Vector3(0f, -1f, 0f);
                        currentCamera.Position = new Vector3(4.009792f, 5.923428f, 26.20025f);
                        audienceShownElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (audienceShownElapsed >= SHOWAUDIENCEFOR)
                        {
                            currentCameraOn = CameraOn.BetweenQuestions;
                            endSequenceDone = true;
                        }
                    }

                    // The crowd and camera crew are updated only in this branch.
                    audience.Update(gameTime);
                    cameraDude1.Update(gameTime, currentCamera, aspectRatio, false);
                    cameraDude2.Update(gameTime, currentCamera, aspectRatio, false);
                    cameraDude3.Update(gameTime, currentCamera, aspectRatio, false);
                    // A mid-game crowd shot ends after AUDIENCEVISIBLEFOR, moving to
                    // BetweenQuestions with pressAElapsed at 0 so A is accepted 2 seconds later.
                    // The return skips this frame's timer increment.
                    if (currentAudienceTimer > AUDIENCEVISIBLEFOR && currentCameraOn == CameraOn.Audience && !gameOver)
                    {
                        currentCameraOn = CameraOn.BetweenQuestions;
                        pressAElapsed = 0;
                        audience.Active = false;
                        currentAudienceTimer = 0;
                        return;
                    }
                    currentAudienceTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
            }
        }
        /// <summary>
        /// Runs the sponsor break in two phases. Before the cue it waits MOVETOADD, then pauses the
        /// music, plays the cue, retargets the camera at the far screen and sets playVideo.
        /// Afterwards it waits for the video player to report Stopped, then resumes the music and
        /// returns to the contestants' camera in BetweenQuestions. The Stopped check cannot fire
        /// before the video starts, because Update returns early and skips this method while
        /// playVideo is set.
        /// </summary>
        private void PlayAd(GameTime gameTime)
        {
            if (!sponsorPlayed)
            {
                moveToAddElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (moveToAddElapsed >= MOVETOADD)
                {
                    MediaPlayer.Pause();
                    ScreenManager.SoundBank.PlayCue("sponsor");
                    sponsorPlayed = true;
                    // Edits the existing targetCamera object rather than creating one, keeping its
                    // other settings except Up, which is copied from screenCamera.
                    targetCamera.Name = "Far Screen Camera";
                    targetCamera.Position = new Vector3(5.4204507f, 7.618279f, 6.183511f);
                    targetCamera.Target = new Vector3(0f, 1.325312f, -20.16638f);
                    targetCamera.Up = screenCamera.Up;
                    playVideo = true;
                }
            }
            else
            {
                if (videoPlayer.State == MediaState.Stopped)
                {
                    MediaPlayer.Resume();
                    whistlePlayed = false;
                    // A fresh target camera is created here, so the contestants' shot does not
                    // depend on whatever object targetCamera held during the break.
                    currentCameraOn = CameraOn.BetweenQuestions;
                    targetCamera = new Camera3D();
                    targetCamera.Name = "Contestants Close Camera";
                    targetCamera.Target = new Vector3(0f, -1f, 0f);
                    targetCamera.Position = new Vector3(4.009792f, 5.923428f, 26.20025f);
                    ScreenManager.SoundBank.PlayCue("backtobob");
                }
            }
        }

        /// <summary>
        /// Starts the next question: contestants return to idle, the opening music stops if it is
        /// the active song, per-question flags and timers reset, the counter increments and the
        /// lectern panel is redrawn. A question is drawn only while the counter is within
        /// numQuestions.
        /// </summary>
        private void GetNewQuestion()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gamer.Gamertag))
                {
                    AvatarDude player = gamer.Tag as AvatarDude;
                    if (player != null)
                    {
                        player.SetBlendedAnimation(player.SetJusChillinAnimation());
                    }
                    gamer.Tag = player;
                }
            }
            foreach (AvatarDude plr in aiPlayers)
            {
                plr.SetNoBlendingAnimation(plr.SetJusChillinAnimation());
            }
            if (MediaPlayer.Queue.ActiveSong != null)
            {
                if (MediaPlayer.Queue.ActiveSong.Name == @"Assets\Audio\Wavs\opening")
                    MediaPlayer.Stop();
            }

            // These resets make MarkAnswers, the all-answered check, the A-press gate, the display
            // timer and AI timing start fresh.
            answersMarked = false;
            allAnswered = false;
            currentQuestionNumber++;
            nextQuestion = false;
            questionDisplayElapsed = 0;
            elapsedSinceLastAnswer = 0;
            // Redrawn after the increment, so the lectern reads 3/10 while the third of ten
            // questions is up.
            RenderLecternPanel(ScreenManager.SpriteBatch);

            // Past the last question no new question is drawn and the previous text stays.
            if (currentQuestionNumber <= numQuestions)
            {
                // Initializes the instance of the Random class, using the default seed
                Random questionRandom = new Random();
                int questionNum;
                Question newQuestion;
                switch (ScreenManager.SelectedRegion)
                {
                    case Region.US:
                        // Initializes a range of numbers within the range
                        questionNum = questionRandom.Next(ScreenManager.USQuestions.TheQuestions.Count);
                        newQuestion = ScreenManager.USQuestions.TheQuestions[questionNum];
                        break;
                    case Region.EU:
                        questionNum = questionRandom.Next(ScreenManager.EUQuestions.TheQuestions.Count);
                        newQuestion = ScreenManager.EUQuestions.TheQuestions[questionNum];
                        break;
                    default:
                        questionNum = questionRandom.Next(ScreenManager.Questions.TheQuestions.Count);
                        newQuestion = ScreenManager.Questions.TheQuestions[questionNum];
                        break;
                }

                currentQuestion = newQuestion.TheQuestion;

                // The answer list must hold at least four entries, mapped in order to A, B, X and
                // Y.
                List<Answer> answers = ScreenManager.Answers.GetAnswers(newQuestion.QuestionID);

                currentAnswer1 = answers[0].TheAnswer;
                currentAnswer2 = answers[1].TheAnswer;
                currentAnswer3 = answers[2].TheAnswer;
                currentAnswer4 = answers[3].TheAnswer;

                // Scans every answer, so if several are flagged the last one wins.
                for (int x = 0; x < answers.Count; x++)
                {
                    if (answers[x].CorrectAnswer)
                        correctAnswer = answers[x].TheAnswer;
                }

                // Moves the question from the pool to UsedQuestions so it cannot repeat until the
                // pool is topped up.
                ScreenManager.UsedQuestions.TheQuestions.Add(newQuestion);

                switch (ScreenManager.SelectedRegion)
                {
                    case Region.US:
                        ScreenManager.USQuestions.TheQuestions.RemoveAt(questionNum);
                        break;
                    case Region.EU:
                        ScreenManager.EUQuestions.TheQuestions.RemoveAt(questionNum);
                        break;
                    default:
                        ScreenManager.Questions.TheQuestions.RemoveAt(questionNum);
                        break;
                }

                // Resetting timeLeft lifts it out of the negative range that drives the timeout
                // path.
                timeLeft = TIMERTIME;
                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    if (IsTakingPart(gamer.Gamertag))
                    {
                        AvatarDude player = gamer.Tag as AvatarDude;

                        if (player != null)
                        {
                            player.StatusModel = questionMark;
                        }
                    }
                }

                foreach (AvatarDude plr in aiPlayers)
                {
                    plr.StatusModel = questionMark;
                    // Next(5, 71) returns 5 to 70, so each AI answers 0.5 to 7.0 seconds into the
                    // clock, earning a speed bonus between about 96 and 50 points.
                    plr.AnswerIn = questionRandom.Next(5, 71) / 10f;
                }
                showHost.SetNoBlendingAnimation(showHost.SetJusChillinAnimation());
            }
        }

        #region HandleInput
        /// <summary>
        /// Responds to user input for each player taking part.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            // A null input state throws ArgumentNullException.
            if (input == null)
                throw new ArgumentNullException("input");

            // Each contestant is read from their own controller, so the pause test and every
            // button check are per gamer.
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gamer.Gamertag))
                {
                    HandlePlayerInput(input, gamer.PlayerIndex, gamer);
                }
            }
        }
        /// <summary>
        /// Handles one contestant's controller. It returns false when it opened the pause menu or
        /// the gamer has no avatar yet, and true otherwise; HandleInput ignores the result.
        /// </summary>
        private bool HandlePlayerInput(InputState input,
                                         PlayerIndex playerIndex,
                                         SignedInGamer gamer)
        {
            // Look up inputs for the active player profile.
            KeyboardState keyboardState = input.CurrentKeyboardStates[(int)playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];

            // Counts as a disconnect only when the pad was connected before and is not now, so a
            // pad that was never plugged in does not pause the game.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[(int)playerIndex];

            // Pauses the running cues and records that it did, so Update resumes only those when
            // the screen becomes active again.
            if (input.IsPauseGame(playerIndex) || gamePadDisconnected)
            {
                if (ticking.IsPlaying)
                {
                    isTicking = true;
                    ticking.Pause();
                }

                if (heartBeat.IsPlaying)
                {
                    isHeartBeat = true;
                    heartBeat.Pause();
                }
                ScreenManager.AddScreen(new PauseMenuScreen(null),
                                        playerIndex);
                return false;
            }

            // Before the first Update creates avatars the Tag holds no AvatarDude and input is
            // ignored.
            AvatarDude player = gamer.Tag as AvatarDude;

            if (player == null)
                return false;

            PlayerIndex index;

            // The triggers play crowd sounds at any time, even after the game ends.
            if (input.IsNewButtonPress(Buttons.LeftTrigger, playerIndex, out index))
                ScreenManager.PlayBoo();
            if (input.IsNewButtonPress(Buttons.RightTrigger, playerIndex, out index))
                ScreenManager.PlayJingle();

            if (!gameOver)
            {
                // An answer can be locked only during a question, once the display period is over,
                // and only once: a non-empty CurrentAnswer blocks further presses until
                // MarkAnswers clears it.
                if (!betweenQuestionPause)
                {
                    if (player.CurrentAnswer == "" && questionDisplayElapsed>=DISPLAYQUESTIONFOR)
                    {
                        // Button checks run X, Y, A, B, so if several are pressed in the same
                        // frame the first in that order wins.
                        if (input.IsNewButtonPress(Buttons.X, playerIndex, out index))
                        {
                            player.CurrentAnswer = currentAnswer3;
                            ScreenManager.SoundBank.PlayCue("lock");
                            // Adds the speed bonus to PotentialScore, which MarkAnswers banks only
                            // for a correct answer: locking with 10.5 seconds left gives 75.
                            player.PotentialScore += (int)((100.0 / TIMERTIME) * timeLeft);
                        }
                        else if (input.IsNewButtonPress(Buttons.Y, playerIndex, out index))
                        {
                            player.CurrentAnswer = currentAnswer4;
                            ScreenManager.SoundBank.PlayCue("lock");
                            player.PotentialScore += (int)((100.0 / TIMERTIME) * timeLeft);
                        }
                        else if (input.IsNewButtonPress(Buttons.A, playerIndex, out index))
                        {
                            player.CurrentAnswer = currentAnswer1;
                            ScreenManager.SoundBank.PlayCue("lock");
                            player.PotentialScore += (int)((100.0 / TIMERTIME) * timeLeft);
                        }
                        else if (input.IsNewButtonPress(Buttons.B, playerIndex, out index))
                        {
                            player.CurrentAnswer = currentAnswer2;
                            ScreenManager.SoundBank.PlayCue("lock");
                            player.PotentialScore += (int)((100.0 / TIMERTIME) * timeLeft);
                        }
                    }
                }
                else
                {
                    // Between questions, any contestant's A press, once the wait has passed,
                    // switches to Players, resets every marker to a question mark and sets
                    // nextQuestion; the first press of the game also plays the first-question cue.
                    if (currentCameraOn == CameraOn.BetweenQuestions)
                    {
                        if (pressAElapsed >= PRESSAPAUSE)
                        {
                            if (input.IsNewButtonPress(Buttons.A, playerIndex, out index))
                            {
                                currentCameraOn = CameraOn.Players;
                                foreach (SignedInGamer plr in Gamer.SignedInGamers)
                                {
                                    if (IsTakingPart(plr.Gamertag))
                                    {
                                        AvatarDude playFinal = plr.Tag as AvatarDude;
                                        playFinal.StatusModel = questionMark;
                                    }
                                }
                                foreach (AvatarDude plr in aiPlayers)
                                {
                                    plr.StatusModel = questionMark;
                                }
                                if (!firstQuestionPlayed)
                                {
                                    ScreenManager.SoundBank.PlayCue("firstquestion");
                                    firstQuestionPlayed = true;
                                }
                                nextQuestion = true;
                            }
                        }
                    }
                }
                // D-pad emotes play at any point until the game ends.
                if (input.IsNewButtonPress(Buttons.DPadUp, playerIndex, out index))
                {
                    player.SetBlendedAnimation(new AvatarAnimation(AvatarAnimationPreset.Clap));
                }

                if (input.IsNewButtonPress(Buttons.DPadDown, playerIndex, out index))
                {
                    player.SetBlendedAnimation(new AvatarAnimation(AvatarAnimationPreset.Celebrate));
                }

                if (input.IsNewButtonPress(Buttons.DPadLeft, playerIndex, out index))
                {
                    player.SetBlendedAnimation(new AvatarAnimation(AvatarAnimationPreset.MaleAngry));
                }

                if (input.IsNewButtonPress(Buttons.DPadRight, playerIndex, out index))
                {
                    player.SetBlendedAnimation(new AvatarAnimation(AvatarAnimationPreset.MaleLaugh));
                }
            }
            else
            {
                // After the final audience shot, A moves to the splash and plays the closing cue.
                // A second A returns to the main menu before the cue ends.
                if (scoreScreenSet && playersShown && audienceShown)
                {
                    if (currentCameraOn == CameraOn.BetweenQuestions)
                    {
                        if (input.IsNewButtonPress(Buttons.A, playerIndex, out index))
                        {
                            currentCameraOn = CameraOn.Splash;
                            thankYouForPlaying.Play();
                        }
                    }
                    else if (currentCameraOn == CameraOn.Splash)
                    {
                        if (input.IsNewButtonPress(Buttons.A, playerIndex, out index))
                        {
                            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                        }
                    }
                }
            }
            return true;
        }

        private void ReadPlayerInputs(AvatarDude player, PlayerIndex playerIndex)
        {
            GamePadState gamePadState = GamePad.GetState(playerIndex);
            KeyboardState keyboardState = Keyboard.GetState(playerIndex);
        }
        #endregion

        #region Draw/RenderTargets
        /// <summary>
        /// Draws the game screen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Draws either the studio, for every camera value except Audience, or the crowd view,
            // then applies the screen transition fade.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Clear the background
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            //render 3D stuff over 2D

            if (currentCameraOn == CameraOn.Players || currentCameraOn == CameraOn.Advert ||
                currentCameraOn == CameraOn.BetweenQuestions || currentCameraOn == CameraOn.Splash)
            {
                // Uses the same view and projection as DrawModel so the ticker tape lines up with
                // the models.
                tickerTape.Draw(gameTime, Matrix.CreateLookAt(currentCamera.Position, currentCamera.Target, currentCamera.Up),
                    Matrix.CreatePerspectiveFieldOfView(
                    MathHelper.ToRadians(45.0f), aspectRatio, 1.0f, 10000.0f));

                // Each model draw copies its bone transforms into a new array every frame.
                for (int i = 0; i < stockings.Count; i++)
                {
                    Matrix[] transforms = new Matrix[stockings[i].Bones.Count];
                    stockings[i].CopyAbsoluteBoneTransformsTo(transforms);
                    DrawModel(transforms, stockings[i], Vector3.Zero, stockingPositions[i], 0.1f);
                }
                Matrix[] transforms1 = new Matrix[ScreenManager.PrezziePile2.Bones.Count];
                ScreenManager.PrezziePile2.CopyAbsoluteBoneTransformsTo(transforms1);
                DrawModel(transforms1, ScreenManager.PrezziePile2, Vector3.Zero, prezzie2Position, 0.175f);

                Matrix[] transforms2 = new Matrix[ScreenManager.PrezziePile1.Bones.Count];
                ScreenManager.PrezziePile1.CopyAbsoluteBoneTransformsTo(transforms2);
                DrawModel(transforms2, ScreenManager.PrezziePile1, Vector3.Zero, prezzie3Position, 0.175f);

                for (int i = 0; i < prezziePositionsC.Count; i++)
                {
                    Matrix[] transforms = new Matrix[ScreenManager.PrezziePile1.Bones.Count];
                    ScreenManager.PrezziePile1.CopyAbsoluteBoneTransformsTo(transforms);
                    // Each extra pile is turned a different amount, i + 1 radians about Y.
                    DrawModel(transforms, ScreenManager.PrezziePile1, new Vector3(0, i + 1, 0), prezziePositionsC[i], 0.175f);
                }


                Matrix[] transforms3 = new Matrix[studioModel.Bones.Count];
                studioModel.CopyAbsoluteBoneTransformsTo(transforms3);
                DrawModel(transforms3, studioModel, studioRotation, studioPosition, 1.0f);

                // Swaps the lectern panel's texture for the rendered counter on every frame. The
                // render target is also 100×60, so the same effect still matches after the first
                // swap.
                foreach (ModelMesh mesh in lecternsModel.Meshes)
                {
                    foreach (BasicEffect currentEffect in mesh.Effects)
                    {
                        if (currentEffect.Texture.Width == HOSTSCREENWIDTH && currentEffect.Texture.Height == HOSTSCREENHEIGHT)
                        {
                            currentEffect.Texture = hTexture;
                        }
                    }
                }
                Matrix[] transforms4 = new Matrix[lecternsModel.Bones.Count];
                lecternsModel.CopyAbsoluteBoneTransformsTo(transforms4);
                DrawModel(transforms4, lecternsModel, studioRotation, studioPosition, 1.0f);

                showHost.Draw(gameTime, false);

                int numPlayers = 0;

                Vector3 status = Vector3.Zero;

                // Every contestant whose score equals the top score and is above zero gets a
                // leader star, so ties show several stars and nobody gets one at 0.
                int leadingScore = LeadingScore();
                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    if (IsTakingPart(gamer.Gamertag))
                    {
                        AvatarDude player = gamer.Tag as AvatarDude;
                        if (player != null)
                        {
                            player.Draw(gameTime, useAnimationBlending);

                            if (player.Score == leadingScore && player.Score > 0)
                            {
                                DrawLeadingIndicator(numPlayers);
                            }
                            // numPlayers doubles as the slot index; scorePositions and
                            // multiplierPositions hold four entries, so humans plus computer
                            // players must not exceed four.
                            DrawScore(player.Score, scorePositions[numPlayers]);
                            DrawMultiplier(multiplierPositions[numPlayers], player.CurrentStreakCount);

                            // The marker floats above the avatar at position.Y + Height × Scale² ×
                            // 2 + Scale²: with Scale 1 and Height 1.8 that is 4.6 above the
                            // avatar's origin.
                            switch (numPlayers)
                            {
                                case 0:
                                    status = new Vector3(p1Status.X, player.Position.Y + (player.Description.Height * player.Scale * player.Scale * 2.0f +
                                        (player.Scale * player.Scale)), p1Status.Z);
                                    break;
                                case 1:
                                    status = new Vector3(p2Status.X, player.Position.Y + (player.Description.Height * player.Scale * player.Scale * 2.0f +
                                        (player.Scale * player.Scale)), p2Status.Z);
                                    break;
                                case 2:
                                    status = new Vector3(p3Status.X, player.Position.Y + (player.Description.Height * player.Scale * player.Scale * 2.0f +
                                        (player.Scale * player.Scale)), p3Status.Z);
                                    break;
                                case 3:
                                    status = new Vector3(p4Status.X, player.Position.Y + (player.Description.Height * player.Scale * player.Scale * 2.0f +
                                        (player.Scale * player.Scale)), p4Status.Z);
                                    break;
                                default:
                                    status = p1Status;
                                    break;
                            }
                            // A status model (question mark, padlock, tick or cross) is drawn
                            // unless answers are being shown; otherwise the chosen button marker
                            // is drawn if there is one.
                            if (player.StatusModel != null && !showAnswers)
                            {
                                //draw status
                                Matrix[] transforms = new Matrix[player.StatusModel.Bones.Count];
                                player.StatusModel.CopyAbsoluteBoneTransformsTo(transforms);
                                DrawModel(transforms, player.StatusModel, modelRotation, status, 0.1f);
                            }
                            else
                            {
                                if (player.ButtonModel != null)
                                {
                                    Matrix[] transforms = new Matrix[player.ButtonModel.Bones.Count];
                                    player.ButtonModel.CopyAbsoluteBoneTransformsTo(transforms);
                                    DrawModel(transforms, player.ButtonModel, modelRotation, status, 0.1f);
                                }
                            }
                            numPlayers++;
                        }
                    }
                }
                // Computer players continue from the slot after the last human.
                DrawAI(numPlayers,gameTime,leadingScore);

                Matrix[] TreeTransforms = new Matrix[greenTree.Bones.Count];
                greenTree.CopyAbsoluteBoneTransformsTo(TreeTransforms);
                foreach (Vector3 sTree in greenTreePositionsC)
                {
                    DrawModel(TreeTransforms, greenTree, Vector3.Zero, sTree, 0.375f);
                }

                Matrix[] TreeTransforms1 = new Matrix[whiteTree.Bones.Count];
                whiteTree.CopyAbsoluteBoneTransformsTo(TreeTransforms1);
                // The first white tree is drawn larger than the other two.
                for (int i = 0; i < whiteTreePositionsC.Count; i++)
                {
                    float scale = 0.5f;
                    if (i > 0)
                        scale = 0.375f;
                    DrawModel(TreeTransforms1, whiteTree, Vector3.Zero, whiteTreePositionsC[i], scale);
                }
                foreach (Object3D particle in particles.Models)
                {
                    DrawModel(particle);
                }

                foreach (Object3D rig in studioLights)
                {
                    DrawModel(rig);
                }

                // Once the game is over and the camera has reached the screen exactly, this runs
                // once: the fanfare plays, the results table is rendered, and the big screen, plus
                // any 1280×720 texture, takes the results texture.
                if (gameOver && targetCamera.Position == currentCamera.Position && !scoreScreenSet)
                {
                    ScreenManager.SoundBank.PlayCue("fanfare");
                    RenderMainScreen(spriteBatch);
                    foreach (ModelMesh mesh in studioModel.Meshes)
                    {
                        foreach (BasicEffect currentEffect in mesh.Effects)
                        {
                            if (currentEffect.Texture.Width == MAINSCREENWIDTH && currentEffect.Texture.Height == MAINSCREENHEIGHT)
                            {
                                currentEffect.Texture = qTexture;
                            }
                            if (currentEffect.Texture.Width == 1280 && currentEffect.Texture.Height == 720)
                            {
                                currentEffect.Texture = qTexture;
                            }
                        }
                    }
                    scoreScreenSet = true;
                }
                // While a video plays, the big screen shows the player's current frame, fetched
                // every draw.
                if (videoPlayer.State == MediaState.Playing)
                {
                    foreach (ModelMesh mesh in studioModel.Meshes)
                    {
                        foreach (BasicEffect currentEffect in mesh.Effects)
                        {
                            if (currentEffect.Texture.Width == MAINSCREENWIDTH && currentEffect.Texture.Height == MAINSCREENHEIGHT)
                            {
                                currentEffect.Texture = videoPlayer.GetTexture();
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise, during play the big screen is reset each frame to its normal
                    // texture, or the after-sponsor texture once the break has played; both load
                    // the same asset.
                    if (!gameOver)
                    {
                        Texture2D screenTexture;
                        if (!sponsorPlayed)
                            screenTexture = mainScreenTexture;
                        else
                            screenTexture = mainScreenAdTexture;
                        foreach (ModelMesh mesh in studioModel.Meshes)
                        {
                            foreach (BasicEffect currentEffect in mesh.Effects)
                            {
                                if (currentEffect.Texture.Width == MAINSCREENWIDTH && currentEffect.Texture.Height == MAINSCREENHEIGHT)
                                {
                                    currentEffect.Texture = screenTexture;
                                }
                            }
                        }
                    }
                }
                // SaveState keeps the 3D render states intact for the next frame's model drawing.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                // The correct-answer banner appears with the reveal. The box is 1.5 times the
                // answer text's size plus one A icon wide and 20 percent taller, centred 2.5 lines
                // below screen centre: a 200×30 answer gives a box 300 plus the icon width by 54.
                if (endOfQuestionPause && waitForAnswerElapsed >= TIMEBEFOREANSWER)
                {
                    Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2 + (calibri24.MeasureString("X").Y * 2.5f));
                    int width = (int)(calibri24.MeasureString(correctAnswer).X * 1.5);
                    int height = (int)(calibri24.MeasureString(correctAnswer).Y * 1.5);
                    position.X -= width / 2;
                    position.Y -= height / 2;
                    Rectangle destRect = new Rectangle(
                                    (int)position.X,
                                    (int)position.Y,
                                    width + ScreenManager.SmallA.Width,
                                    (int)(height * 1.2f)
                                    );
                    spriteBatch.Draw(ScreenManager.MessageBox, destRect, Color.White);
                    position.X += (int)(calibri24.MeasureString(correctAnswer).X * 0.25f);
                    position.Y += (int)(calibri24.MeasureString(correctAnswer).Y * 0.35f);
                    // The icon matches the correct answer's text to its button; X is the default.
                    Texture2D which = ScreenManager.SmallX;
                    if (correctAnswer == currentAnswer3)
                        which = ScreenManager.SmallX;
                    else if (correctAnswer == currentAnswer4)
                        which = ScreenManager.SmallY;
                    else if (correctAnswer == currentAnswer1)
                        which = ScreenManager.SmallA;
                    else if (correctAnswer == currentAnswer2)
                        which = ScreenManager.SmallB;
                    ButtonHelper.Draw(which, correctAnswer, spriteBatch, ButtonHelper.TextAlignment.Middle,
                        ButtonHelper.TextPosition.Right, position, calibri24, Color.Yellow);
                }
                // Closing screens, once the whole results sequence has run.
                if (gameOver && scoreScreenSet && playersShown && audienceShown)
                {
                    if (currentCameraOn == CameraOn.Splash)
                    {
                        ScreenManager.StopMediumApplause();
                        if (!messagePlayed)
                        {
                            messagePlayed = true;
                            // Next(2) gives 0 or 1, choosing one of two greeting cues.
                            int merry = random.Next(2);
                            switch (merry)
                            {
                                case 0:
                                    ScreenManager.SoundBank.PlayCue("Merry Christmas");
                                    break;
                                case 1:
                                    ScreenManager.SoundBank.PlayCue("happy holidays");
                                    break;
                                default:
                                    ScreenManager.SoundBank.PlayCue("happy holidays");
                                    break;
                            }
                        }
                        // The splash image is chosen once; Next(2) gives 0 or 1, so the case for 2
                        // is never taken.
                        if (usedSplash == null)
                        {
                            int img = random.Next(2);
                            switch (img)
                            {
                                case 1:
                                    usedSplash = splash;
                                    break;
                                case 2:
                                    usedSplash = splash;
                                    break;
                                default:
                                    usedSplash = splash1;
                                    break;
                            }
                        }
                        spriteBatch.Draw(usedSplash, ScreenManager.Graphics.GraphicsDevice.Viewport.TitleSafeArea, Color.White);                       
                    }
                    if (currentCameraOn == CameraOn.BetweenQuestions)
                    {
                        // Passes '#' as the format argument; DrawText draws every '#' in the
                        // result as the A button image.
                        string text = string.Format(Resources.PressToContinue, '#');

                        Vector2 position = new Vector2(
                            ScreenManager.ViewPort.Width / 2 - calibri50.MeasureString(text).X / 2,
                            ScreenManager.ViewPort.TitleSafeArea.Y +
                            ScreenManager.ViewPort.TitleSafeArea.Height - ScreenManager.MessageBox.Height / 2);

                        DrawText(text, position, ref spriteBatch, ref calibri50);
                    }
                }
                // The next-question prompt shows between questions once both the A wait and the
                // reveal time have passed. It reads "first" before any question and "last" when
                // the coming question is the final one: after question 9 of 10.
                if (currentCameraOn == CameraOn.BetweenQuestions && pressAElapsed >= PRESSAPAUSE &&
                    elapsedAnswersPause >= SHOWANSWERSPAUSE && !gameOver)
                {
                    string pos = "next";
                    if (currentQuestionNumber == 0)
                        pos = "first";
                    else if (currentQuestionNumber == numQuestions - 1)
                        pos = "last";

                    string text = string.Format(Resources.NextQuestion, '#', pos);

                    Vector2 position = new Vector2(
                        ScreenManager.ViewPort.Width / 2 - calibri50.MeasureString(text).X / 2,
                        ScreenManager.ViewPort.TitleSafeArea.Y +
                        ScreenManager.ViewPort.TitleSafeArea.Height - ScreenManager.MessageBox.Height / 2);

                    DrawText(text, position, ref spriteBatch, ref calibri50);
                }
                // The console shows the question wrapped to 965 pixels and the points still on
                // offer, (int)(100 / 14 × timeLeft): 100 before the clock starts and 25 with 3.5
                // seconds left.
                if (showConsole)
                {
                    spriteBatch.Draw(console, consolePosition, Color.White);

                    string newText = Text.SplitText(currentQuestion, 965, calibri24);

                    Vector2 textPosition = new Vector2(
                        consolePosition.X + 160,
                        consolePosition.Y + 35);

                    spriteBatch.DrawString(calibri24, newText, textPosition, Color.White);

                    clock.Draw(gameTime, spriteBatch);
                    int t = (int)((100.0 / TIMERTIME) * timeLeft);
                    string num = t.ToString();

                    spriteBatch.DrawString(calibri28, num,
                       consolePosition + new Vector2(
                           (console.Width / 2 - calibri24.MeasureString(num).X / 2) -5,
                           (console.Height / 2 - 105)), Color.Yellow);


                    // The answers appear only after the display period, next to the button
                    // positions from ButtonConfig; the X answer wraps at 450 pixels, the others at
                    // 510.
                    if (questionDisplayElapsed >= DISPLAYQUESTIONFOR)
                    {
                        newText = Text.SplitText(currentAnswer3, 450, calibri22);

                        ButtonHelper.Draw(xTex, newText, spriteBatch,
                            ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                            ScreenManager.ButtonConfig.GetButtonPosition(Buttons.X), calibri22, Color.White);

                        newText = Text.SplitText(currentAnswer4, 510, calibri22);

                        ButtonHelper.Draw(yTex, newText, spriteBatch,
                            ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right,
                            ScreenManager.ButtonConfig.GetButtonPosition(Buttons.Y), calibri22, Color.White);

                        newText = Text.SplitText(currentAnswer1, 510, calibri22);

                        ButtonHelper.Draw(aTex, newText, spriteBatch,
                            ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                            ScreenManager.ButtonConfig.GetButtonPosition(Buttons.A), calibri22, Color.White);

                        newText = Text.SplitText(currentAnswer2, 510, calibri22);

                        ButtonHelper.Draw(bTex, newText, spriteBatch,
                            ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right,
                            ScreenManager.ButtonConfig.GetButtonPosition(Buttons.B), calibri22, Color.White);
                    }
                }
                spriteBatch.End();
            }
            else //Always Audience
            {
                // The crowd view draws the audience, crew floor, the A decoration lists, camera
                // crew when the Guide is hidden, and the lighting.
                audience.Draw(gameTime);
                DrawModel(crewFloor);

                Matrix[] transforms1 = new Matrix[ScreenManager.PrezziePile1.Bones.Count];
                ScreenManager.PrezziePile1.CopyAbsoluteBoneTransformsTo(transforms1);
                DrawModel(transforms1, ScreenManager.PrezziePile1, Vector3.Zero, prezzie1Position, 0.175f);

                for (int i = 0; i < prezziePositionsA.Count; i++)
                {
                    Matrix[] transforms = new Matrix[ScreenManager.PrezziePile2.Bones.Count];
                    ScreenManager.PrezziePile2.CopyAbsoluteBoneTransformsTo(transforms);
                    DrawModel(transforms, ScreenManager.PrezziePile2, new Vector3(0,2,0), prezziePositionsA[i], 0.175f);
                }
                Matrix[] TreeTransforms = new Matrix[greenTree.Bones.Count];
                greenTree.CopyAbsoluteBoneTransformsTo(TreeTransforms);
                foreach (Vector3 sTree in greenTreePositionsA)
                {
                    DrawModel(TreeTransforms, greenTree, Vector3.Zero, sTree, 0.375f);
                }

                Matrix[] TreeTransforms1 = new Matrix[whiteTree.Bones.Count];
                whiteTree.CopyAbsoluteBoneTransformsTo(TreeTransforms1);
                foreach (Vector3 sTree in whiteTreePositionsA)
                {
                    DrawModel(TreeTransforms1, whiteTree, Vector3.Zero, sTree, 0.375f);
                }

                if(!Guide.IsVisible)
                {
                    cameraDude1.Draw(gameTime, currentCamera, aspectRatio, false);
                    cameraDude2.Draw(gameTime, currentCamera, aspectRatio, false);
                    cameraDude3.Draw(gameTime, currentCamera, aspectRatio, false);
                }
                foreach (Object3D lamp in lightingRig)
                {
                    DrawModel(lamp);
                }
                foreach (Object3D lamp in standingLamp)
                {
                    DrawModel(lamp);
                }
                foreach (Object3D lamp in audienceLights)
                {
                    DrawModel(lamp);
                }
                for (int i = 0; i < stockingPositionsA.Count; i++)
                {
                    Matrix[] transforms = new Matrix[stockings[i].Bones.Count];
                    stockings[i].CopyAbsoluteBoneTransformsTo(transforms);
                    DrawModel(transforms, stockings[i], Vector3.Zero, stockingPositionsA[i], 0.1f);
                }
            }
            // Fades the frame toward black while the screen transitions in or out.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        } 

        /// <summary>
        /// Renders the results table into a new 768×576 render target and keeps its texture in
        /// qTexture for the big screen. The device's depth buffer is swapped for one of matching
        /// size while drawing, then the original depth buffer and the back buffer are restored.
        /// </summary>
        private void RenderMainScreen(SpriteBatch spriteBatch)
        {
            scoreRenderTarget = new RenderTarget2D(
                ScreenManager.GraphicsDevice, 
                MAINSCREENWIDTH,
                MAINSCREENHEIGHT,
                1,
                ScreenManager.GraphicsDevice.DisplayMode.Format,
                ScreenManager.GraphicsDevice.DepthStencilBuffer.MultiSampleType,
                ScreenManager.GraphicsDevice.PresentationParameters.MultiSampleQuality);

            DepthStencilBuffer newDepthBuffer = new DepthStencilBuffer(
                ScreenManager.GraphicsDevice,
                scoreRenderTarget.Width,
                scoreRenderTarget.Height,
                DepthFormat.Depth24Stencil8Single,
                ScreenManager.GraphicsDevice.DepthStencilBuffer.MultiSampleType,
                ScreenManager.GraphicsDevice.DepthStencilBuffer.MultiSampleQuality);
            DepthStencilBuffer oldDepthBuffer = ScreenManager.GraphicsDevice.DepthStencilBuffer;
            ScreenManager.GraphicsDevice.DepthStencilBuffer = newDepthBuffer;
            ScreenManager.GraphicsDevice.SetRenderTarget(0, scoreRenderTarget);
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            Vector2 position = new Vector2(50, 100);
            float widthOne = 0;
            float widthTwo = 0;

            // The first pass measures the widest "tag - " and the widest score, so both columns
            // line up for every row.
            foreach (score scr in playerScores)
            {
                if (calibri40.MeasureString(scr.GamerTag + " - ").X > widthOne)
                    widthOne = calibri40.MeasureString(scr.GamerTag + " - ").X;
                if (calibri40.MeasureString(scr.Score.ToString()).X > widthTwo)
                    widthTwo = calibri40.MeasureString(scr.Score.ToString()).X;
            }
            foreach (score scr in playerScores)
            {
                spriteBatch.DrawString(calibri40, scr.GamerTag + " - ", position, Color.White);
                spriteBatch.DrawString(calibri40, scr.Score.ToString(),new Vector2(position.X + widthOne, position.Y),Color.White);
                spriteBatch.DrawString(calibri40, "(" + scr.Correct + "/" + numQuestions + ")",
                    new Vector2(position.X + widthOne + widthTwo + calibri40.MeasureString(" - ").X,
                        position.Y), Color.Yellow);
                // Rows advance by the height of one line of the 40-point font.
                position.Y += calibri40.MeasureString("X").Y;
            }
            
            // A star at one eighth of its size sits just left of the first row's name, vertically
            // centred on that row; since the list is sorted, that row is the top scorer.
            int scale = 8;
            position = new Vector2(50, 100);
            spriteBatch.Draw(ScreenManager.Star,
                new Rectangle((int)(position.X - ScreenManager.Star.Width / scale),
                (int)(position.Y + calibri40.MeasureString("X").Y / 2 - ScreenManager.Star.Height / scale / 2),
                ScreenManager.Star.Width / scale, ScreenManager.Star.Height / scale), Color.White);
            spriteBatch.End();
            ScreenManager.GraphicsDevice.DepthStencilBuffer = oldDepthBuffer;
            ScreenManager.GraphicsDevice.SetRenderTarget(0, null);
            // Read after the back buffer is restored.
            qTexture = scoreRenderTarget.GetTexture();
        }

        /// <summary>
        /// Renders "current/total" into the 100×60 lectern texture, reusing one render target. It
        /// uses the same swap and restore of depth buffer and render target as RenderMainScreen,
        /// then releases its depth buffer.
        /// </summary>
        private void RenderLecternPanel(SpriteBatch spriteBatch)
        {
            // The target is created on first use and reused for every later redraw.
            if (hostLecternRenderTarget == null)
                hostLecternRenderTarget = new RenderTarget2D(
                ScreenManager.GraphicsDevice,
                HOSTSCREENWIDTH,
                HOSTSCREENHEIGHT,
                1,
                ScreenManager.GraphicsDevice.DisplayMode.Format,
                ScreenManager.GraphicsDevice.DepthStencilBuffer.MultiSampleType,
                ScreenManager.GraphicsDevice.PresentationParameters.MultiSampleQuality);

            DepthStencilBuffer newDepthBuffer = new DepthStencilBuffer(
                ScreenManager.GraphicsDevice,
                hostLecternRenderTarget.Width,
                hostLecternRenderTarget.Height,
                DepthFormat.Depth24Stencil8Single,
                ScreenManager.GraphicsDevice.DepthStencilBuffer.MultiSampleType,
                ScreenManager.GraphicsDevice.DepthStencilBuffer.MultiSampleQuality);
            DepthStencilBuffer oldDepthBuffer = ScreenManager.GraphicsDevice.DepthStencilBuffer;
            ScreenManager.GraphicsDevice.DepthStencilBuffer = newDepthBuffer;
            ScreenManager.GraphicsDevice.SetRenderTarget(0, hostLecternRenderTarget);
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            
            // Draws the current question number over the total: "0/10" before the first question,
            // then "1/10" and so on.
            spriteBatch.DrawString(calibri10, currentQuestionNumber + "/" + numQuestions, new Vector2(40, 20), Color.White);

            spriteBatch.End();
            ScreenManager.GraphicsDevice.DepthStencilBuffer = oldDepthBuffer;
            ScreenManager.GraphicsDevice.SetRenderTarget(0, null);
            // The temporary depth buffer is released once the original is back in place.
            newDepthBuffer.Dispose();
            hTexture = hostLecternRenderTarget.GetTexture();
        }
        #endregion

        #region DrawModel
        /// <summary>
        /// Custom Method For drawing 3D Models
        /// </summary>
        /// <param name="transforms">Matrix array</param>
        private void DrawModel(Matrix[] transforms, Model model, Vector3 rotation, Vector3 position, float scale)
        {
            // Draws a model at a position and rotation. The world matrix scales after translating,
            // so the position is scaled too: a model at (100, 0, 0) with scale 0.1 ends at (10, 0,
            // 0), which is why positions drawn at small scales use large coordinates.
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();

                    // Rotation order is Y, then X, then Z, applied after the model's own bone
                    // transform.
                    effect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationY(rotation.Y) *
                    Matrix.CreateRotationX(rotation.X) * Matrix.CreateRotationZ(rotation.Z) *
                    Matrix.CreateTranslation(position) * Matrix.CreateScale(scale);

                    // View and projection come from currentCamera with a 45-degree field of view
                    // and clip planes at 1 and 10000.
                    effect.View = Matrix.CreateLookAt(currentCamera.Position, currentCamera.Target, currentCamera.Up);
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(
                        MathHelper.ToRadians(45.0f), aspectRatio, 1.0f, 10000.0f);
                }
                mesh.Draw();
            }
        }
        /// <summary>
        /// Object3D variant: scales, turns about Y and then translates, so here the position is not
        /// scaled.
        /// </summary>
        private void DrawModel(Object3D theObject)
        {
            Matrix[] transforms = new Matrix[theObject.Model.Bones.Count];
            theObject.Model.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in theObject.Model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transforms[mesh.ParentBone.Index]
                        * Matrix.CreateScale(theObject.Scale)
                        * Matrix.CreateRotationY(theObject.Rotation)
                        * Matrix.CreateTranslation(theObject.Position);
                    effect.View = Matrix.CreateLookAt(currentCamera.Position, currentCamera.Target, currentCamera.Up);
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(
                        MathHelper.ToRadians(45.0f), aspectRatio, 1.0f, 10000.0f);
                }
                mesh.Draw();
            }
        }
        #endregion

        #region Answers
        /// <summary>
        /// Runs once when a question ends. Every contestant plays a waiting animation, loses their
        /// status marker and shows the button whose answer text matches theirs, or no marker if
        /// they did not answer. It then starts the end-of-question pause, stops the clock and
        /// pauses the ticking and heartbeat, restoring the ticking volume.
        /// </summary>
        private void PreMarkAnswers()
        {
            foreach (Gamer gamer in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gamer.Gamertag))
                {
                    AvatarDude player = gamer.Tag as AvatarDude;
                    player.AnimationIndex = 0;
                    player.SetBlendedAnimation(player.SetWaitingAnimation());
                    player.StatusModel = null;
                    // Matching is by answer text against the four options.
                    if (player.CurrentAnswer == currentAnswer1)
                        player.ButtonModel = aButton;
                    else if (player.CurrentAnswer == currentAnswer2)
                        player.ButtonModel = bButton;
                    else if (player.CurrentAnswer == currentAnswer3)
                        player.ButtonModel = xButton;
                    else if (player.CurrentAnswer == currentAnswer4)
                        player.ButtonModel = yButton;
                    else
                        player.ButtonModel = null;
                    gamer.Tag = player;
                }
            }
            foreach(AvatarDude plr in aiPlayers)
            {
                plr.AnimationIndex = 0;
                plr.SetNoBlendingAnimation(plr.SetWaitingAnimation());
                plr.StatusModel = null;
                if (plr.CurrentAnswer == currentAnswer1)
                    plr.ButtonModel = aButton;
                else if (plr.CurrentAnswer == currentAnswer2)
                    plr.ButtonModel = bButton;
                else if (plr.CurrentAnswer == currentAnswer3)
                    plr.ButtonModel = xButton;
                else if (plr.CurrentAnswer == currentAnswer4)
                    plr.ButtonModel = yButton;
                else
                    plr.ButtonModel = null;
            }
            // Starts the TIMEBEFOREANSWER wait in Update, after which MarkAnswers reveals the
            // result.
            endOfQuestionPause = true;
            clock.Stop();
            waitForAnswerElapsed = 0;
            if (ticking.IsPlaying)
            {
                ticking.Pause();
                ScreenManager.ChangeTickingVolume(ScreenManager.GameSettings.SFXVolume);
                tickingVolumeIncrease = false;
            }
            if (heartBeat.IsPlaying)
            {
                heartBeat.Pause();
            }
        }

        /// <summary>
        /// Highest score among every human contestant and computer player; 0 when every score is 0.
        /// </summary>
        private int LeadingScore()
        {
            int score = 0;
            foreach (Gamer gamer in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gamer.Gamertag))
                {
                    AvatarDude player = gamer.Tag as AvatarDude;
                    if (player.Score > score)
                        score = player.Score;
                }
            }
            foreach(AvatarDude plr in aiPlayers)
            {
                if (plr.Score > score)
                    score = plr.Score;
            }

            return score;
        }

        /// <summary>
        /// Set once the ticking volume has been doubled this question, so the change and the
        /// heartbeat start happen once; cleared where the volume is restored.
        /// </summary>
        bool tickingVolumeIncrease = false;
        /// <summary>
        /// Marks every human in SignedInGamers order, then the computer players through
        /// MarkAIAnswers, sharing the slot index and counters by reference. It then sets the
        /// crowd's mood, starts the reveal and chooses the host's reaction from how many were
        /// right.
        /// </summary>
        private void MarkAnswers()
        {
            // 1-based slot counter; plrIdx - 1 picks the burst position, and after all contestants
            // it equals their count plus one.
            int plrIdx = 1;
            int numCorrect = 0;
            bool playWooHoo = false;
            answersMarked = true;

            foreach (Gamer gamer in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gamer.Gamertag))
                {
                    AvatarDude player = gamer.Tag as AvatarDude;
                    // A correct answer banks PotentialScore, extends the streak and shows a tick;
                    // a wrong or missing answer resets the streak, discards the potential and
                    // shows a cross.
                    if (player.CurrentAnswer == correctAnswer)
                    {
                        player.Score += player.PotentialScore;
                        player.PotentialScore = 0;
                        numCorrect++;
                        player.NumCorrectAnswers++;
                        player.CurrentStreakCount++;
                        player.AnimationIndex = 0;
                        player.SetBlendedAnimation(player.SetHappyAnimation());
                        player.ButtonModel = null;
                        player.StatusModel = tick;
                    }
                    else
                    {
                        player.NumIncorrectAnswers++;
                        player.CurrentStreakCount = 0;
                        player.PotentialScore = 0;
                        player.AnimationIndex = 0;
                        player.SetBlendedAnimation(player.SetSadAnimation());
                        player.ButtonModel = null;
                        player.StatusModel = cross;
                    }
                    // Checked after the streak update, so a fifth straight correct answer earns
                    // the bonus at once: locked with 9 seconds left it scores 64 + 100 = 164.
                    if (player.CurrentStreakCount >= SPECIALBONUSCOUNT)
                    {
                        for (int i = 0; i < NUMPARTICLES; i++)
                        {
                            // Releases NUMPARTICLES single particles at the contestant's slot,
                            // each with a random snowflake model.
                            particles.ReleaseParticles(1,particlePositions[plrIdx - 1],
                                particleModels[random.Next(particleModels.Count)]);
                        }
                        player.Score += SPECIALBONUS;
                        playWooHoo = true;
                    }

                    // Clearing the answer reopens input for the next question.
                    player.CurrentAnswer = "";
                    gamer.Tag = player;
                    plrIdx++;
                }
            }
            MarkAIAnswers(ref plrIdx, ref numCorrect, ref playWooHoo);

            if (playWooHoo)
            {
                ScreenManager.PlayJingle();
                ScreenManager.PlayWooHoo();
            }

            // Passes the number correct and the number of contestants marked.
            audience.SetEmotions(numCorrect, plrIdx - 1);

            // Restarts the reveal timer that controls when the camera leaves the players.
            elapsedAnswersPause = 0;
            showAnswers = true;

            ScreenManager.SoundBank.PlayCue("tring");

            // Nobody right: the host looks angry and one of eleven taunts plays; Next(11) returns
            // 0 to 10, so every case can be picked.
            if (numCorrect == 0)
            {
                showHost.SetNoBlendingAnimation(new AvatarAnimation(AvatarAnimationPreset.MaleAngry));
                ScreenManager.SoundBank.PlayCue("awww");

                int trashTalk = random.Next(11);
                switch (trashTalk)
                {
                    case 0:
                        ScreenManager.SoundBank.PlayCue("Get out of here");
                        break;
                    case 1:
                        ScreenManager.SoundBank.PlayCue("I won't tell");
                        break;
                    case 2:
                        ScreenManager.SoundBank.PlayCue("read some books people");
                        break;
                    case 3:
                        ScreenManager.SoundBank.PlayCue("seriously bad");
                        break;
                    case 4:
                        ScreenManager.SoundBank.PlayCue("Seriously no one knew that");
                        break;
                    case 5:
                        ScreenManager.SoundBank.PlayCue("Smelly");
                        break;
                    case 6:
                        ScreenManager.SoundBank.PlayCue("Stinking up the room");
                        break;
                    case 7:
                        ScreenManager.SoundBank.PlayCue("Stinking up the room2");
                        break;
                    case 8:
                        ScreenManager.SoundBank.PlayCue("The less said the better");
                        break;
                    case 9:
                        ScreenManager.SoundBank.PlayCue("Tonights contestants dumb");
                        break;
                    case 10:
                        ScreenManager.SoundBank.PlayCue("you can do better than that");
                        break;
                }
            }
            else if (numCorrect == gamerTags.Count + aiPlayers.Count)
            {
                // Everyone right: one of twelve cues plays (Next(12) gives 0 to 11), then the host
                // claps and full applause starts.
                switch (random.Next(12))
                {
                    case 0:
                        ScreenManager.SoundBank.PlayCue("A plus for everyone");
                        break;
                    case 1:
                        ScreenManager.SoundBank.PlayCue("Enough already");
                        break;
                    case 2:
                        ScreenManager.SoundBank.PlayCue("Great job");
                        break;
                    case 3:
                        ScreenManager.SoundBank.PlayCue("mmm not too shabby");
                        break;
                    case 4:
                        ScreenManager.SoundBank.PlayCue("Nice work people");
                        break;
                    case 5:
                        ScreenManager.SoundBank.PlayCue("shockingly good");
                        break;
                    case 6:
                        ScreenManager.SoundBank.PlayCue("Smart cookies");
                        break;
                    case 7:
                        ScreenManager.SoundBank.PlayCue("Stop showing off next question please");
                        break;
                    case 8:
                        ScreenManager.SoundBank.PlayCue("That one is too easy");
                        break;
                    case 9:
                        ScreenManager.SoundBank.PlayCue("Warning smarty pants in the room");
                        break;
                    case 10:
                        ScreenManager.SoundBank.PlayCue("we have book worms");
                        break;
                    case 11:
                        ScreenManager.SoundBank.PlayCue("Your not as dumb as you look");
                        break;
                }

                showHost.SetNoBlendingAnimation(new AvatarAnimation(AvatarAnimationPreset.Clap));
                ScreenManager.StartApplause();
            }
            else
            {
                //variation to the applause sound, because some people will only ever get one
                //wrong answer, and it started getting boring to hear it all the time
                //so we load the applause sample by code
                ScreenManager.StartMildApplause();
            }
        }

        /// <summary>
        /// Same marking rules as the human loop for each computer player, using non-blended
        /// animations. plrIdx continues from the humans, so bursts appear at the computer player's
        /// own slot.
        /// </summary>
        private void MarkAIAnswers(ref int plrIdx, ref int numCorrect, ref bool playWooHoo)
        {
            for(int i = 0; i < aiPlayers.Count; i++)
            {
                if (aiPlayers[i].CurrentAnswer == correctAnswer)
                {
                    aiPlayers[i].Score += aiPlayers[i].PotentialScore;
                    aiPlayers[i].PotentialScore = 0;
                    numCorrect++;
                    aiPlayers[i].NumCorrectAnswers++;
                    aiPlayers[i].CurrentStreakCount++;
                    aiPlayers[i].AnimationIndex = 0;
                    aiPlayers[i].SetNoBlendingAnimation(aiPlayers[i].SetHappyAnimation());
                    aiPlayers[i].ButtonModel = null;
                    aiPlayers[i].StatusModel = tick;
                }
                else
                {
                    aiPlayers[i].NumIncorrectAnswers++;
                    aiPlayers[i].CurrentStreakCount = 0;
                    aiPlayers[i].PotentialScore = 0;
                    aiPlayers[i].AnimationIndex = 0;
                    aiPlayers[i].SetNoBlendingAnimation(aiPlayers[i].SetSadAnimation());
                    aiPlayers[i].ButtonModel = null;
                    aiPlayers[i].StatusModel = cross;
                }
                // The bonus burst and SPECIALBONUS apply to computer players under the same streak
                // rule.
                if (aiPlayers[i].CurrentStreakCount >= SPECIALBONUSCOUNT)
                {
                    for (int j = 0; j < NUMPARTICLES; j++)
                    {
                        particles.ReleaseParticles(1, particlePositions[plrIdx - 1],
                            particleModels[random.Next(particleModels.Count)]);
                    }
                    aiPlayers[i].Score += SPECIALBONUS;
                    playWooHoo = true;
                }

                aiPlayers[i].CurrentAnswer = "";
                plrIdx++;
            }
        }
        #endregion

        #region LoadAssets
        /// <summary>
        /// Loads the models, textures and scenery positions, sets up the host, the cameras, the
        /// console and the clock, and places the camera crew. Positions are in the units of the
        /// DrawModel overload used for each item.
        /// </summary>
        private void LoadAssets()
        {
            // Four stockings spaced 30.71317 apart along X from -43.55379: stocking 2 sits at
            // about 17.87.
            for (int i = 0; i < 4; i++)
            {
                Model stocking = content.Load<Model>(@"Assets\3DModels\stockings\stocking_" + i);
                stockings.Add(stocking);
                stockingPositions.Add(new Vector3(-43.55379f+(i*30.71317f), -7.632741f, 121.4765f));
            }
            // Crowd view stocking positions, one for each of the four stocking models.
            stockingPositionsA.Add(new Vector3(-44.54606f, 57.70655f, 148.5227f));
            stockingPositionsA.Add(new Vector3(-11.87501f, 57.70655f, 141.7746f));
            stockingPositionsA.Add(new Vector3(54.69749f, 57.70655f, 128.3343f));
            stockingPositionsA.Add(new Vector3(88.22324f, 57.70655f, 123.4764f));
            
            whiteTree = content.Load<Model>(@"Assets\3DModels\tree\xmas_tree_white");
            greenTree = content.Load<Model>(@"Assets\3DModels\tree\xmas_tree_green");

            greenTreePositionsA.Add(new Vector3(46.48743f, -12.57594f, -16.93993f));
            greenTreePositionsA.Add(new Vector3(-52.04169f, -12.54641f, -9.440097f));
            whiteTreePositionsA.Add(new Vector3(-5.687997f, 9.413725f, -33.18373f));            
            prezziePositionsA.Add(new Vector3(-111.8397f, -56.34822f, -17.15895f));
            prezziePositionsA.Add(new Vector3(89.99327f, -56.34822f, -36.9543f));

            whiteTreePositionsC.Add(new Vector3(0f, 23.46848f, -36.58205f));
            whiteTreePositionsC.Add(new Vector3(-45.68221f, 4.233686f, 43.24325f));
            whiteTreePositionsC.Add(new Vector3(43.80594f, 4.233686f, 43.24325f));

            greenTreePositionsC.Add(new Vector3(-41.87851f, 5.168367f, -2.879829f));
            greenTreePositionsC.Add(new Vector3(41.87851f, 5.168367f, -2.879829f));

            prezziePositionsC.Add(new Vector3(-86.42258f, -19.16834f, 98.11747f));
            prezziePositionsC.Add(new Vector3(86.42258f, -19.16834f, 98.11747f));                     

            // Loads the digit models in order so the list index equals the digit.
            for (int i = 0; i < 10; i++)
            {
                numbers.Add(content.Load<Model>(@"Assets\3DModels\numbers\" + i));
            }

            // Crew floor drawn in the crowd view through the Object3D overload.
            crewFloor = new Object3D();
            crewFloor.Model = content.Load<Model>(@"Assets\3DModels\floor\crew_floor");
            crewFloor.Position = new Vector3(0.2517971f, -9.787427f, 2.4f);
            crewFloor.Rotation = 0.15000018f;
            crewFloor.Scale = 1.35f;

            // The rig body, its lamps and its spotlights share one transform so the three models
            // line up.
            Vector3 rigStart = new Vector3(1.448355f, 5.440057f, 9.299999f);
            float rigRotation = 0.2f;
            float rigScale = 0.5f;
            float lampScale = 0.2f;

            Object3D tempRig = new Object3D();
            tempRig.Model = 
                content.Load<Model>(@"Assets\3DModels\lightingrig\rig");
            tempRig.Position = rigStart;
            tempRig.Rotation = rigRotation;
            tempRig.Scale = rigScale;
            lightingRig.Add(tempRig);

            tempRig = new Object3D();
            tempRig.Model = 
                content.Load<Model>(@"Assets\3DModels\lightingrig\rig_lamps");
            tempRig.Position = rigStart;
            tempRig.Rotation = rigRotation;
            tempRig.Scale = rigScale;
            lightingRig.Add(tempRig);

            tempRig = new Object3D();
            tempRig.Model =
                content.Load<Model>(@"Assets\3DModels\lightingrig\rig_spotlights");
            tempRig.Position = rigStart;
            tempRig.Rotation = rigRotation;
            tempRig.Scale = rigScale;
            lightingRig.Add(tempRig);

            // The lamp and its spotlight share one transform for the same reason.
            Vector3 lampStart = new Vector3(-20.58681f, -7.0970225f, 0f);
            float lampRotation = 6.9999957f;
            tempRig = new Object3D();
            tempRig.Model =
                content.Load<Model>(@"Assets\3DModels\standinglamp\standing_lamp");
            tempRig.Position = lampStart;
            tempRig.Rotation = lampRotation;
            tempRig.Scale = lampScale;
            standingLamp.Add(tempRig);

            tempRig = new Object3D();
            tempRig.Model =
                content.Load<Model>(@"Assets\3DModels\standinglamp\standing_lamp_spotlight");
            tempRig.Position = lampStart;
            tempRig.Rotation = lampRotation;
            tempRig.Scale = lampScale;
            standingLamp.Add(tempRig);

            // Studio lights share one transform, placed at studioPosition.
            rigStart = new Vector3(0f, 5f, 0f);
            lampRotation = 0f;

            tempRig = new Object3D();
            tempRig.Model =
                content.Load<Model>(@"Assets\3DModels\studiolights\studio_projectors");
            tempRig.Position = rigStart;
            tempRig.Rotation = lampRotation;
            tempRig.Scale = rigScale;
            studioLights.Add(tempRig);

            tempRig = new Object3D();
            tempRig.Model =
                content.Load<Model>(@"Assets\3DModels\studiolights\studio_spotlights");
            tempRig.Position = rigStart;
            tempRig.Rotation = lampRotation;
            tempRig.Scale = rigScale;
            studioLights.Add(tempRig);

            // Crowd lights sit at the origin with the rig scale.
            rigStart = new Vector3(0f, 0f, 0f);
            lampRotation = 0f;

            tempRig = new Object3D();
            tempRig.Model =
                content.Load<Model>(@"Assets\3DModels\audiencelights\audience_projectors");
            tempRig.Position = rigStart;
            tempRig.Rotation = lampRotation;
            tempRig.Scale = rigScale;
            audienceLights.Add(tempRig);

            tempRig = new Object3D();
            tempRig.Model =
                content.Load<Model>(@"Assets\3DModels\audiencelights\audience_spotlights");
            tempRig.Position = rigStart;
            tempRig.Rotation = lampRotation;
            tempRig.Scale = rigScale;
            audienceLights.Add(tempRig);

            // All three screen textures load the same asset.
            mainScreenTexture = content.Load<Texture2D>(@"Assets\3DModels\texture_main_screen");
            mainScreenAQTexture = content.Load<Texture2D>(@"Assets\3DModels\texture_main_screen");
            mainScreenAdTexture = content.Load<Texture2D>(@"Assets\3DModels\texture_main_screen");

            // Five snowflake models; bonus bursts pick among them at random.
            particleModels.Add(content.Load<Model>(@"Assets\3DModels\particles\flake_1"));
            particleModels.Add(content.Load<Model>(@"Assets\3DModels\particles\flake_2"));
            particleModels.Add(content.Load<Model>(@"Assets\3DModels\particles\flake_3"));
            particleModels.Add(content.Load<Model>(@"Assets\3DModels\particles\flake_4"));
            particleModels.Add(content.Load<Model>(@"Assets\3DModels\particles\flake_5"));

            // studioModel's meshes include the big screen, found later by texture size;
            // lecternsModel includes the host panel found the same way.
            studioModel = content.Load<Model>(@"Assets\3DModels\quizgame_studio_v2");
            lecternsModel = content.Load<Model>(@"Assets\3DModels\quizgame_lecterns_v2");
            tick = content.Load<Model>(@"Assets\3DModels\status\tick");
            cross = content.Load<Model>(@"Assets\3DModels\status\cross");
            padlock = content.Load<Model>(@"Assets\3DModels\status\padlock");
            questionMark = content.Load<Model>(@"Assets\3DModels\status\questionmark");
            aButton = content.Load<Model>(@"Assets\3DModels\buttons\button_A");
            bButton = content.Load<Model>(@"Assets\3DModels\buttons\button_B");
            xButton = content.Load<Model>(@"Assets\3DModels\buttons\button_X");
            yButton = content.Load<Model>(@"Assets\3DModels\buttons\button_Y");
            multiplierModelRed = content.Load<Model>(@"Assets\3DModels\particles\red_star");
            multiplierModelGreen = content.Load<Model>(@"Assets\3DModels\particles\green_star");

            // Gives any avatar already in a participating gamer's Tag a question mark; the list of
            // computer players is still empty at this point.
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gamer.Gamertag))
                {
                    AvatarDude player = gamer.Tag as AvatarDude;
                    if (player != null)
                    {
                        player.StatusModel = questionMark;
                    }
                }
            }
            foreach (AvatarDude plr in aiPlayers)
            {
                plr.StatusModel = questionMark;
            }

            // Read once from the viewport; a later viewport change is not picked up.
            aspectRatio = ScreenManager.GraphicsDevice.Viewport.AspectRatio;

            //create avatar
            showHost.Description = new AvatarDescription(showHost.GetMaleShowHost());
            // The host's renderer is built from the description set just above.
            showHost.Renderer = new AvatarRenderer(showHost.Description);

            // mainCamera frames the contestants and screenCamera the big screen; both are targets
            // for the camera easing in Update.
            mainCamera = new Camera3D();
            mainCamera.Name = "Contestants Close Camera";
            mainCamera.Target = new Vector3(
                0.0f,
                -1.0f,
                0.0f);
            mainCamera.Position = new Vector3(
                4.009792f,
                5.923428f,
                26.20025f);

            closeCamera = new Camera3D();
            closeCamera.Name = "Original Camera";
            closeCamera.Target = new Vector3(
                0.0f,
                -5.0f,
                0.0f);
            closeCamera.Position = new Vector3(
                0.0f,
                20.0f,
                50.0f);

            screenCamera = new Camera3D();
            screenCamera.Name = "Screen Camera";
            screenCamera.Target = new Vector3(
                0f,
                2.378488f,
                -29.30008f);
            screenCamera.Position = new Vector3(
                0.1285466f,
                2.857274f,
                -3.099813f);

            // currentCamera and targetCamera start on the same camera, so the game opens with no
            // easing.
            currentCamera = mainCamera;
            targetCamera = mainCamera;

            showHost.SetNoBlendingAnimation(showHost.SetJusChillinAnimation());
            showHost.Rotation = new Vector3(0, 2.3537033f, 0);
            showHost.Position = new Vector3(1.763278f,-0.3814937f,2.380486f);

            gradient = content.Load<Texture2D>(@"Assets\textures\10x10");
            console = content.Load<Texture2D>(@"Assets\newConsole");

            aTex = content.Load<Texture2D>(@"Assets\buttons\A");
            bTex = content.Load<Texture2D>(@"Assets\buttons\B");
            xTex = content.Load<Texture2D>(@"Assets\buttons\X");
            yTex = content.Load<Texture2D>(@"Assets\buttons\Y");

            qTexture = content.Load<Texture2D>(@"Assets\3DModels\big_qmark_texture");
            hTexture = content.Load<Texture2D>(@"Assets\3DModels\texture_question_number");
            // The console is anchored 442 pixels above the bottom of the viewport; the clock and
            // question text are placed relative to it.
            consolePosition = new Vector2(
                0,
                ScreenManager.GraphicsDevice.Viewport.Height - 442
                );
            // The clock sits on the console's centre line, 45 pixels below its centre.
            clock = new Clock(content.Load<Texture2D>(@"Assets\timer_face"),
                content.Load<Texture2D>(@"Assets\timer_hand"),
                content.Load<Texture2D>(@"Assets\timer_hand_shadow"),
                consolePosition + new Vector2((console.Width / 2) - 1, (console.Height / 2) + 45), 9);

            // Each crew member gets an avatar and a camera model with its own position, scale and
            // turn.
            cameraDude1.LoadContent(content);
            cameraDude1.Avatar.Position = new Vector3(-4.466221f, -2.770562f, 1.2f);
            cameraDude1.Camera.Position = new Vector3(-14.53459f, -8.594396f, 4.899998f);
            cameraDude1.Avatar.Scale = 2.5f;
            cameraDude1.Avatar.Rotation.Y = -2.1000001f;
            cameraDude1.Camera.Scale = 0.12f;
            cameraDude1.Camera.Rotation = 2.5999997f;

            cameraDude2.LoadContent(content);
            cameraDude2.Avatar.Position = new Vector3(5.026114f, -2.770562f, -0.3000001f);
            cameraDude2.Camera.Position = new Vector3(16.49211f, -8.594396f, -0.3999994f);
            cameraDude2.Avatar.Scale = 2.5f;
            cameraDude2.Avatar.Rotation.Y = -4.2999983f;
            cameraDude2.Camera.Scale = 0.12f;
            cameraDude2.Camera.Rotation = 7.1999955f;

            cameraDude3.LoadContent(content);
            cameraDude3.Avatar.Position = new Vector3(-2.97106f, -2.770562f, 1.1f);
            cameraDude3.Camera.Position = new Vector3(-9.713684f, -8.594396f, 2.000001f);
            cameraDude3.Avatar.Scale = 2.5f;
            cameraDude3.Avatar.Rotation.Y = 0.09999987f;
            cameraDude3.Camera.Scale = 0.12f;
            cameraDude3.Camera.Rotation = 10.600004f;
        }
        #endregion

        #region scoring
        /// <summary>
        /// Draws a score as digit models from left to right, 5 pre-scale units apart: 164 draws 1,
        /// 6 and 4 at X, X + 5 and X + 10.
        /// </summary>
        private void DrawScore(int num, Vector3 position)
        {
            string strnum = num.ToString();
            int[] nums = new int[strnum.Length];
            for (int i = 0; i < strnum.Length; i++)
            {
                // Each character of the decimal string is parsed into a digit, which indexes the
                // digit models.
                nums[i] = int.Parse( strnum.Substring(i, 1));
                Matrix[] transforms = new Matrix[numbers[nums[i]].Bones.Count];
                numbers[nums[i]].CopyAbsoluteBoneTransformsTo(transforms);
                DrawModel(transforms, numbers[nums[i]], Vector3.Zero, position, 0.06f);
                position.X += 5;
            }
        }

        /// <summary>
        /// Draws the spinning green star above the given slot's lectern.
        /// </summary>
        private void DrawLeadingIndicator(int currentPlayer)
        {
            Matrix[] transforms = new Matrix[multiplierModelGreen.Bones.Count];
            multiplierModelGreen.CopyAbsoluteBoneTransformsTo(transforms);
            DrawModel(transforms, multiplierModelGreen, leadingModelRotation,
                leadingIndicatorPositions[currentPlayer], 0.05f);
        }

        /// <summary>
        /// Draws a row of stars for the contestant's streak, capped at five. All are red below five
        /// and all green at five or more; each star after the first is placed left of the previous
        /// one by twice the model's bounding radius, so a streak of 3 gives three red stars at X, X
        /// - d and X - 2d.
        /// </summary>
        private void DrawMultiplier(Vector3 position, int streakCount)
        {
            Model multiplierModel;
            Vector3 start = position;
            if (streakCount > 5)
                streakCount = 5;
            for (int i = 0; i < streakCount; i++)
            {
                if (streakCount == 5)
                {
                    multiplierModel = multiplierModelGreen;
                }
                else
                {
                    multiplierModel = multiplierModelRed;
                }
                Matrix[] transforms = new Matrix[multiplierModel.Bones.Count];
                multiplierModel.CopyAbsoluteBoneTransformsTo(transforms);
                // Spacing in pre-scale units: twice the first mesh's bounding sphere radius.
                float radius = multiplierModel.Meshes[0].BoundingSphere.Radius * 2;
                if (i != 0)
                {
                    start.X -= radius;
                }
                DrawModel(transforms, multiplierModel, Vector3.Zero,
                start, 0.015f);
            }
        }

        /// <summary>
        /// Draws each computer player at slot numPlayers + plrIdx with the same leader star, score,
        /// streak and marker rules as the humans in Draw.
        /// </summary>
        private void DrawAI(int numPlayers,GameTime gameTime,int leadingScore)
        {
            int plrIdx = 0;
            Vector3 aiStatus = Vector3.Zero;
            foreach (AvatarDude plr in aiPlayers)
            {
                plr.Draw(gameTime, false);

                if (plr.Score == leadingScore && plr.Score > 0)
                {
                    DrawLeadingIndicator(numPlayers + plrIdx);
                }
                DrawScore(plr.Score, scorePositions[numPlayers + plrIdx]);
                DrawMultiplier(multiplierPositions[numPlayers + plrIdx], plr.CurrentStreakCount);

                // Same marker height formula as for humans, using the X and Z of the slot's status
                // position.
                switch (numPlayers + plrIdx)
                {
                    case 0:
                        aiStatus = new Vector3(p1Status.X, plr.Position.Y + (plr.Description.Height * plr.Scale * plr.Scale * 2.0f +
                            (plr.Scale * plr.Scale)), p1Status.Z);
                        break;
                    case 1:
                        aiStatus = new Vector3(p2Status.X, plr.Position.Y + (plr.Description.Height * plr.Scale * plr.Scale * 2.0f +
                            (plr.Scale * plr.Scale)), p2Status.Z);
                        break;
                    case 2:
                        aiStatus = new Vector3(p3Status.X, plr.Position.Y + (plr.Description.Height * plr.Scale * plr.Scale * 2.0f +
                            (plr.Scale * plr.Scale)), p3Status.Z);
                        break;
                    case 3:
                        aiStatus = new Vector3(p4Status.X, plr.Position.Y + (plr.Description.Height * plr.Scale * plr.Scale * 2.0f +
                            (plr.Scale * plr.Scale)), p4Status.Z);
                        break;
                    default:
                        aiStatus = p1Status;
                        break;
                }
                // Status marker unless answers are being shown, otherwise the button marker when
                // present.
                if (plr.StatusModel != null && !showAnswers)
                {
                    //draw status
                    Matrix[] transforms = new Matrix[plr.StatusModel.Bones.Count];
                    plr.StatusModel.CopyAbsoluteBoneTransformsTo(transforms);
                    DrawModel(transforms, plr.StatusModel, modelRotation, aiStatus, 0.1f);
                }
                else
                {
                    if (plr.ButtonModel != null)
                    {
                        Matrix[] transforms = new Matrix[plr.ButtonModel.Bones.Count];
                        plr.ButtonModel.CopyAbsoluteBoneTransformsTo(transforms);
                        DrawModel(transforms, plr.ButtonModel, modelRotation, aiStatus, 0.1f);
                    }
                }
                plrIdx++;
            }
        }

        private void DrawParticle(Vector3 position)
        {
            Matrix[] transforms = new Matrix[multiplierModelRed.Bones.Count];
            multiplierModelRed.CopyAbsoluteBoneTransformsTo(transforms);
            DrawModel(transforms, multiplierModelRed, Vector3.Zero, position, 0.04f);
        }
        #endregion

        #region misc
        /// <summary>
        /// Linear, exact and case-sensitive match of a gamertag against gamerTags.
        /// </summary>
        private bool IsTakingPart(string tag)
        {
            foreach (string gtag in gamerTags)
            {
                if (tag == gtag)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Raises computer players' levels to match the humans' answer accuracy, never lowering
        /// them. Each human with a saved record adds this game's plus saved correct answers over
        /// all answers; the sum is averaged, made a percentage and clamped to 60 to 100. AI i is
        /// then raised to that value minus 5i if it is below.
        /// </summary>
        private void UpdateAI()
        {
            float averagePercent = 0;
            foreach (SignedInGamer gmr in Gamer.SignedInGamers)
            {
                if (IsTakingPart(gmr.Gamertag))
                {
                    AvatarDude plr = gmr.Tag as AvatarDude;
                    float correctAnswers = 0;
                    float incorrectAnswers = 0;
                    Record plrRecord = ScreenManager.GetPlayerStats(gmr.Gamertag);
                    if (plrRecord != null)
                    {
                        correctAnswers = plr.NumCorrectAnswers + plrRecord.Correct;
                        incorrectAnswers = plr.NumIncorrectAnswers + plrRecord.Incorrect;
                        // Math.Max keeps the divisor at least 1, so a record with no answers adds
                        // 0 instead of dividing by zero.
                        averagePercent += (correctAnswers / Math.Max(1f, correctAnswers + incorrectAnswers));
                    }
                }
            }
            // The sum is divided by every gamertag taking part, including players with no saved
            // record or no answers yet, who add nothing to the sum.
            averagePercent /= gamerTags.Count;
            averagePercent *= 100;
            averagePercent = MathHelper.Clamp(averagePercent, MINAI, 100);
            // Example: two humans, one at 75 correct of 110 and one without a record, average 34
            // percent, clamped to 60; the AIs would be raised to 60 and 55, so ones already at 80
            // and 75 stay there.
            for (int i = 0; i < aiPlayers.Count; i++)
            {
                float expectedPercent = averagePercent - (AIDIFFERENCE * i);
                if (aiPlayers[i].AILevel < expectedPercent)
                    aiPlayers[i].AILevel = expectedPercent;
            }
        }

        /// <summary>
        /// Locks each computer player's answer once the clock has run for its AnswerIn seconds,
        /// adding the same speed bonus humans get.
        /// </summary>
        private void SetAIAnswers(GameTime gameTime)
        {
            // Advances only while SetAIAnswers is called, which is while the clock runs, so
            // AnswerIn is measured from the clock start.
            elapsedSinceLastAnswer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (AvatarDude plr in aiPlayers)
            {
                // Each computer player answers at most once per question.
                if (plr.CurrentAnswer == "" && elapsedSinceLastAnswer >= plr.AnswerIn)
                {
                    plr.PotentialScore += (int)((100.0 / TIMERTIME) * timeLeft);
                    ScreenManager.SoundBank.PlayCue("lock");
                    // The roll is 0, 10, ..., 100. It is right when the roll is at most AILevel:
                    // at level 65 seven of the eleven rolls (0 to 60) succeed, about 64 percent,
                    // and at 100 or above every roll does.
                    float rand = random.Next(11) * 10f;
                    if (rand <= plr.AILevel)
                    {
                        plr.CurrentAnswer = correctAnswer;
                    }
                    else
                    {
                        // Collects the answers whose text differs from the correct one; with
                        // exactly one matching answer these are three.
                        string[] answWrong = new string[3];
                        int i = 0;
                        if (currentAnswer1 != correctAnswer)
                        {
                            answWrong[i] = currentAnswer1;
                            i++;
                        }
                        if (currentAnswer2 != correctAnswer)
                        {
                            answWrong[i] = currentAnswer2;
                            i++;
                        }
                        if (currentAnswer3 != correctAnswer)
                        {
                            answWrong[i] = currentAnswer3;
                            i++;
                        }
                        if (currentAnswer4 != correctAnswer)
                        {
                            answWrong[i] = currentAnswer4;
                            i++;
                        }
                        // A wrong answer is one of the three incorrect options chosen uniformly.
                        plr.CurrentAnswer = answWrong[random.Next(3)];
                    }
                }
            }
        }

        /// <summary>
        /// Draws a prompt over a message box, one character at a time. The box is centred on the
        /// whole text and raised by 20 percent of its height. Each of '#', '*', '$', '~' and '£' is
        /// drawn as a button image (A, B, X, Back, Start) advancing by that image's width; every
        /// other character is drawn in red, advancing by its measured width.
        /// </summary>
        private void DrawText(string text, Vector2 position,ref SpriteBatch spriteBatch, ref SpriteFont font)
        {
            string[] letters = new string[text.Length];
            for (int i = 0; i < text.Length; i++)
                letters[i] = text.Substring(i, 1);

            Vector2 pos = position;
            pos.X += (font.MeasureString(text).X - ScreenManager.MessageBox.Width) / 2;

            spriteBatch.Draw(ScreenManager.MessageBox,
                pos - new Vector2(0, (ScreenManager.MessageBox.Height * 0.2f)), Color.White);

            foreach (string letter in letters)
            {
                switch (letter)
                {
                    case "#":
                        // Only the A image is lowered by half its height; the other images sit on
                        // the text position.
                        spriteBatch.Draw(ScreenManager.SmallA, position + new Vector2(0,ScreenManager.SmallA.Height * 0.5f), Color.White);
                        position.X += ScreenManager.SmallA.Width;
                        break;
                    case "*":
                        spriteBatch.Draw(ScreenManager.SmallB, position, Color.White);
                        position.X += ScreenManager.SmallB.Width;
                        break;
                    case "$":
                        spriteBatch.Draw(ScreenManager.SmallX, position, Color.White);
                        position.X += ScreenManager.SmallX.Width;
                        break;
                    case "~":
                        spriteBatch.Draw(ScreenManager.SmallBack, position, Color.White);
                        position.X += ScreenManager.SmallBack.Width;
                        break;
                    case "£":
                        spriteBatch.Draw(ScreenManager.SmallStart, position, Color.White);
                        position.X += ScreenManager.SmallStart.Width;
                        break;
                    default:
                        spriteBatch.DrawString(font, letter, position, Color.Red);
                        position.X += font.MeasureString(letter).X;
                        break;
                }
            }
        }
        #endregion 
    }
}
