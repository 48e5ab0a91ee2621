/*
 * Popup that shows a message until the player answers: A raises Accepted, B or Back raises
 * Cancelled, and either then starts the 0.2-second exit. Because IsPopup is set, the screens
 * underneath are not hidden, and Draw darkens them before centring a box sized to the wrapped
 * message plus a row of button prompts. The buttons setting only changes which prompts are drawn;
 * both inputs are handled either way.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// A popup message. A accepts, B or Back cancels; either closes it.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        /// <summary>
        /// The answers the box offers.
        /// </summary>
        public enum MsgBoxButtons
        {
            YesNo,
            Continue,
        }

        /// <summary>
        /// Passed to Text.SplitText together with the font as the width the message is split to.
        /// </summary>
        const int BOXWIDTH = 800;

        string message;
        MsgBoxButtons buttons;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public MessageBoxScreen(string message, MsgBoxButtons buttons)
        {
            this.message = message;
            this.buttons = buttons;

            // Keeps the screens below from being treated as covered, so they stay visible behind
            // the box.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            PlayerIndex playerIndex;
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Handlers run before ExitScreen, so they act while this box is still on the
                // stack.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen();
            }
        }//function

        /// <summary>
        /// Darkens the screens below and draws the box with the message and the A/B answers.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Darkness follows the fade: at full alpha the value is 255 * 2 / 3 = 170, and it
            // falls toward 0 as the box transitions off.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            string text = Text.SplitText(message, BOXWIDTH, font);
            Vector2 textSize = font.MeasureString(text);
            // Centres the text: on a 1280x720 viewport a 600x100 block starts at (340, 310).
            Vector2 textPosition = new Vector2(viewport.Width - textSize.X, viewport.Height - textSize.Y) / 2;
            // The box reaches 32 pixels past the text on every side and grows by the A icon's
            // height for the prompt row.
            Rectangle boxRect = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 32,
                (int)textSize.X + 64, (int)textSize.Y + 64 + ScreenManager.SmallA.Height);
            Color color = new Color(255, 255, 255, TransitionAlpha);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            spriteBatch.Draw(ScreenManager.MessageBox, boxRect, color);
            spriteBatch.DrawString(font, text, textPosition, color);

            // Prompts start 16 pixels below the text, aligned with its left edge.
            Vector2 buttonPos = new Vector2(textPosition.X, textPosition.Y + textSize.Y + 16);
            if (buttons == MsgBoxButtons.YesNo)
            {
                ButtonHelper.Draw(ScreenManager.SmallA, Resources.Yes, spriteBatch, ButtonHelper.TextAlignment.Middle,
                    ButtonHelper.TextPosition.Right, buttonPos, font, color);
                // The No prompt starts half the box width to the right of Yes.
                buttonPos.X += boxRect.Width / 2;
                ButtonHelper.Draw(ScreenManager.SmallB, Resources.No, spriteBatch, ButtonHelper.TextAlignment.Middle,
                    ButtonHelper.TextPosition.Right, buttonPos, font, color);
            }
            else
            {
                // Only the A prompt is shown, though B or Back still cancels in HandleInput.
                ButtonHelper.Draw(ScreenManager.SmallA, Resources.Continue, spriteBatch, ButtonHelper.TextAlignment.Middle,
                    ButtonHelper.TextPosition.Right, buttonPos, font, color);
            }

            spriteBatch.End();
        }//function
    }//class
}//namespace
