using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;

namespace AvatarQuiz
{
    /// <summary>
    /// The studio audience: rows of random avatars that react to how the contestants did.
    /// Drawn with its own camera.
    /// </summary>
    class Audience
    {
        #region Fields
        const int ROWS = 3;
        const int SEATSPERROW = 8;

        static Random random = new Random();
        static readonly AvatarAnimationPreset[] standing = { AvatarAnimationPreset.Stand0, AvatarAnimationPreset.Stand1,
            AvatarAnimationPreset.Stand2, AvatarAnimationPreset.Stand3, AvatarAnimationPreset.Stand4,
            AvatarAnimationPreset.Stand5, AvatarAnimationPreset.Stand6, AvatarAnimationPreset.Stand7 };

        public List<CrowdAvatar> Avatars = new List<CrowdAvatar>();
        /// <summary>
        /// True while the audience is on screen; the crowd only animates then.
        /// </summary>
        public bool Active;

        GraphicsDevice graphics;
        Camera3D camera = new Camera3D();
        #endregion

        #region Initialization
        public Audience(GraphicsDevice graphics)
        {
            this.graphics = graphics;
            camera.Name = "Audience Camera";
            camera.Position = new Vector3(0f, 2.2f, 7f);
            camera.Target = new Vector3(0f, 0.8f, 0f);
        }//function

        /// <summary>
        /// Seats the crowd: each row a step higher and further back.
        /// </summary>
        public void Initialize()
        {
            for (int row = 0; row < ROWS; row++)
            {
                for (int seat = 0; seat < SEATSPERROW; seat++)
                {
                    // Seats are 0.9 apart and centred on x = 0, so with 8 seats x runs from -3.15
                    // to 3.15. Each row rises 0.5 and steps 1.2 back.
                    Vector3 position = new Vector3((seat - (SEATSPERROW - 1) / 2f) * 0.9f, row * 0.5f, -row * 1.2f);
                    Avatars.Add(new CrowdAvatar(AvatarDescription.CreateRandom(), position));
                }
            }
        }//function

        /// <summary>
        /// Creates each seat's renderer, facing the camera, standing idle.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            // The audience camera never moves, so view and projection are set once here, with the
            // viewport's aspect ratio at load time.
            Matrix view = Matrix.CreateLookAt(camera.Position, camera.Target, camera.Up);
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f),
                graphics.Viewport.AspectRatio, 0.01f, 200f);
            foreach (CrowdAvatar crowd in Avatars)
            {
                crowd.Renderer = new AvatarRenderer(crowd.Description);
                // The half turn about Y comes before the move to the seat, so each avatar turns in
                // place.
                crowd.Renderer.World = Matrix.CreateRotationY(MathHelper.Pi) * Matrix.CreateTranslation(crowd.Position);
                crowd.Renderer.View = view;
                crowd.Renderer.Projection = projection;
                // Each seat picks its own stance so the crowd does not move in step.
                crowd.Animation = new AvatarAnimation(standing[random.Next(standing.Length)]);
            }
        }//function
        #endregion

        #region Update and Draw
        /// <summary>
        /// Cheering when all are right, disappointed when none are, clapping between.
        /// </summary>
        public void SetEmotions(int numCorrect, int total)
        {
            foreach (CrowdAvatar crowd in Avatars)
            {
                bool male = crowd.Description.BodyType == AvatarBodyType.Male;
                AvatarAnimationPreset preset = AvatarAnimationPreset.Clap;
                // All-correct is tested first, so a total of 0 with numCorrect 0 gives Celebrate,
                // not Confused.
                if (numCorrect == total)
                    preset = AvatarAnimationPreset.Celebrate;
                else if (numCorrect == 0)
                    preset = male ? AvatarAnimationPreset.MaleConfused : AvatarAnimationPreset.FemaleConfused;
                crowd.Animation = new AvatarAnimation(preset);
            }
        }//function

        public void Update(GameTime gameTime)
        {
            if (!Active)
                return;
            foreach (CrowdAvatar crowd in Avatars)
                crowd.Animation.Update(gameTime.ElapsedGameTime, true);
        }//function

        public void Draw(GameTime gameTime)
        {
            foreach (CrowdAvatar crowd in Avatars)
                crowd.Renderer.Draw(crowd.Animation.BoneTransforms, crowd.Animation.Expression);
        }//function
        #endregion
    }//class
}//namespace
