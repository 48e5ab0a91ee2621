using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// A model placed in the scene. Rotation is about Y, in radians.
    /// </summary>
    public class Object3D
    {
        public Model Model;
        public Vector3 Position;
        public float Rotation;
        public float Scale = 1f;
    }//class
}//namespace
