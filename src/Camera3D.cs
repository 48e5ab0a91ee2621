using System;
using Microsoft.Xna.Framework;

namespace AvatarQuiz
{
    /// <summary>
    /// A named camera: where it stands, what it looks at and which way is up.
    /// </summary>
    class Camera3D
    {
        public string Name;
        public Vector3 Position;
        public Vector3 Target;
        public Vector3 Up = Vector3.Up;
    }//class
}//namespace
