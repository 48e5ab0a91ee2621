using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;

namespace AvatarQuiz
{
    /// <summary>
    /// A camera operator: an avatar standing at a TV camera.
    /// </summary>
    class CameraDude
    {
        /// <summary>
        /// Placed at the origin. The constructor without a description leaves Renderer unset until
        /// LoadContent.
        /// </summary>
        public AvatarDude Avatar = new AvatarDude("CameraDude", Vector3.Zero);
        public Object3D Camera = new Object3D();

        public CameraDude()
        {
        }//function

        /// <summary>
        /// Loads the TV camera and gives the operator a random avatar.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            Camera.Model = content.Load<Model>(@"Assets\3DModels\camera\tv_camera");
            Avatar.Description = AvatarDescription.CreateRandom();
            Avatar.Renderer = new AvatarRenderer(Avatar.Description);
            // Set without blending because there is no earlier animation to blend from.
            Avatar.SetNoBlendingAnimation(Avatar.SetJusChillinAnimation());
        }//function

        public void Update(GameTime gameTime, Camera3D camera, float aspectRatio, bool blending)
        {
            Avatar.Update(gameTime, camera, aspectRatio, blending);
        }//function

        public void Draw(GameTime gameTime, Camera3D camera, float aspectRatio, bool blending)
        {
            Avatar.Draw(gameTime, blending);
            // The TV camera uses a 1 to 10000 depth range, unlike the avatar's 0.01 to 200.
            Camera.Draw(Matrix.CreateLookAt(camera.Position, camera.Target, camera.Up),
                Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1.0f, 10000.0f));
        }//function
    }//class
}//namespace
