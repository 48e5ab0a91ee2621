using System;
using Microsoft.Xna.Framework;

namespace AvatarQuiz
{
    /// <summary>
    /// Popup explaining the scoring before play starts. Only A, from any pad, closes it.
    /// </summary>
    class ScoringExplainScreen : MessageBoxScreen
    {
        public ScoringExplainScreen()
            : base(Resources.ScoringExplanation, MsgBoxButtons.Continue)
        {
        }

        /// <summary>
        /// A marks the scoring explained, so the game can start.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            PlayerIndex playerIndex;
            if (input.IsMenuSelect(null, out playerIndex))
            {
                ScreenManager.ScoringExplained = true;
                ScreenManager.ScoringActive = false;
                ExitScreen();
            }
        }//function
    }//class
}//namespace
