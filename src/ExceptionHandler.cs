/*
 * The error screen, run as a game of its own: it loads one font, then each frame clears to black
 * and stacks three texts down from the title-safe corner. These are a red title, the exception's
 * message and an exit prompt, each placed by the height of the one above. Update only polls input
 * and exits on a menu-cancel press.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// A game of its own, run after an unhandled exception: shows the error's message until
    /// B or Back is pressed.
    /// </summary>
    public class ExceptionHandler : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;
        Exception exception;
        InputState input = new InputState();

        public ExceptionHandler(Exception exception)
        {
            this.exception = exception;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>(@"Assets\fonts\calibri24");
        }//function

        protected override void Update(GameTime gameTime)
        {
            PlayerIndex playerIndex;
            input.Update();
            if (input.IsMenuCancel(null, out playerIndex))
                Exit();

            base.Update(gameTime);
        }//function

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // Text starts inside the title-safe area so screens that crop their edges do not cut
            // it off.
            Rectangle safe = GraphicsDevice.Viewport.TitleSafeArea;
            Vector2 position = new Vector2(safe.X, safe.Y);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            spriteBatch.DrawString(font, Resources.ErrorTitle, position, Color.Red);
            // Two line heights leave one blank line between the title and the message.
            position.Y += font.LineSpacing * 2;
            string message = Text.SplitText(exception.Message, safe.Width, font);
            spriteBatch.DrawString(font, message, position, Color.White);
            // Measuring the message, not adding one LineSpacing, keeps the exit prompt below
            // however many lines the message takes.
            position.Y += font.MeasureString(message).Y + font.LineSpacing;
            spriteBatch.DrawString(font, Resources.ErrorExit, position, Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
        }//function
    }//class
}//namespace
