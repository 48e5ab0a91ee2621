using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// The two vertical and two horizontal lines that divide the viewport in thirds, for
    /// framing shots.
    /// </summary>
    class RuleOfThirds
    {
        public Rectangle[] Lines = new Rectangle[4];

        public RuleOfThirds(GraphicsDevice graphics)
        {
            Viewport vp = graphics.Viewport;
            Lines[0] = new Rectangle(vp.X + vp.Width / 3, vp.Y, 1, vp.Height);
            Lines[1] = new Rectangle(vp.X + vp.Width * 2 / 3, vp.Y, 1, vp.Height);
            Lines[2] = new Rectangle(vp.X, vp.Y + vp.Height / 3, vp.Width, 1);
            Lines[3] = new Rectangle(vp.X, vp.Y + vp.Height * 2 / 3, vp.Width, 1);
        }//function
    }//class
}//namespace
