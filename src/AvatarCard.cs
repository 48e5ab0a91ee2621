/*
 * Renders one player's animated avatar, plus a spinning tick or cross status model, into an
 * offscreen texture that a lobby screen draws as a sprite. Callers assign AvatarDescription and
 * AvatarRenderer, call Initialize once to build the camera, first animation, status models and
 * render target, then call Update every frame. Update redraws the whole target and leaves the
 * finished image in CurrentFrame. The status model reuses the avatar's view and projection, so
 * both are drawn as one scene.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace AvatarQuiz
{
    class AvatarCard
    {
        /// <summary>
        /// Pixel size of the offscreen target that every frame is rendered into.
        /// </summary>
        const int AVATARIMAGEWIDTH = 295;
        const int AVATARIMAGEHEIGHT = 166;

        public AvatarDescription AvatarDescription;
        public AvatarRenderer AvatarRenderer;
        public AvatarAnimation AvatarAnimation;
        public RenderTarget2D RenderTarget;
        public PlayerIndex PlayerIndex;
        public Texture2D CurrentFrame;
        /// <summary>
        /// Records which preset built the current AvatarAnimation, so callers can compare against
        /// it and build a new animation only when the wanted preset changes.
        /// </summary>
        public AvatarAnimationPreset lastPreset;
        public Texture2D GamerPic;
        public Vector3 Rotation = Vector3.Zero;
        public Vector3 Position = Vector3.Zero;
        Model tick,
            cross,
            status;
        /// <summary>
        /// Accumulated Y spin of the status model in radians. It grows by a fixed 0.02 on each
        /// Update call, so the spin speed follows the frame rate, not elapsed time.
        /// </summary>
        float statusYRotations = 0f;
        public AvatarCard()
        {
        }//function

        /// <summary>
        /// Reads AvatarDescription and AvatarRenderer, so both must be assigned before this is
        /// called. The first animation is the still pose for the avatar's body type.
        /// </summary>
        public void Initialize(GraphicsDevice graphics, ContentManager content)
        {
            // Create avatar animation
            if (AvatarDescription.BodyType == AvatarBodyType.Male)
                lastPreset = AvatarAnimationPreset.StayStill;
            else
                lastPreset = AvatarAnimationPreset.StayStillFemale;
            AvatarAnimation = new AvatarAnimation(lastPreset);
            // Set avatar pose
            Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
            // Create a world matrix for the avatar
            AvatarRenderer.World = Matrix.CreateRotationY(Rotation.Y) *
                    Matrix.CreateScale(1.4f);
            // The aspect ratio comes from the device viewport, not from the 295 by 166 render
            // target.
            AvatarRenderer.Projection =
                Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f),
                graphics.Viewport.AspectRatio, 0.01f, 200f);
            // The camera sits 3 units back at height 1.2 and looks straight ahead at the same
            // height.
            AvatarRenderer.View = Matrix.CreateLookAt(new Vector3(0, 1.2f, 3), new Vector3(0, 1.2f, 0), Vector3.Up);

            // Load status models
            tick = content.Load<Model>(@"Assets\3DModels\status\tick");
            cross = content.Load<Model>(@"Assets\3DModels\status\cross");
            // Shows the cross until Update is told the player is ready.
            status = cross;

            PresentationParameters pp = graphics.PresentationParameters;
            // Color format keeps per-pixel alpha for blending onto the lobby. The multisample
            // settings are copied from the back buffer's presentation parameters.
            RenderTarget = new RenderTarget2D(graphics, AVATARIMAGEWIDTH,
                AVATARIMAGEHEIGHT, 1, SurfaceFormat.Color,
                pp.MultiSampleType, pp.MultiSampleQuality);
        }

        /// <summary>
        /// The steps run in this order: advance the animation, bind RenderTarget, draw the avatar,
        /// the optional gamer picture and the status model, restore the back buffer, and only then
        /// read the texture into CurrentFrame.
        /// </summary>
        public void Update(GameTime gameTime, GraphicsDevice graphics, bool ready, ref SpriteBatch spriteBatch)
        {
            // Update the avatar's animation
            AvatarAnimation.Update(gameTime.ElapsedGameTime, true);

            // draw the avatar
            // Enable alpha blending
            graphics.RenderState.AlphaBlendEnable = true;
            graphics.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            // Draw the avatar to a texture
            graphics.SetRenderTarget(0, RenderTarget);
            // A transparent clear leaves every area without an avatar see-through when the frame
            // is later drawn as a sprite.
            graphics.Clear(Color.TransparentBlack);
            AvatarRenderer.Draw(AvatarAnimation.BoneTransforms, AvatarAnimation.Expression);

            // set status ready/notready
            statusYRotations += 0.02f;
            // The model is picked again on every call, so it always matches the latest ready flag
            // passed in.
            if (ready)
                status = tick;
            else
                status = cross;

            // if no valid avatar description - draw gamerpic
            if (!AvatarDescription.IsValid)
            {
                // Only when the avatar description is not valid and a picture exists is the gamer
                // picture drawn into the same target at 100, 0. The status model is still drawn
                // afterwards.
                if (GamerPic != null)
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                        SpriteSortMode.Deferred,
                        SaveStateMode.SaveState);

                    spriteBatch.Draw(GamerPic, new Vector2(100, 0), Color.White);

                    spriteBatch.End();
                }
            }

            // Absolute bone transforms place each mesh relative to the model root before the world
            // transform below is applied.
            Matrix[] transforms = new Matrix[status.Bones.Count];
            status.CopyAbsoluteBoneTransformsTo(transforms);

            // Draw the model. A model can have multiple meshes, so loop.
            foreach (ModelMesh mesh in status.Meshes)
            {
                // This is where the mesh orientation is set, as well 
                // as our camera and projection.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // The matrices apply left to right, so the translation is scaled too. The
                    // offset 25, 70, 10 becomes 0.625, 1.75, 0.25 in scene units, and the model
                    // spins about its own Y axis before it is moved.
                    effect.World = transforms[mesh.ParentBone.Index] * 
                        Matrix.CreateRotationY(statusYRotations) *
                        Matrix.CreateTranslation(new Vector3(25f, 70f, 10f)) *
                        Matrix.CreateScale(0.025f);
                    effect.View = AvatarRenderer.View;
                    effect.Projection = AvatarRenderer.Projection;
                }
                // Draw the mesh, using the effects set above.
                mesh.Draw();
            }

            // Restore the graphics device to render to the backbuffer
            graphics.SetRenderTarget(0, null);

            // Read only after the target is unbound, so the texture holds the completed frame.
            CurrentFrame = RenderTarget.GetTexture();
        }//function
    }//class
}//namespace
