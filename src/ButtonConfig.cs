using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AvatarQuiz
{
    /// <summary>
    /// Where each answer button is drawn: the n-th name in Settings.ButtonConfig takes the n-th
    /// position in Settings.ButtonPositions.
    /// </summary>
    public class ButtonConfig
    {
        Dictionary<Buttons, Vector2> positions = new Dictionary<Buttons, Vector2>();

        public ButtonConfig()
            : this(new Settings())
        {
        }//function

        public ButtonConfig(Settings settings)
        {
            string[] names = settings.ButtonConfig.Split(',');
            string[] places = settings.ButtonPositions.Split('~');

            for (int i = 0; i < names.Length && i < places.Length; i++)
            {
                string[] xy = places[i].Split(',');
                Buttons button = (Buttons)System.Enum.Parse(typeof(Buttons), names[i].Trim(), true);
                positions[button] = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
            }//for
        }//function

        /// <summary>
        /// The button's position, or Vector2.Zero for a button not in the layout.
        /// </summary>
        public Vector2 GetButtonPosition(Buttons button)
        {
            Vector2 position;
            positions.TryGetValue(button, out position);
            return position;
        }//function
    }//class
}//namespace
