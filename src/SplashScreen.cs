using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    /// <summary>
    /// The title screen. Loads the saved settings and used questions once the storage device is
    /// ready; then A or Start from any pad goes to the main menu.
    /// </summary>
    class SplashScreen : GameScreen
    {
        public SplashScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Does the start-up loading once, as soon as the storage device has been chosen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            StorageDevice storage = ScreenManager.HighScoreComponent.Storage;
            if (storage != null && !ScreenManager.IsSettingsLoaded)
            {
                ScreenManager.GameSettings.Load(storage, ScreenManager.STORAGECONTAINER);
                ScreenManager.SetMusicVolume(ScreenManager.GameSettings.MusicVolume);
                ScreenManager.SetSFXVolume(ScreenManager.GameSettings.SFXVolume);
                ScreenManager.ButtonConfig = new ButtonConfig(ScreenManager.GameSettings);
                ScreenManager.UsedQuestionIDS.Load(storage, ScreenManager.STORAGECONTAINER);
                ScreenManager.UsedQuestionIDS.MoveToUsed(ScreenManager);
                ScreenManager.IsSettingsLoaded = true;
            }
        }//function

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            PlayerIndex playerIndex;
            if (ScreenManager.IsSettingsLoaded &&
                (input.IsMenuSelect(null, out playerIndex) || input.IsStart(null, out playerIndex)))
            {
                ExitScreen();
                ScreenManager.AddScreen(new MainMenuScreen(), playerIndex);
            }
        }//function

        /// <summary>
        /// Draws the logo, and the Start prompt once the loading is done.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Color color = new Color(255, 255, 255, TransitionAlpha);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            spriteBatch.Draw(ScreenManager.AQCLogo, new Vector2(viewport.Width - ScreenManager.AQCLogo.Width,
                viewport.Height - ScreenManager.AQCLogo.Height) / 2, color);

            if (ScreenManager.IsSettingsLoaded)
            {
                Vector2 position = new Vector2(viewport.Width / 2 - ScreenManager.SmallStart.Width,
                    viewport.TitleSafeArea.Bottom - ScreenManager.SmallStart.Height);
                ButtonHelper.Draw(ScreenManager.SmallStart, Resources.PressStart, spriteBatch, ButtonHelper.TextAlignment.Middle,
                    ButtonHelper.TextPosition.Right, position, ScreenManager.Font, color);
            }

            spriteBatch.End();
        }//function
    }//class
}//namespace
