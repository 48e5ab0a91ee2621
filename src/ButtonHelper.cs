using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// Draws a button icon with its text beside it.
    /// </summary>
    static class ButtonHelper
    {
        /// <summary>
        /// Where the text sits against the icon's height.
        /// </summary>
        public enum TextAlignment
        {
            Top,
            Middle,
            Bottom,
        }

        /// <summary>
        /// Which side of the icon the text is on.
        /// </summary>
        public enum TextPosition
        {
            Left,
            Right,
        }

        public static void Draw(Texture2D button, string text, SpriteBatch spriteBatch, TextAlignment alignment,
            TextPosition textPosition, Vector2 position, SpriteFont font, Color color)
        {
            Draw(button, text, spriteBatch, alignment, textPosition, position, font, color, 1f);
        }//function

        /// <summary>
        /// Draws the icon at position, scaled, and the text on the given side of it, aligned to
        /// the icon's top, middle or bottom.
        /// </summary>
        public static void Draw(Texture2D button, string text, SpriteBatch spriteBatch, TextAlignment alignment,
            TextPosition textPosition, Vector2 position, SpriteFont font, Color color, float scale)
        {
            spriteBatch.Draw(button, position, null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);

            Vector2 iconSize = new Vector2(button.Width, button.Height) * scale;
            Vector2 textSize = font.MeasureString(text);
            Vector2 textPos = position;

            if (textPosition == TextPosition.Right)
                textPos.X += iconSize.X;
            else
                textPos.X -= textSize.X;

            switch (alignment)
            {
                case TextAlignment.Middle:
                    textPos.Y += (iconSize.Y - textSize.Y) / 2;
                    break;
                case TextAlignment.Bottom:
                    textPos.Y += iconSize.Y - textSize.Y;
                    break;
            }

            spriteBatch.DrawString(font, text, textPos, color);
        }//function
    }//class
}//namespace
