using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// The menu backdrop: the background picture, falling snow and a spinning question mark.
    /// It is never treated as covered, so it keeps drawing under every menu.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        /// <summary>
        /// Question mark spin in radians a second.
        /// </summary>
        const float SPINSPEED = 1f;

        Matrix view;
        Matrix projection;

        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            ScreenManager.SnowFlakes.IsRunning = true;

            view = Matrix.CreateLookAt(new Vector3(0, 0, 5), Vector3.Zero, Vector3.Up);
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f),
                ScreenManager.GraphicsDevice.Viewport.AspectRatio, 1.0f, 10000.0f);
        }//function

        /// <summary>
        /// Passes false for coveredByOtherScreen so the background never hides.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            ScreenManager.SnowFlakes.Update(gameTime);
            ScreenManager.QuestionMark.Rotation += SPINSPEED * (float)gameTime.ElapsedGameTime.TotalSeconds;
        }//function

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            spriteBatch.Draw(ScreenManager.BackgroundTexture, new Rectangle(0, 0, viewport.Width, viewport.Height),
                new Color(255, 255, 255, TransitionAlpha));
            spriteBatch.End();

            ScreenManager.SnowFlakes.Draw(gameTime, view, projection);
            ScreenManager.QuestionMark.Draw(view, projection);
        }//function
    }//class
}//namespace
