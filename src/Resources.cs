/*
 * Holds the display text as constant strings grouped by screen. Strings with {0} or {1} are format
 * patterns that callers fill through string.Format, as the options menu does for its labels and
 * ShowMessage does for the join error, so each placeholder must keep its number.
 */
using System;

namespace AvatarQuiz
{
    /// <summary>
    /// Every string the screens show. Button prompts are drawn beside the button's icon.
    /// </summary>
    static class Resources
    {
        #region Lobby

        public const string NotAllPlayersReady = "Not all players are ready. Start the game anyway?";
        public const string Ready = "Ready";
        public const string NotReady = "Not Ready";
        /// <summary>
        /// The {0} in these three takes one number each; in PercentageCorrect the % after it is
        /// printed as is.
        /// </summary>
        public const string LifeTimeScore = "Lifetime Score: {0}";
        public const string QuestionsAnswered = "Questions Answered: {0}";
        public const string PercentageCorrect = "Percentage Correct: {0}%";
        public const string Begin = "Begin";
        public const string PressToJoin = "Press to Join";
        public const string Accept = "Accept";
        public const string Back = "Back";

        #endregion

        #region Game

        /// <summary>
        /// {0} is the A icon.
        /// </summary>
        public const string PressToContinue = "Press {0} to continue";
        /// <summary>
        /// {0} is the A icon, {1} first, next or last.
        /// </summary>
        public const string NextQuestion = "Press {0} for the {1} question";
        /// <summary>
        /// By the formula in this text, an answer locked in with 7 seconds left scores 100 x 7 / 14
        /// = 50, and as a fifth right answer in a row it scores 50 + 100 = 150.
        /// </summary>
        public const string ScoringExplanation = "A right answer scores up to 100 points: the faster you lock it in, " +
            "the more it scores (100 x seconds left / 14). From your fifth right answer in a row on, each right " +
            "answer also scores a 100 point bonus. A wrong answer scores nothing and ends your run.";
        public const string Continue = "Continue";

        #endregion

        #region Menus

        /// <summary>
        /// The trailing space keeps the mark apart from whatever text follows it.
        /// </summary>
        public const string SelectedMark = "> ";
        public const string Select = "Select";
        public const string Change = "Change";
        public const string PressStart = "Press Start";
        public const string MainMenu = "Main Menu";
        public const string QuickGame = "Quick Game";
        public const string FullGame = "Full Game";
        public const string HighScores = "High Scores";
        public const string Options = "Options";
        public const string Exit = "Exit";
        public const string LocalHighScores = "High Scores - Local";
        public const string GlobalHighScores = "High Scores - Global";
        public const string NoScores = "No scores yet";
        public const string SwitchList = "Local / Global";
        /// <summary>
        /// These {0} slots take On or Off for the first two and the stored volume, 0 to 100 in
        /// tens, for the volume labels.
        /// </summary>
        public const string ComputerPlayers = "Computer Players: {0}";
        public const string SponsorBreaks = "Sponsor Breaks: {0}";
        public const string SoundEffectsVolume = "Sound Effects Volume: {0}";
        public const string MusicVolume = "Music Volume: {0}";
        public const string On = "On";
        public const string Off = "Off";
        public const string Paused = "Paused";
        public const string ResumeGame = "Resume Game";
        public const string QuitGame = "Quit Game";
        public const string ConfirmQuitGame = "Are you sure you want to quit this game?";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Loading = "Loading...";

        #endregion

        #region Errors

        public const string ErrorTitle = "Sorry, an error has occurred:";
        public const string ErrorExit = "Press B or Back to exit";
        /// <summary>
        /// {0} receives the message of the exception thrown while joining an invited session.
        /// </summary>
        public const string JoinSessionFailed = "Unable to join the session: {0}";

        #endregion
    }//class
}//namespace
