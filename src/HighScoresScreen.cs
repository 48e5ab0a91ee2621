/*
 * Shows one of two score lists that the ScreenManager supplies as text, fetched again on every
 * Draw. A new press of either shoulder button switches between the lists, and B or Back leaves the
 * screen. An empty list is replaced by the NoScores text. The title and scores fade with
 * TransitionAlpha, while the button prompts are drawn fully opaque.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AvatarQuiz
{
    /// <summary>
    /// Shows the local or the global high score list; LB or RB switches between them, B goes back.
    /// </summary>
    class HighScoresScreen : GameScreen
    {
        /// <summary>
        /// Starts on the local list whenever the screen is constructed; only HandleInput flips it.
        /// </summary>
        bool showGlobal = false;

        public HighScoresScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            PlayerIndex playerIndex;
            // The || stops at the first shoulder press found, so pressing LB and RB in the same
            // frame toggles only once. With a null ControllingPlayer any of the four pads can
            // switch.
            if (input.IsNewButtonPress(Buttons.LeftShoulder, ControllingPlayer, out playerIndex) ||
                input.IsNewButtonPress(Buttons.RightShoulder, ControllingPlayer, out playerIndex))
            {
                showGlobal = !showGlobal;
            }

            // TransitionOffTime is 0.5 s, so ExitScreen only sets IsExiting, and the screen fades
            // for half a second before GameScreen.Update removes it.
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                ExitScreen();
        }//function

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Rectangle safe = ScreenManager.OrigTileSafeArea;
            // The alpha comes from the transition, e.g. TransitionPosition 0.5 gives 255 - 127.5,
            // cast to byte 127.
            Color color = new Color(255, 255, 255, TransitionAlpha);

            string title = showGlobal ? Resources.GlobalHighScores : Resources.LocalHighScores;
            string scores = showGlobal ? ScreenManager.HighScoresGlobal : ScreenManager.HighScoresLocal;
            if (scores.Length == 0)
                scores = Resources.NoScores;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            spriteBatch.DrawString(font, title, new Vector2(safe.X + 100, safe.Y + 60), color);
            spriteBatch.DrawString(font, scores, new Vector2(safe.X + 100, safe.Y + 150), color);

            // The icon row's bottom edge sits on the safe area's bottom; LB is drawn bare and RB
            // with its label follows right after it, so both icons share the one switch prompt.
            Vector2 buttonPos = new Vector2(safe.X + 100, safe.Bottom - ScreenManager.SmallLB.Height);
            spriteBatch.Draw(ScreenManager.SmallLB, buttonPos, Color.White);
            buttonPos.X += ScreenManager.SmallLB.Width;
            ButtonHelper.Draw(ScreenManager.SmallRB, Resources.SwitchList, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Right, buttonPos, font, Color.White);
            // The B prompt starts 400 pixels right of the RB icon's left edge.
            buttonPos.X += 400;
            ButtonHelper.Draw(ScreenManager.SmallB, Resources.Back, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Right, buttonPos, font, Color.White);

            spriteBatch.End();
        }//function
    }//class
}//namespace
