using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarQuiz
{
    /// <summary>
    /// The question timer: a face with a hand that goes round once as the time runs out.
    /// It stays running at zero until Stop.
    /// </summary>
    class Clock
    {
        #region Fields
        Texture2D face;
        Texture2D hand;
        Texture2D handShadow;
        Vector2 centre;
        int shadowOffset;
        float startTime;
        float timeLeft;
        bool isRunning;
        #endregion

        public bool IsRunning
        {
            get { return isRunning; }
        }

        public Clock(Texture2D face, Texture2D hand, Texture2D handShadow, Vector2 centre, int shadowOffset)
        {
            this.face = face;
            this.hand = hand;
            this.handShadow = handShadow;
            this.centre = centre;
            this.shadowOffset = shadowOffset;
        }//function

        /// <summary>
        /// Sets the time to count down from and resets the hand.
        /// </summary>
        public void ChangeStartTimer(float seconds)
        {
            startTime = seconds;
            timeLeft = seconds;
        }//function

        public void Start()
        {
            isRunning = true;
        }//function

        public void Stop()
        {
            isRunning = false;
        }//function

        public void Update(GameTime gameTime)
        {
            if (!isRunning)
                return;
            timeLeft = Math.Max(0f, timeLeft - (float)gameTime.ElapsedGameTime.TotalSeconds);
        }//function

        /// <summary>
        /// Draws the face, the hand's shadow and the hand, turned by the fraction of time gone.
        /// The hand turns about the middle of its bottom edge. The caller has called Begin.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            float gone = 0f;
            if (startTime > 0)
                gone = (startTime - timeLeft) / startTime;
            float rotation = gone * MathHelper.TwoPi;

            spriteBatch.Draw(face, centre, null, Color.White, 0f,
                new Vector2(face.Width / 2, face.Height / 2), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(handShadow, centre + new Vector2(shadowOffset, shadowOffset), null, Color.White, rotation,
                new Vector2(handShadow.Width / 2, handShadow.Height), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(hand, centre, null, Color.White, rotation,
                new Vector2(hand.Width / 2, hand.Height), 1f, SpriteEffects.None, 0f);
        }//function
    }//class
}//namespace
