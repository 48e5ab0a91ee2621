/*
 * Lets a player change four game settings kept in ScreenManager.GameSettings, each shown as a menu
 * entry. The entries start empty and take their text from the settings in LoadContent and again
 * after every change, so the menu always reads the current values. Input on the options becomes
 * ChangeOption calls that switch on the selected entry's index. Volume changes also go straight to
 * the ScreenManager so they apply while the menu is open, but nothing is saved until the screen is
 * cancelled.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AvatarQuiz
{
    /// <summary>
    /// Computer players and sponsor breaks on/off, sound effects and music volume 0 to 100 in
    /// steps of 10. Leaving saves them.
    /// </summary>
    class OptionsScreen : MenuScreen
    {
        const float VOLUMESTEP = 10;
        /// <summary>
        /// 0 to 100 is eleven steps, so volumes wrap modulo 110.
        /// </summary>
        const float VOLUMERANGE = 110;

        /// <summary>
        /// Kept as fields so SetMenuEntryText can rewrite their text; the order they are added in
        /// fixes the indices ChangeOption switches on.
        /// </summary>
        MenuEntry aiEntry, advertEntry, sfxEntry, musicEntry;

        public OptionsScreen()
            : base(Resources.Options)
        {
            aiEntry = new MenuEntry("");
            advertEntry = new MenuEntry("");
            sfxEntry = new MenuEntry("");
            musicEntry = new MenuEntry("");

            MenuEntries.Add(aiEntry);
            MenuEntries.Add(advertEntry);
            MenuEntries.Add(sfxEntry);
            MenuEntries.Add(musicEntry);

            selectText = Resources.Change;
        }

        public override void LoadContent()
        {
            SetMenuEntryText();
        }//function

        void SetMenuEntryText()
        {
            Settings settings = ScreenManager.GameSettings;
            aiEntry.Text = string.Format(Resources.ComputerPlayers, settings.AIActive ? Resources.On : Resources.Off);
            advertEntry.Text = string.Format(Resources.SponsorBreaks, settings.AdvertActive ? Resources.On : Resources.Off);
            sfxEntry.Text = string.Format(Resources.SoundEffectsVolume, settings.SFXVolume);
            musicEntry.Text = string.Format(Resources.MusicVolume, settings.MusicVolume);
        }//function

        #region Handle Input

        /// <summary>
        /// A or DPadRight steps the selected option up, DPadLeft down; volumes wrap round.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            PlayerIndex playerIndex;
            // Select and DPadRight both step forward; the base menu gets the input only when none
            // of the three presses is new this frame.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex) ||
                input.IsNewButtonPress(Buttons.DPadRight, ControllingPlayer, out playerIndex))
                ChangeOption(1);
            else if (input.IsNewButtonPress(Buttons.DPadLeft, ControllingPlayer, out playerIndex))
                ChangeOption(-1);
            else
                base.HandleInput(input, gameTime);
        }//function

        void ChangeOption(int direction)
        {
            Settings settings = ScreenManager.GameSettings;
            // Indices follow the order the entries were added. The two toggles flip whatever the
            // direction, so left and right do the same there.
            switch (SelectedEntry)
            {
                case 0:
                    settings.AIActive = !settings.AIActive;
                    break;
                case 1:
                    settings.AdvertActive = !settings.AdvertActive;
                    break;
                case 2:
                    settings.SFXVolume = StepVolume(settings.SFXVolume, direction);
                    ScreenManager.SetSFXVolume(settings.SFXVolume);
                    break;
                case 3:
                    settings.MusicVolume = StepVolume(settings.MusicVolume, direction);
                    ScreenManager.SetMusicVolume(settings.MusicVolume);
                    break;
            }
            SetMenuEntryText();
        }//function

        static float StepVolume(float volume, int direction)
        {
            // Adding VOLUMERANGE keeps the dividend from going negative, since % in C# keeps the
            // sign of the left side: stepping down from 0 gives (0 - 10 + 110) % 110 = 100, and
            // stepping up from 100 gives 220 % 110 = 0.
            return (volume + VOLUMESTEP * direction + VOLUMERANGE) % VOLUMERANGE;
        }//function

        /// <summary>
        /// Saves the settings to the storage device and leaves.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.GameSettings.Save(ScreenManager.HighScoreComponent.Storage, ScreenManager.STORAGECONTAINER);
            ExitScreen();
        }//function

        #endregion
    }//class
}//namespace
