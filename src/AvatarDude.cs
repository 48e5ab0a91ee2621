using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace AvatarQuiz
{
    /// <summary>
    /// One avatar on the set: a contestant, a computer player, the host or a camera operator.
    /// Holds the player's scoring fields and plays the avatar's animations.
    /// </summary>
    class AvatarDude
    {
        #region Fields
        /// <summary>
        /// Seconds over which SetBlendedAnimation blends the old bones into the new.
        /// </summary>
        const float BLENDTIME = 0.25f;

        // Each mood is a short list of presets played in turn; AnimationIndex is the place in it.
        static readonly AvatarAnimationPreset[] maleHappy = { AvatarAnimationPreset.Celebrate, AvatarAnimationPreset.MaleLaugh, AvatarAnimationPreset.Clap };
        static readonly AvatarAnimationPreset[] femaleHappy = { AvatarAnimationPreset.Celebrate, AvatarAnimationPreset.FemaleLaugh, AvatarAnimationPreset.Clap };
        static readonly AvatarAnimationPreset[] maleSad = { AvatarAnimationPreset.MaleCry, AvatarAnimationPreset.MaleAngry, AvatarAnimationPreset.MaleConfused };
        static readonly AvatarAnimationPreset[] femaleSad = { AvatarAnimationPreset.FemaleCry, AvatarAnimationPreset.FemaleAngry, AvatarAnimationPreset.FemaleConfused };
        static readonly AvatarAnimationPreset[] maleWaiting = { AvatarAnimationPreset.Stand0, AvatarAnimationPreset.MaleYawn, AvatarAnimationPreset.Stand1 };
        static readonly AvatarAnimationPreset[] femaleWaiting = { AvatarAnimationPreset.Stand4, AvatarAnimationPreset.FemaleYawn, AvatarAnimationPreset.Stand5 };
        static readonly AvatarAnimationPreset[] maleChillin = { AvatarAnimationPreset.Stand2, AvatarAnimationPreset.Idle1, AvatarAnimationPreset.Stand3 };
        static readonly AvatarAnimationPreset[] femaleChillin = { AvatarAnimationPreset.Stand6, AvatarAnimationPreset.Idle1, AvatarAnimationPreset.Stand7 };
        /// <summary>
        /// Made on the first GetMaleShowHost call and shared by every AvatarDude, so every host
        /// gets the same random look for the rest of the run.
        /// </summary>
        static byte[] maleShowHost;

        public string GamerTag;
        public Vector3 Position;
        public Vector3 Rotation = Vector3.Zero;
        public float Scale = 1f;
        public AvatarDescription Description;
        public AvatarRenderer Renderer;
        public bool IsAI;
        public float AILevel;
        /// <summary>
        /// Seconds into a question after which a computer player locks in.
        /// </summary>
        public float AnswerIn;
        public int Score;
        public int PotentialScore;
        public int NumCorrectAnswers;
        public int NumIncorrectAnswers;
        public int CurrentStreakCount;
        public string CurrentAnswer = "";
        public Model ButtonModel;
        public Model StatusModel;
        /// <summary>
        /// Never reset between moods. MoodAnimation wraps it with a modulo, so any non-negative
        /// value stays in range.
        /// </summary>
        public int AnimationIndex;

        AvatarAnimation animation;
        AvatarAnimation oldAnimation;
        Matrix[] blendedBones;
        float blendElapsed;
        AvatarAnimation moodAnimation;
        AvatarAnimationPreset[] moodPresets;
        #endregion

        #region Initialization
        public AvatarDude(string gamerTag, Vector3 position)
        {
            GamerTag = gamerTag;
            Position = position;
        }//function

        public AvatarDude(string gamerTag, Vector3 position, AvatarDescription description)
            : this(gamerTag, position)
        {
            Description = description;
            Renderer = new AvatarRenderer(description);
        }//function

        public AvatarDude(string gamerTag, Vector3 position, AvatarDescription description, bool isAI, float aiLevel)
            : this(gamerTag, position, description)
        {
            IsAI = isAI;
            AILevel = aiLevel;
        }//function

        /// <summary>
        /// The description bytes of the male show host, made once.
        /// </summary>
        public byte[] GetMaleShowHost()
        {
            if (maleShowHost == null)
                maleShowHost = AvatarDescription.CreateRandom(AvatarBodyType.Male).Description;
            return maleShowHost;
        }//function
        #endregion

        #region Animation
        public void SetNoBlendingAnimation(AvatarAnimation newAnimation)
        {
            animation = newAnimation;
            // Clearing oldAnimation ends any blend in progress, so Draw uses the new bones at
            // once.
            oldAnimation = null;
        }//function

        /// <summary>
        /// Plays newAnimation, blending from the current bones over BLENDTIME.
        /// </summary>
        public void SetBlendedAnimation(AvatarAnimation newAnimation)
        {
            oldAnimation = animation;
            animation = newAnimation;
            // On the first call nothing was playing, so there is nothing to blend from and the new
            // animation shows straight away.
            if (oldAnimation == null)
                return;
            blendElapsed = 0f;
            // Sized from the new animation but indexed into both, so the two must have the same
            // bone count.
            blendedBones = new Matrix[animation.BoneTransforms.Count];
            // Fills the buffer with the old pose at once, so a Draw before the next Update shows
            // no jump.
            Blend(0f);
        }//function

        void Blend(float amount)
        {
            for (int i = 0; i < blendedBones.Length; i++)
                blendedBones[i] = Matrix.Lerp(oldAnimation.BoneTransforms[i], animation.BoneTransforms[i], amount);
        }//function

        public AvatarAnimation SetHappyAnimation()
        {
            return MoodAnimation(IsMale() ? maleHappy : femaleHappy);
        }//function

        public AvatarAnimation SetSadAnimation()
        {
            return MoodAnimation(IsMale() ? maleSad : femaleSad);
        }//function

        public AvatarAnimation SetWaitingAnimation()
        {
            return MoodAnimation(IsMale() ? maleWaiting : femaleWaiting);
        }//function

        public AvatarAnimation SetJusChillinAnimation()
        {
            return MoodAnimation(IsMale() ? maleChillin : femaleChillin);
        }//function

        bool IsMale()
        {
            return Description.BodyType == AvatarBodyType.Male;
        }//function

        /// <summary>
        /// The preset at AnimationIndex in the mood's list. Remembered so Update can move the
        /// mood on when it ends.
        /// </summary>
        AvatarAnimation MoodAnimation(AvatarAnimationPreset[] presets)
        {
            moodPresets = presets;
            // The modulo keeps the index in range for any list length. AnimationIndex 4 with three
            // presets picks the second.
            moodAnimation = new AvatarAnimation(presets[AnimationIndex % presets.Length]);
            return moodAnimation;
        }//function
        #endregion

        #region Update and Draw
        public void Update(GameTime gameTime, Camera3D camera, float aspectRatio, bool blending)
        {
            TimeSpan elapsed = gameTime.ElapsedGameTime;
            // Tested before Update because looping wraps CurrentPosition back to the start, after
            // which the end can no longer be seen.
            bool ended = animation.CurrentPosition + elapsed >= animation.Length;
            animation.Update(elapsed, true);
            // A mood plays its presets in turn; any other animation loops.
            if (ended && animation == moodAnimation)
            {
                // Moves to the next preset of the same mood. A new AvatarAnimation starts from its
                // beginning.
                AnimationIndex++;
                if (blending)
                    SetBlendedAnimation(MoodAnimation(moodPresets));
                else
                    SetNoBlendingAnimation(MoodAnimation(moodPresets));
            }
            else if (oldAnimation != null)
            {
                blendElapsed += (float)elapsed.TotalSeconds;
                // With blending off, or once the blend time is reached, the blend ends and Draw
                // switches to the live bones.
                if (!blending || blendElapsed >= BLENDTIME)
                    oldAnimation = null;
                else
                {
                    oldAnimation.Update(elapsed, true);
                    // The blend amount is the fraction of BLENDTIME gone, so 0.1 s in gives 0.4.
                    Blend(blendElapsed / BLENDTIME);
                }
            }

            // Scale comes last, as in LocalMultiplayer's DrawModel, so it also scales Position.
            Renderer.World = Matrix.CreateRotationY(Rotation.Y) *
                Matrix.CreateTranslation(Position) * Matrix.CreateScale(Scale);
            Renderer.View = Matrix.CreateLookAt(camera.Position, camera.Target, camera.Up);
            Renderer.Projection = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(45.0f), aspectRatio, 0.01f, 200f);
        }//function

        public void Draw(GameTime gameTime, bool blending)
        {
            IList<Matrix> bones = animation.BoneTransforms;
            // Blended bones are used only while a blend is in progress and the caller asks for
            // them.
            if (blending && oldAnimation != null)
                bones = blendedBones;
            Renderer.Draw(bones, animation.Expression);
        }//function
        #endregion
    }//class
}//namespace
