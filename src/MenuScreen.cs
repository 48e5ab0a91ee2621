/*
 * Base for menu screens: subclasses fill MenuEntries and hook each entry's Selected event, while
 * this class keeps the highlighted index, moves it on new D-pad presses with wrap-around, and on A
 * raises Selected on the highlighted entry. Cancel goes through the virtual OnCancel, which by
 * default exits with the half-second transition; an entry can reach the same path through the
 * event-handler overload. Draw lays out the title, entries and prompts each frame, sliding them
 * sideways while a transition runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// A titled list of entries: DPadUp/DPadDown move, A selects, B or Back cancels.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;
        string menuTitle;
        /// <summary>
        /// The texts shown beside the A and B icons.
        /// </summary>
        protected string selectText = Resources.Select;
        protected string cancelText = Resources.Back;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        protected int SelectedEntry
        {
            get { return selectedEntry; }
        }

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #region Handle Input

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            // Up from the first entry wraps to the last: with five entries, index 0 becomes -1 and
            // then 4.
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Down from the last entry wraps back to index 0.
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;
            // The else means that when A and cancel arrive in the same frame only the selection
            // runs. playerIndex is the pad that pressed, passed on so handlers know who chose.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);
        }//function

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }//function

        /// <summary>
        /// Lets an entry's Selected event cancel the menu.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }//function

        #endregion

        /// <summary>
        /// Draws the title, the entries and the A/B prompts, sliding in and out with the transition.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Rectangle safe = ScreenManager.OrigTileSafeArea;

            Vector2 position = new Vector2(safe.X + 100, safe.Y + 150);
            // Squaring makes the motion slow near the resting place and fast far from it:
            // TransitionPosition 0.5 gives an offset of only 0.25.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            // Coming on, the menu starts up to 256 pixels left of its place and slides right into
            // it; in any other state, including TransitionOff, it moves right by up to 512 pixels.
            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            spriteBatch.DrawString(font, menuTitle, new Vector2(position.X, safe.Y + 60),
                new Color(255, 255, 255, TransitionAlpha));

            // The selected entry is marked and drawn in yellow.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (i == selectedEntry)
                    spriteBatch.DrawString(font, Resources.SelectedMark + menuEntries[i].Text, position,
                        new Color(255, 255, 0, TransitionAlpha));
                else
                    spriteBatch.DrawString(font, menuEntries[i].Text, position, new Color(255, 255, 255, TransitionAlpha));
                // LineSpacing puts each entry one text line below the previous one.
                position.Y += font.LineSpacing;
            }

            // The A and B prompts stay at fixed positions in full white; only the title and
            // entries slide and fade.
            Vector2 buttonPos = new Vector2(safe.X + 100, safe.Bottom - ScreenManager.SmallA.Height);
            ButtonHelper.Draw(ScreenManager.SmallA, selectText, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Right, buttonPos, font, Color.White);
            buttonPos.X += 300;
            ButtonHelper.Draw(ScreenManager.SmallB, cancelText, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Right, buttonPos, font, Color.White);

            spriteBatch.End();
        }//function
    }//class
}//namespace
