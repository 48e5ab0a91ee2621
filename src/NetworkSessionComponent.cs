using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace AvatarQuiz
{
    /// <summary>
    /// Owns a NetworkSession: updates it every frame, and disposes it when the session ends or
    /// the component is removed from the game.
    /// </summary>
    public class NetworkSessionComponent : GameComponent
    {
        NetworkSession networkSession;
        /// <summary>
        /// Set by the SessionEnded event, which is raised from inside networkSession.Update. Update
        /// removes the component only after that call has returned.
        /// </summary>
        bool sessionEnded = false;

        #region Initialization

        public NetworkSessionComponent(Game game, NetworkSession networkSession)
            : base(game)
        {
            this.networkSession = networkSession;
            networkSession.SessionEnded += new EventHandler<NetworkSessionEndedEventArgs>(networkSession_SessionEnded);
            // Removal from the game is how this component learns to dispose itself. Dispose
            // unhooks this handler again.
            game.Components.ComponentRemoved += new EventHandler<GameComponentCollectionEventArgs>(Components_ComponentRemoved);
        }//function

        #endregion

        #region Invites

        /// <summary>
        /// Joins an invited session for the signed-in gamers in place of any running session, then
        /// resets the screens to the main menu. When joining fails the reason is shown through the
        /// game's IMessageDisplay.
        /// </summary>
        public static void InviteAccepted(ScreenManager screenManager, InviteAcceptedEventArgs e)
        {
            Game game = screenManager.Game;

            // Works on a copy because removing from game.Components while enumerating it throws.
            // Each removal disposes the old session, so it is gone before the join.
            foreach (IGameComponent component in new System.Collections.Generic.List<IGameComponent>(game.Components))
            {
                if (component is NetworkSessionComponent)
                    game.Components.Remove(component);
            }//foreach

            try
            {
                // JoinInvited can throw, for example when the session cannot be joined. The catch
                // reports this instead of leaving the game without a menu.
                NetworkSession session = NetworkSession.JoinInvited(Gamer.SignedInGamers);
                game.Components.Add(new NetworkSessionComponent(game, session));
            }
            catch (Exception exception)
            {
                // Relies on a MessageDisplayComponent having registered IMessageDisplay. Otherwise
                // GetService returns null.
                IMessageDisplay messageDisplay = (IMessageDisplay)game.Services.GetService(typeof(IMessageDisplay));
                messageDisplay.ShowMessage(Resources.JoinSessionFailed, exception.Message);
            }

            // Runs whether or not the join worked.
            LoadingScreen.Load(screenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }//function

        #endregion

        #region Update

        public override void Update(GameTime gameTime)
        {
            if (networkSession != null)
            {
                networkSession.Update();
                // Removing the component raises ComponentRemoved, which disposes the session.
                if (sessionEnded)
                    Game.Components.Remove(this);
            }
            base.Update(gameTime);
        }//function

        void networkSession_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            sessionEnded = true;
        }//function

        #endregion

        #region Cleanup

        void Components_ComponentRemoved(object sender, GameComponentCollectionEventArgs e)
        {
            if (e.GameComponent == this)
                Dispose();
        }//function

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooked so the game's component collection no longer calls into a disposed
                // component.
                Game.Components.ComponentRemoved -= Components_ComponentRemoved;
                if (networkSession != null)
                {
                    networkSession.Dispose();
                    // Set to null so Update skips the session and a second Dispose does not
                    // dispose it again.
                    networkSession = null;
                }
            }
            base.Dispose(disposing);
        }//function

        #endregion
    }//class
}//namespace
