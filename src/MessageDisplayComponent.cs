using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// Shows queued messages one after another at the top of the screen, each for a few seconds.
    /// Registers itself as the game's IMessageDisplay service.
    /// </summary>
    public class MessageDisplayComponent : DrawableGameComponent, IMessageDisplay
    {
        const float DISPLAYTIME = 4f;

        Queue<string> messages = new Queue<string>();
        float elapsed = 0f;
        SpriteBatch spriteBatch;
        SpriteFont font;

        #region Initialization

        public MessageDisplayComponent(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(IMessageDisplay), this);
        }//function

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Game.Content.Load<SpriteFont>(@"Assets\fonts\calibri24");
        }//function

        #endregion

        /// <summary>
        /// Queues string.Format(message, parameters).
        /// </summary>
        public void ShowMessage(string message, params object[] parameters)
        {
            messages.Enqueue(string.Format(message, parameters));
        }//function

        #region Update and Draw

        /// <summary>
        /// Times the front message and drops it once it has been shown for DISPLAYTIME seconds.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (messages.Count > 0)
            {
                elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (elapsed >= DISPLAYTIME)
                {
                    messages.Dequeue();
                    elapsed = 0f;
                }
            }//if
            base.Update(gameTime);
        }//function

        public override void Draw(GameTime gameTime)
        {
            if (messages.Count > 0)
            {
                string message = messages.Peek();
                Rectangle safeArea = GraphicsDevice.Viewport.TitleSafeArea;
                Vector2 position = new Vector2(
                    safeArea.X + (safeArea.Width - font.MeasureString(message).X) / 2, safeArea.Y);

                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                spriteBatch.DrawString(font, message, position, Color.White);
                spriteBatch.End();
            }//if
            base.Draw(gameTime);
        }//function

        #endregion
    }//class
}//namespace
