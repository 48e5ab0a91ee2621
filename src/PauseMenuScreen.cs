using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;

namespace AvatarQuiz
{
    /// <summary>
    /// Popup over the game: Resume Game, or Quit Game after a yes/no question, back to the main menu.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        NetworkSession networkSession;

        public PauseMenuScreen(NetworkSession networkSession)
            : base(Resources.Paused)
        {
            this.networkSession = networkSession;

            MenuEntry resumeGameMenuEntry = new MenuEntry(Resources.ResumeGame);
            MenuEntry quitGameMenuEntry = new MenuEntry(Resources.QuitGame);

            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            IsPopup = true;
        }

        #region Handle Input

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox =
                new MessageBoxScreen(Resources.ConfirmQuitGame, MessageBoxScreen.MsgBoxButtons.YesNo);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }//function

        /// <summary>
        /// Leaves any session and goes back to the main menu.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            if (networkSession != null)
                networkSession.Dispose();

            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }//function

        #endregion

        /// <summary>
        /// Darkens the game below the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            base.Draw(gameTime);
        }//function
    }//class
}//namespace
