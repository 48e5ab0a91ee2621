using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace AvatarQuiz
{
    /// <summary>
    /// One seat in the audience: an avatar, where it sits and what it is doing.
    /// </summary>
    class CrowdAvatar
    {
        public AvatarDescription Description;
        public AvatarRenderer Renderer;
        public AvatarAnimation Animation;
        public Vector3 Position;

        public CrowdAvatar(AvatarDescription description, Vector3 position)
        {
            Description = description;
            Position = position;
        }//function
    }//class
}//namespace
