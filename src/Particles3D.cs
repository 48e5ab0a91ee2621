/*
 * Keeps a set of short-lived spinning particles in three parallel lists, where index i in models,
 * velocities and ages describes the same particle. ReleaseParticles appends to all three together;
 * Update ages, moves and removes them, and callers draw the live ones through Models.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// A burst of models thrown up from a point; they fall back, spin and expire.
    /// </summary>
    class Particles3D
    {
        #region Fields
        const float LIFETIME = 2f;
        const float GRAVITY = 6f;
        const float SCALE = 0.05f;

        static Random random = new Random();

        List<Object3D> models = new List<Object3D>();
        List<Vector3> velocities = new List<Vector3>();
        List<float> ages = new List<float>();
        #endregion

        /// <summary>
        /// The live particles.
        /// </summary>
        public List<Object3D> Models
        {
            get { return models; }
        }

        /// <summary>
        /// Adds count particles at position, each with a random speed.
        /// </summary>
        public void ReleaseParticles(int count, Vector3 position, Model model)
        {
            for (int i = 0; i < count; i++)
            {
                Object3D particle = new Object3D();
                particle.Model = model;
                particle.Position = position;
                particle.Scale = SCALE;
                particle.Rotation = (float)random.NextDouble() * MathHelper.TwoPi;
                models.Add(particle);
                // Sideways speed is -2 to 2 on X and Z and upward speed 2 to 5, so every particle
                // starts out rising.
                velocities.Add(new Vector3(((float)random.NextDouble() - 0.5f) * 4f,
                    2f + (float)random.NextDouble() * 3f, ((float)random.NextDouble() - 0.5f) * 4f));
                ages.Add(0f);
            }
        }//function

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Walking backwards lets RemoveAt drop a particle without skipping the one after it;
            // the same index is removed from all three lists so they stay aligned.
            for (int i = models.Count - 1; i >= 0; i--)
            {
                ages[i] += elapsed;
                if (ages[i] >= LIFETIME)
                {
                    models.RemoveAt(i);
                    velocities.RemoveAt(i);
                    ages.RemoveAt(i);
                    continue;
                }
                // Velocity changes before position, so each frame moves with the speed after
                // gravity. A particle thrown up at 5 peaks after about 5 / 6 of a second.
                velocities[i] -= new Vector3(0f, GRAVITY * elapsed, 0f);
                models[i].Position += velocities[i] * elapsed;
                models[i].Rotation += 3f * elapsed;
            }
        }//function
    }//class
}//namespace
