using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace AvatarQuiz
{
    /// <summary>
    /// Falling flakes (snow, ticker tape): count models fall and drift, and start again at the
    /// top when they pass the bottom. Nothing moves or shows until IsRunning is set.
    /// </summary>
    public class AnimatedModels
    {
        #region Fields
        const float TOP = 15f;
        const float BOTTOM = -10f;
        const float WIDTH = 30f;
        const float DEPTH = 20f;
        const float DRIFT = 1.5f;
        const float SCALE = 0.05f;

        static Random random = new Random();

        public bool IsRunning;

        int count;
        List<Model> models = new List<Model>();
        Object3D[] flakes;
        float[] fallSpeeds;
        float[] driftPhases;
        #endregion

        #region Initialization
        public AnimatedModels(int count)
        {
            this.count = count;
        }//function

        /// <summary>
        /// Loads the flake models and places the flakes above the top, staggered over one fall,
        /// so they arrive as a stream.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            models.Clear();
            for (int i = 1; i <= 5; i++)
                models.Add(content.Load<Model>(@"Assets\3DModels\particles\flake_" + i));

            flakes = new Object3D[count];
            fallSpeeds = new float[count];
            driftPhases = new float[count];
            for (int i = 0; i < count; i++)
            {
                flakes[i] = new Object3D();
                flakes[i].Model = models[random.Next(models.Count)];
                flakes[i].Scale = SCALE;
                Restart(i);
                flakes[i].Position.Y += (float)random.NextDouble() * (TOP - BOTTOM);
            }
        }//function

        /// <summary>
        /// Puts flake i back at the top at a random place with a new speed.
        /// </summary>
        void Restart(int i)
        {
            flakes[i].Position = new Vector3(((float)random.NextDouble() - 0.5f) * WIDTH, TOP,
                ((float)random.NextDouble() - 0.5f) * DEPTH);
            flakes[i].Rotation = (float)random.NextDouble() * MathHelper.TwoPi;
            fallSpeeds[i] = 1.5f + (float)random.NextDouble() * 2f;
            driftPhases[i] = (float)random.NextDouble() * MathHelper.TwoPi;
        }//function
        #endregion

        #region Update and Draw
        public void Update(GameTime gameTime)
        {
            if (!IsRunning)
                return;
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            for (int i = 0; i < count; i++)
            {
                driftPhases[i] += elapsed;
                flakes[i].Position.Y -= fallSpeeds[i] * elapsed;
                flakes[i].Position.X += (float)Math.Sin(driftPhases[i]) * DRIFT * elapsed;
                flakes[i].Rotation += fallSpeeds[i] * elapsed;
                if (flakes[i].Position.Y < BOTTOM)
                    Restart(i);
            }
        }//function

        public void Draw(GameTime gameTime, Matrix view, Matrix projection)
        {
            if (!IsRunning)
                return;
            foreach (Object3D flake in flakes)
                flake.Draw(view, projection);
        }//function
        #endregion
    }//class
}//namespace
