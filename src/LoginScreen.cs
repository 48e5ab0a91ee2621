/*
 * Runs the local lobby where up to four controllers sign in, mark themselves ready, choose which
 * region's questions to use and launch a LocalMultiplayer game. Sign-in events, LoadContent and
 * player input maintain two collections: gamersReady holds ready gamertags, and AvatarCards holds
 * rendered avatars matched to gamers by player index. Update re-renders each card with an
 * animation that fits its ready state, and Draw lays out the cards, stats and button hints in four
 * fixed panels. A Start press from a ready player reaches StartGame, which sizes the AI field and
 * its pace from the ready players' records.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace AvatarQuiz
{
    class LoginScreen : GameScreen
    {
        /// <summary>
        /// Width of a card image as laid out on screen. Text beside a drawn card starts this many
        /// pixels to its right.
        /// </summary>
        const int AVATARIMAGEWIDTH = 256;
        const int AVATARIMAGEHEIGHT = 144;
        /// <summary>
        /// Lower bound, in percent, for the AI pace passed to the game. StartGame clamps the pace
        /// into 60 to 100 whatever the ready players' averages are.
        /// </summary>
        const float MINAI = 60;// minumum ai percentage allowed
        /// <summary>
        /// Gamertags of the ready players. The ready path removes any existing copy before
        /// appending, so input alone never duplicates a tag.
        /// </summary>
        List<string> gamersReady = new List<string>();
        /// <summary>
        /// Screen origin of each player's panel, indexed by the PlayerIndex value 0 to 3.
        /// </summary>
        List<Vector2> playerPosition = new List<Vector2>();
        /// <summary>
        /// Overwritten for each gamer while drawing, so it carries no meaning between frames.
        /// </summary>
        Record currentPlayerStatRecord = new Record();
        /// <summary>
        /// Avatar cards, looked up by their PlayerIndex rather than by their position in the list.
        /// </summary>
        List<AvatarCard> AvatarCards = new List<AvatarCard>();
        private ContentManager content;
        private SpriteFont gameFont;
        SpriteFont font;
        Texture2D usFlag, euFlag, bothFlags, dl, dr;
        Vector2 buttonVector = Vector2.Zero;
        int numQuestions;
        SpriteBatch spriteBatch;

        #region Properties
        /// <summary>
        /// Hides the inherited property but only returns the base value.
        /// </summary>
        bool IsActive { get { return base.IsActive; } }
        #endregion

        #region Initialization

        /// <summary>
        /// numQuestions is only stored here and later passed to the game that StartGame creates.
        /// </summary>
        public LoginScreen(int numQuestions)
        {
            this.numQuestions = numQuestions;
            // These handlers are added in the constructor and removed in UnloadContent, when the
            // screen leaves.
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            // initialize 4 player locations
            playerPosition.Add(new Vector2(85, 100));
            playerPosition.Add(new Vector2(559, 100));
            playerPosition.Add(new Vector2(85, 400));
            playerPosition.Add(new Vector2(559, 400));

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Drops the first matching gamertag from the ready list and the first card with the same
        /// player index.
        /// </summary>
        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // remove gamer from gamersReady List
            for (int i = 0; i < gamersReady.Count; i++)
            {
                if (e.Gamer.Gamertag == gamersReady[i])
                {
                    gamersReady.RemoveAt(i);
                    break;
                }
            }//for

            // remove from avatar cards
            for (int i = 0; i < AvatarCards.Count; i++)
            {
                if (e.Gamer.PlayerIndex == AvatarCards[i].PlayerIndex)
                {
                    AvatarCards.RemoveAt(i);
                    return;
                }
            }
        }//function
        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // Sign-ins that arrive before a ScreenManager is attached are skipped. LoadContent
            // later adds cards for everyone signed in at that point.
            if (this.ScreenManager != null)
            {
                AddAvatarCard(e.Gamer);
            }
        }//function


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // create new sprite batch
            spriteBatch = new SpriteBatch(this.ScreenManager.GraphicsDevice);

            // load resource content
            if (content == null)
                content = new ContentManager(this.ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("Assets\\fonts\\calibri32");
            font = content.Load<SpriteFont>("Assets\\fonts\\calibri20");

            usFlag = content.Load<Texture2D>(@"Assets\other\flags\us");
            euFlag = content.Load<Texture2D>(@"Assets\other\flags\eu");
            bothFlags = content.Load<Texture2D>(@"Assets\other\flags\both");

            dl = content.Load<Texture2D>(@"Assets\buttons\dl");
            dr = content.Load<Texture2D>(@"Assets\buttons\dr");

            // Each load replaces PlayerStats with a fresh instance and fills it from the
            // high-score storage container. Draw and StartGame then look up records by gamertag
            // through the ScreenManager.
            this.ScreenManager.PlayerStats = new PlayerStats();

            this.ScreenManager.PlayerStats.ReadFile(ScreenManager.FILENAME, ScreenManager.HighScoreComponent.Storage, ScreenManager.STORAGECONTAINER);

            // Go through each gamer - Check for sign out and add there avatar card if needed
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
            {
                // check for signed out gamers and remove from ready list
                for (int i = 0; i < gamersReady.Count; i++)
                {
                    // Every signed-in gamer starts a load as not ready, so their tag is cleared.
                    // Stepping i back after a removal stops the element that shifted into slot i
                    // from being skipped.
                    if (gamersReady[i] == gamer.Gamertag)
                    {
                        gamersReady.RemoveAt(i);
                        i--;
                    }
                }
                
                // add avatar card if needed
                AddAvatarCard(gamer);

            }

            // once the load has finished, we use ResetElapsedTime to tell
            // the game's timing mechanism that we have just finished a very
            // long frame, and that it should not try to catch up.
            this.ScreenManager.Game.ResetElapsedTime();

            

        }// function

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // A new delegate still removes the earlier handler, because delegate equality compares
            // target and method, and these match the ones added in the constructor.
            SignedInGamer.SignedIn -= new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedOut -= new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            // Releases the fonts, flags, button textures and the status models that the avatar
            // cards loaded through this same manager.
            content.Unload();
        }// function
        #endregion

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Cards are re-rendered only while the screen is active, so CurrentFrame keeps its
            // last image while the screen transitions or is covered.
            if (IsActive)
            {
                foreach(AvatarCard aCard in AvatarCards)
                {
                    bool isReady = IsReady(SignedInGamer.SignedInGamers[aCard.PlayerIndex].Gamertag);
                    if (isReady)
                    {
                        AvatarAnimationPreset preset = AvatarAnimationPreset.Idle1;
                        // A new animation is built only when the wanted preset changes, so a ready
                        // avatar keeps playing Idle1 instead of restarting it every frame.
                        if (aCard.lastPreset != preset)
                        {
                            aCard.AvatarAnimation = new AvatarAnimation(preset);
                            aCard.lastPreset = preset;
                        }
                    }
                    else
                    {
                        AvatarAnimationPreset preset;
                        // A not-ready avatar returns to the still pose for its body type, which is
                        // the same pose Initialize starts with.
                        if (aCard.AvatarDescription.BodyType == AvatarBodyType.Male)
                            preset = AvatarAnimationPreset.StayStill;
                        else
                            preset = AvatarAnimationPreset.StayStillFemale;
                        if (aCard.lastPreset != preset)
                        {
                            aCard.AvatarAnimation = new AvatarAnimation(preset);
                            aCard.lastPreset = preset;
                        }
                    }
                    // Rendering happens here rather than in Draw, so each card's texture is
                    // finished before Draw places it.
                    aCard.Update(gameTime, this.ScreenManager.GraphicsDevice, isReady, ref spriteBatch);
                }//foreach
            }
        }

        #region Handle Input
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Listen for input from the players
            for (int i = 0; i < 4; i++)
            {
                // Every controller slot is polled, signed in or not, so an unused controller can
                // press A to open sign-in.
                HandlePlayerInput(input, (PlayerIndex)i);
            }
        }//function

        /// <summary>
        /// Allow each player to Kick/Unready
        /// </summary>
        bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            PlayerIndex playerIndex2;
            // Marking ready first removes every existing copy of this gamertag and then appends
            // it, so repeated presses leave a single entry.
            if (input.IsMenuSelect(playerIndex, out playerIndex2))
            {
                // this gamer is ready
                if (SignedInGamer.SignedInGamers[playerIndex] != null)
                {
                    for (int i = 0; i < gamersReady.Count; i++)
                    {
                        if (gamersReady[i] == SignedInGamer.SignedInGamers[playerIndex].Gamertag)
                        {
                            gamersReady.RemoveAt(i);
                            i--;
                        }

                    }
                    gamersReady.Add(SignedInGamer.SignedInGamers[playerIndex].Gamertag);
                }
                else if (!Guide.IsVisible)
                {
                    // if this gamer is not signed in - request sign in
                    Guide.ShowSignIn(1, false);
                }
            }//if

            // this gamer is not ready
            if (input.IsNewButtonPress(Buttons.X, playerIndex, out playerIndex2) &&
                SignedInGamer.SignedInGamers[playerIndex] != null)
            {
                // X removes every copy of this player's tag. The index steps back after each
                // removal so the next entry is not skipped.
                for (int i = 0; i < gamersReady.Count; i++)
                {
                    if (gamersReady[i] == SignedInGamer.SignedInGamers[playerIndex].Gamertag)
                    {
                        gamersReady.RemoveAt(i);
                        i--;
                    }

                }
            }

            // select a region
            if (input.IsNewButtonPress(Buttons.DPadRight, playerIndex, out playerIndex2))
            {
                // D-pad right cycles US, EU, All and back to US, and D-pad left below walks the
                // same cycle backwards. The selection is stored on the ScreenManager, not in this
                // screen.
                switch (this.ScreenManager.SelectedRegion)
                {
                    case Region.US:
                        this.ScreenManager.SelectedRegion = Region.EU;
                        break;
                    case Region.EU:
                        this.ScreenManager.SelectedRegion = Region.All;
                        break;
                    case Region.All:
                        this.ScreenManager.SelectedRegion = Region.US;
                        break;
                }
            }
            if (input.IsNewButtonPress(Buttons.DPadLeft, playerIndex, out playerIndex2))
            {
                switch (this.ScreenManager.SelectedRegion)
                {
                    case Region.US:
                        this.ScreenManager.SelectedRegion = Region.All;
                        break;
                    case Region.EU:
                        this.ScreenManager.SelectedRegion = Region.US;
                        break;
                    case Region.All:
                        this.ScreenManager.SelectedRegion = Region.EU;
                        break;
                }
            }


            // Start the game
            if (input.IsStart(playerIndex, out playerIndex2))
            {
                // check if this gamer is ready
                bool gamerIsReady = false;
                // Start only works for a ready player: the pressing controller's own gamertag must
                // be in gamersReady.
                if (SignedInGamer.SignedInGamers[playerIndex] != null)
                {
                    for (int i = 0; i < gamersReady.Count; i++)
                    {
                        if (gamersReady[i] == SignedInGamer.SignedInGamers[playerIndex].Gamertag)
                        {
                            gamerIsReady = true;
                        }
                    }
                }//if

                // if at least one gamer is ready
                if (gamerIsReady)
                {
                    // clear out blank names
                    for (int i = 0; i < gamersReady.Count; i++)
                    {
                        // Empty tags are dropped before counting, so they cannot push the ready
                        // count up to the signed-in count.
                        if (gamersReady[i].Length == 0)
                        {
                            gamersReady.RemoveAt(i);
                            i--;
                        }
                    }

                    if (gamersReady.Count > 0)
                    {
                        // if not all signed in gamers are ready then remind people
                        // if there is at least one gamer ready
                        if (gamersReady.Count < SignedInGamer.SignedInGamers.Count)
                        {
                            MessageBoxScreen confirmLevelReady =
                                new MessageBoxScreen(Resources.NotAllPlayersReady,
                                    MessageBoxScreen.MsgBoxButtons.YesNo);

                            confirmLevelReady.Accepted += ConfirmPlayMessageBoxAccepted;

                            this.ScreenManager.AddScreen(confirmLevelReady, playerIndex);
                        }
                        else
                        {
                            StartGame(playerIndex);
                        }
                    }//if
                }//if

            }

            // Exit login screen
            if (input.IsMenuCancel(playerIndex, out playerIndex2))
            {
                // Cancel leaves the lobby without starting a game.
                ExitScreen();
            }
            // Every path returns true, and HandleInput ignores the result.
            return true;

        }//private function

        #endregion
        /// <summary>
        /// Draws the login screen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Create a vector to position the screen elements on the screen
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullScreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                SpriteSortMode.Deferred,
                SaveStateMode.SaveState);

            // A full-screen black backdrop is drawn with the blank texture before anything else.
            spriteBatch.Draw(this.ScreenManager.BlankTexture, fullScreen,
                new Color(0, 0, 0));

            // spriteBatch content
            Rectangle destRect = new Rectangle();
            switch (this.ScreenManager.SelectedRegion)
            {
                case Region.US:
                    // Centres the flag in the viewport. For example, a 1280 by 720 viewport and a
                    // 400 by 200 flag give 440, 260. destRect then anchors the arrows and the
                    // label.
                    destRect = new Rectangle(this.ScreenManager.ViewPort.Width / 2 - usFlag.Width / 2, 
                        this.ScreenManager.ViewPort.Height / 2 - usFlag.Height / 2,
                        usFlag.Width, usFlag.Height);
                    spriteBatch.Draw(usFlag, new Vector2(destRect.X, destRect.Y), Color.White);
                    break;
                case Region.EU:
                    destRect = new Rectangle(this.ScreenManager.ViewPort.Width / 2 - euFlag.Width / 2,
                        this.ScreenManager.ViewPort.Height / 2 - euFlag.Height / 2,
                        euFlag.Width, euFlag.Height);
                    spriteBatch.Draw(euFlag, new Vector2(destRect.X, destRect.Y), Color.White);
                    break;
                case Region.All:
                    destRect = new Rectangle(this.ScreenManager.ViewPort.Width / 2 - bothFlags.Width / 2,
                        this.ScreenManager.ViewPort.Height / 2 - bothFlags.Height / 2,
                        bothFlags.Width, bothFlags.Height);
                    spriteBatch.Draw(bothFlags, new Vector2(destRect.X, destRect.Y), Color.White);
                    break;
            }
            // The left arrow's right edge meets the flag's left edge, and the right arrow starts
            // at the flag's right edge. Both are centred vertically on the flag.
            spriteBatch.Draw(dl, new Vector2(destRect.X - dl.Width,
                destRect.Y + ((destRect.Height / 2) - (dl.Height / 2))), Color.White);
            spriteBatch.Draw(dr, new Vector2(destRect.X + destRect.Width,
                destRect.Y + ((destRect.Height / 2) - (dr.Height / 2))), Color.White);

            // The label is the region enum name plus " Questions", for example "EU Questions". It
            // sits right of the right arrow and is centred on the flag's height.
            string selected = ScreenManager.SelectedRegion.ToString() + " Questions";
            spriteBatch.DrawString(this.ScreenManager.Font, selected,
                new Vector2(destRect.X + destRect.Width + dr.Width,
                destRect.Y + destRect.Height / 2 -
                this.ScreenManager.Font.MeasureString(selected).Y / 2)
                , Color.White);

            // Draw each signed in player
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                // is this gamer ready
                bool isReady = IsReady(gamer.Gamertag);
                string ready = Resources.NotReady;
                if (isReady) ready = Resources.Ready;
                // The panel is chosen by the gamer's player index, not by the gamer's order in the
                // list.
                Vector2 pos = playerPosition[(int)gamer.PlayerIndex];
                
                // Find card
                int cardIndex = 0;
                // cardIndex starts at 0, so when no card matches this player the first card's
                // image is used.
                for (int i = 0; i < AvatarCards.Count; i++)
                {
                    if (gamer.PlayerIndex == AvatarCards[i].PlayerIndex)
                    {
                        cardIndex = i;
                        break;
                    }
                }
                // Draw card
                if (AvatarCards[cardIndex].CurrentFrame != null)
                {
                    spriteBatch.Draw(AvatarCards[cardIndex].CurrentFrame, pos, Color.White);
                    // Text moves right by 256 only when an image was drawn. Otherwise it starts at
                    // the panel origin.
                    pos.X += AVATARIMAGEWIDTH;
                }
                // draw gamertag and ready/not ready
                spriteBatch.DrawString(font, (gamer.Gamertag + " " + ready), pos, Color.Yellow);
                
                // Stats for players
                pos += new Vector2(0, font.MeasureString("X").Y);
                // Stats are looked up by gamertag. A player without a record gets only the name
                // line and the button hints.
                currentPlayerStatRecord = ScreenManager.GetPlayerStats(gamer.Gamertag);
                if (currentPlayerStatRecord != null)
                {
                    spriteBatch.DrawString(font, string.Format(Resources.LifeTimeScore,
                        currentPlayerStatRecord.LifeTimeScore.ToString()),
                        pos, Color.Yellow);
                    // Each text line advances by the height of "X" in this font, used as the line
                    // height.
                    pos += new Vector2(0, font.MeasureString("X").Y);
                    spriteBatch.DrawString(font, string.Format(Resources.QuestionsAnswered,
                        (currentPlayerStatRecord.Correct + currentPlayerStatRecord.Incorrect).ToString()),
                        pos, Color.Yellow);
                    pos += new Vector2(0, font.MeasureString("X").Y);
                    // Percent correct is truncated toward zero, e.g. 7 correct of 9 gives 77.7,
                    // shown as 77. With no answers yet it shows 0.
                    spriteBatch.DrawString(font, string.Format(Resources.PercentageCorrect,
                        ((int)(((float)currentPlayerStatRecord.Correct /
                        Math.Max(1f, (float)currentPlayerStatRecord.Correct + (float)currentPlayerStatRecord.Incorrect)) * 100))
                        .ToString()), pos, Color.Yellow);
                    pos += new Vector2(0, font.MeasureString("X").Y);
                }

                // draw current ready/not ready
                if (isReady)
                {
                    // Ready players see the X hint to unready and the Start hint to begin. Others
                    // see the A hint to get ready.
                    ButtonHelper.Draw(ScreenManager.SmallX, Resources.NotReady, spriteBatch,
                    ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right, 
                    pos, font, Color.Yellow, .5f);
                    pos += new Vector2(0, font.MeasureString("X").Y);
                    ButtonHelper.Draw(ScreenManager.SmallStart, Resources.Begin, spriteBatch,
                    ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right,
                    pos, font, Color.Yellow, .25f);
                    pos += new Vector2(0, font.MeasureString("X").Y);
                }
                else
                {
                    ButtonHelper.Draw(ScreenManager.SmallA, Resources.Ready, spriteBatch,
                    ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right, 
                    pos, font, Color.Yellow, .5f);
                    pos += new Vector2(0, font.MeasureString("X").Y);
                }
            }
            // Each open slot shows a join prompt 192 pixels right of its panel origin.
            foreach (int playerSlot in NotSignedInIndexes())
            {
                Vector2 pos = playerPosition[playerSlot];
                pos.X += 192;
                
                ButtonHelper.Draw(ScreenManager.SmallA, Resources.PressToJoin, spriteBatch,
                    ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right, 
                    pos, font, Color.Yellow, .5f);
            }

            // back button
            buttonVector = new Vector2(ScreenManager.OrigTileSafeArea.X +
                ScreenManager.OrigTileSafeArea.Width -
                ScreenManager.SmallA.Width - ScreenManager.Font.MeasureString(Resources.Accept).X - 25,
                ScreenManager.OrigTileSafeArea.Y + ScreenManager.OrigTileSafeArea.Height -
                ScreenManager.SmallA.Height - ScreenManager.SmallB.Height - 25);
            // The net Y is the tile safe area's bottom minus SmallA's height minus 25. X leaves
            // room for SmallA and the measured Accept text.
            buttonVector.Y += ScreenManager.SmallB.Height;
            ButtonHelper.Draw(ScreenManager.SmallB, Resources.Back, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Right, buttonVector, ScreenManager.Font, Color.Red);

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }//function

        /// <summary>
        /// Event handler for when the Ok button is selected.
        /// </summary>
        void ConfirmPlayMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The player who accepted the box becomes the controlling player passed on to
            // LoadingScreen.
            StartGame(e.PlayerIndex);
        }//function

        void StartGame(PlayerIndex pIndex)
        {
            // determine unused ai slots
            int aiCount = 4 - gamersReady.Count;
            // find average percent correct
            float aiPace = 0f;
            foreach (string gamertag in gamersReady)
            {
                Record pRecord = ScreenManager.GetPlayerStats(gamertag);
                if (pRecord != null)
                {
                    // Each ready player adds their own percent correct, e.g. 80 and 50 add up to
                    // 130. A player with no record, or no answers yet, adds nothing but still
                    // counts in the divisor below.
                    aiPace += ((float)pRecord.Correct / Math.Max(1f, (float)(pRecord.Correct + pRecord.Incorrect))) * 100;
                }
            }//foreach
            // Divides by every ready player. For example, 80 and 50 sum to 130 and average 65,
            // while a lone player at 40 averages 40 and the clamp below lifts it to 60.
            aiPace = aiPace / gamersReady.Count;
            // Keeps the pace between MINAI and 100 percent.
            aiPace = MathHelper.Clamp(aiPace, MINAI, 100f);

            // load the game
            if (ScreenManager.GameSettings.AIActive)
            {
                // AI players fill the seats left out of four, so one ready player gives 3 AI. With
                // AI turned off, no AI seats are filled but the same pace is still passed.
                LoadingScreen.Load(this.ScreenManager, true, pIndex,
                    new LocalMultiplayer(numQuestions, gamersReady, aiCount, aiPace));
            }
            else
            {
                LoadingScreen.Load(this.ScreenManager, true, pIndex,
                    new LocalMultiplayer(numQuestions, gamersReady, 0, aiPace));
            }
            
        }//function

        /// <summary>
        /// Returns the player index value of each signed-in gamer, in the order SignedInGamers
        /// lists them.
        /// </summary>
        public List<int> SignedInIndexes()
        {
            List<int> indexes = new List<int>();

            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                indexes.Add((int)gamer.PlayerIndex);

            return indexes;
        }//function

        /// <summary>
        /// Returns the slots 0 to 3 that have no signed-in gamer. For example, gamers on 0 and 2
        /// leave 1 and 3.
        /// </summary>
        public List<int> NotSignedInIndexes()
        {
            List<int> signedIndexes = SignedInIndexes();

            List<int> notSignedIndexes = new List<int>();
            notSignedIndexes.Add(0);
            notSignedIndexes.Add(1);
            notSignedIndexes.Add(2);
            notSignedIndexes.Add(3);
            for (int i = 0; i < notSignedIndexes.Count; i++)
            {
                foreach (int index in signedIndexes)
                {
                    if (index == notSignedIndexes[i])
                    {
                        notSignedIndexes.RemoveAt(i);
                        i--;
                        // Removing the first entry drops i to -1. Leaving the inner loop here
                        // stops the next comparison from reading index -1, and the outer loop's
                        // increment brings i back to 0.
                        if (i < 0)
                            break;//safety
                    }
                }
            }
            return notSignedIndexes;
        }//function

        /// <summary>
        /// An exact, case-sensitive string match against each ready tag.
        /// </summary>
        public bool IsReady(string gamerTag)
        {
            foreach (string gt in gamersReady)
            {
                if (gamerTag == gt)
                    return true;
            }
            return false;
        }//function

        void AddAvatarCard(SignedInGamer gamer)
        {
            AvatarCard avatarCard = new AvatarCard();
            // The description is built from the gamer's avatar data, and the renderer from that
            // description. Both must exist before Initialize runs.
            avatarCard.AvatarDescription = new AvatarDescription(gamer.Avatar.Description);
            avatarCard.AvatarRenderer = new AvatarRenderer(avatarCard.AvatarDescription);
            // Loads the status models through this screen's content manager, so LoadContent must
            // already have created it.
            avatarCard.Initialize(this.ScreenManager.GraphicsDevice, content);
            avatarCard.PlayerIndex = gamer.PlayerIndex;
            // The gamer picture is drawn only when the avatar description is not valid.
            avatarCard.GamerPic = gamer.GetProfile().GamerPicture;
            AvatarCards.Add(avatarCard);
        }//function
    }//class
}//namespace
