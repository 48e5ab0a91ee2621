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

        /// <summary>
        /// Draws the model scaled, turned about Y and moved to Position, in that order.
        /// </summary>
        public void Draw(Matrix view, Matrix projection)
        {
            Matrix[] transforms = new Matrix[Model.Bones.Count];
            Model.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in Model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transforms[mesh.ParentBone.Index] *
                        Matrix.CreateScale(Scale) *
                        Matrix.CreateRotationY(Rotation) *
                        Matrix.CreateTranslation(Position);
                    effect.View = view;
                    effect.Projection = projection;
                }
                mesh.Draw();
            }
        }//function
    }//class
}//namespace
