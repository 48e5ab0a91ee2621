/*
 * Builds the main menu from five entries in a fixed order and routes each entry's Selected event
 * to a handler that stacks the next screen for the pad that made the choice. The two game entries
 * differ only in the question count passed to LoginScreen. Exit, and B or Back through
 * MenuScreen's input handling, both reach OnCancel, which ends the game instead of leaving the
 * menu.
 */
using System;
using Microsoft.Xna.Framework;

namespace AvatarQuiz
{
    /// <summary>
    /// Quick Game, Full Game, High Scores, Options and Exit. B does the same as Exit.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Question counts handed to LoginScreen for the two game lengths.
        /// </summary>
        const int QUICKGAMEQUESTIONS = 10;
        const int FULLGAMEQUESTIONS = 20;

        public MainMenuScreen()
            : base(Resources.MainMenu)
        {
            MenuEntry quickGameEntry = new MenuEntry(Resources.QuickGame);
            MenuEntry fullGameEntry = new MenuEntry(Resources.FullGame);
            MenuEntry highScoresEntry = new MenuEntry(Resources.HighScores);
            MenuEntry optionsEntry = new MenuEntry(Resources.Options);
            MenuEntry exitEntry = new MenuEntry(Resources.Exit);

            quickGameEntry.Selected += QuickGameEntrySelected;
            fullGameEntry.Selected += FullGameEntrySelected;
            highScoresEntry.Selected += HighScoresEntrySelected;
            optionsEntry.Selected += OptionsEntrySelected;
            // MenuScreen's event-shaped OnCancel forwards to the override below, so choosing Exit
            // behaves exactly like pressing B.
            exitEntry.Selected += OnCancel;

            // The order of Add is the order drawn and the order DPadUp and DPadDown step through.
            MenuEntries.Add(quickGameEntry);
            MenuEntries.Add(fullGameEntry);
            MenuEntries.Add(highScoresEntry);
            MenuEntries.Add(optionsEntry);
            MenuEntries.Add(exitEntry);

            // Labels the B prompt Exit, since B here quits instead of going back.
            cancelText = Resources.Exit;
        }

        #region Handle Input

        void QuickGameEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The pad that pressed A is passed to AddScreen as the new screen's controlling
            // player.
            ScreenManager.AddScreen(new LoginScreen(QUICKGAMEQUESTIONS), e.PlayerIndex);
        }//function

        void FullGameEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new LoginScreen(FULLGAMEQUESTIONS), e.PlayerIndex);
        }//function

        void HighScoresEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HighScoresScreen(), e.PlayerIndex);
        }//function

        void OptionsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsScreen(), e.PlayerIndex);
        }//function

        /// <summary>
        /// Exit and B end the game.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.Game.Exit();
        }//function

        #endregion
    }//class
}//namespace
