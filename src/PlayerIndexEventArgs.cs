using System;
using Microsoft.Xna.Framework;

namespace AvatarQuiz
{
    /// <summary>
    /// Event arguments that say which pad raised the event.
    /// </summary>
    public class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }//class
}//namespace
