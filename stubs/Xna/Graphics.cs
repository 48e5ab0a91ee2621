// Stand-in for XNA Framework 3.1: graphics. Device state is plain data; drawing does nothing except DrawString,
// which feeds the stand-in's text screen (see StandIn).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat { Unknown = -1, Color = 1 }
    public enum MultiSampleType { None = 0, NonMaskable = 1, TwoSamples = 2, FourSamples = 4 }
    public enum DepthFormat { Unknown = -1, Depth24Stencil8 = 48, Depth24Stencil8Single = 49 }
    [Flags] public enum ClearOptions { Target = 1, DepthBuffer = 2, Stencil = 4 }
    public enum Blend { Zero = 1, One = 2, SourceColor = 4, InverseSourceColor = 8, SourceAlpha = 16, InverseSourceAlpha = 32, DestinationAlpha = 64, InverseDestinationAlpha = 128 }
    public enum SpriteBlendMode { None, AlphaBlend, Additive }
    public enum SpriteSortMode { Deferred, Immediate, Texture, BackToFront, FrontToBack }
    public enum SaveStateMode { None, SaveState }
    [Flags] public enum SpriteEffects { None = 0, FlipHorizontally = 1, FlipVertically = 256 }

    public interface IGraphicsDeviceService { GraphicsDevice GraphicsDevice { get; } }

    public struct Viewport
    {
        public int X, Y, Width, Height;
        public float AspectRatio { get { return (float)Width / (float)Height; } }
        /// <summary>The whole viewport, as on Windows.</summary>
        public Rectangle TitleSafeArea { get { return new Rectangle(X, Y, Width, Height); } }
    }

    public class PresentationParameters
    {
        public MultiSampleType MultiSampleType { get; set; }
        public int MultiSampleQuality { get; set; }
    }

    public class DisplayMode
    {
        internal DisplayMode() { }
        public SurfaceFormat Format { get { return SurfaceFormat.Color; } }
    }

    public class RenderState
    {
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
    }

    public class GraphicsDevice
    {
        Viewport viewport;
        PresentationParameters pp = new PresentationParameters();
        DisplayMode mode = new DisplayMode();
        RenderState renderState = new RenderState();
        internal GraphicsDevice(int width, int height) { Resize(width, height); }
        internal void Resize(int width, int height)
        {
            viewport = new Viewport { Width = width, Height = height };
            DepthStencilBuffer = new DepthStencilBuffer(this, width, height, DepthFormat.Depth24Stencil8, MultiSampleType.None, 0);
        }
        public Viewport Viewport { get { return viewport; } set { viewport = value; } }
        public PresentationParameters PresentationParameters { get { return pp; } }
        public DisplayMode DisplayMode { get { return mode; } }
        public RenderState RenderState { get { return renderState; } }
        public DepthStencilBuffer DepthStencilBuffer { get; set; }
        /// <summary>
        /// Ignored: the device keeps no render target, so RenderTarget2D.GetTexture always gives
        /// the blank texture made with it, whereas XNA gives what was drawn into the target.
        /// </summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget) { }
        public void Clear(Color color) { }
        public void Clear(ClearOptions options, Color color, float depth, int stencil) { }
    }

    public class Texture2D
    {
        int width, height;
        internal Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int Width { get { return width; } }
        public int Height { get { return height; } }
    }

    public class RenderTarget2D
    {
        Texture2D texture;
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format,
            MultiSampleType multiSampleType, int multiSampleQuality)
        {
            texture = new Texture2D(width, height);
        }
        public int Width { get { return texture.Width; } }
        public int Height { get { return texture.Height; } }
        public Texture2D GetTexture() { return texture; }
    }

    public class DepthStencilBuffer
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format,
            MultiSampleType multiSampleType, int multiSampleQuality)
        {
            MultiSampleType = multiSampleType; MultiSampleQuality = multiSampleQuality;
        }
        public MultiSampleType MultiSampleType { get; private set; }
        public int MultiSampleQuality { get; private set; }
        public void Dispose() { }
    }

    /// <summary>Fixed width per character and fixed line height.</summary>
    public class SpriteFont
    {
        internal const float CharWidth = 12f;
        internal SpriteFont() { LineSpacing = 30; }
        public int LineSpacing { get; set; }
        public Vector2 MeasureString(string text)
        {
            if (text.Length == 0) return Vector2.Zero;
            string[] lines = text.Replace("\r", "").Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * CharWidth, lines.Length * LineSpacing);
        }
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice graphicsDevice) { }
        /// <summary>
        /// No batch state is kept, so unlike XNA nothing throws InvalidOperationException for Begin
        /// twice without End, End without Begin, or drawing outside a Begin/End pair.
        /// </summary>
        public void Begin() { }
        public void Begin(SpriteBlendMode blendMode) { }
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { }
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix) { }
        public void End() { }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) { }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color) { }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, SpriteEffects effects, float layerDepth) { }
        public void Draw(Texture2D texture, Vector2 position, Color color) { }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color) { }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth) { }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth) { }
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            StandIn.AddText(spriteFont, text, position, Vector2.One);
        }
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // Color, rotation, effects and layer depth are dropped; the top-left corner is
            // position minus origin times scale, which matches XNA only when rotation is zero,
            // e.g. position (100, 50), origin (10, 5) and scale 2 give (80, 40).
            StandIn.AddText(spriteFont, text, position - origin * scale, new Vector2(scale));
        }
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            StandIn.AddText(spriteFont, text, position - origin * scale, scale);
        }
    }

    public class Effect { }

    public class BasicEffect : Effect
    {
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Texture2D Texture { get; set; }
        public void EnableDefaultLighting() { }
    }

    public sealed class ModelBone
    {
        internal ModelBone(int index) { Index = index; }
        public int Index { get; private set; }
    }

    public sealed class ModelBoneCollection : ReadOnlyCollection<ModelBone> { internal ModelBoneCollection(IList<ModelBone> list) : base(list) { } }
    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh> { internal ModelMeshCollection(IList<ModelMesh> list) : base(list) { } }
    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect> { internal ModelEffectCollection(IList<Effect> list) : base(list) { } }

    public sealed class ModelMesh
    {
        internal ModelMesh(ModelBone parentBone, Effect effect)
        {
            ParentBone = parentBone;
            Effects = new ModelEffectCollection(new Effect[] { effect });
            // A unit sphere at the origin for every placeholder model; XNA computes it from the
            // mesh's vertices.
            BoundingSphere = new BoundingSphere(Vector3.Zero, 1f);
        }
        public ModelBone ParentBone { get; private set; }
        public ModelEffectCollection Effects { get; private set; }
        public BoundingSphere BoundingSphere { get; private set; }
        public void Draw() { }
    }

    /// <summary>The content placeholder: one bone and one mesh whose BasicEffect holds a blank texture.</summary>
    public sealed class Model
    {
        internal Model()
        {
            ModelBone root = new ModelBone(0);
            BasicEffect effect = new BasicEffect { Texture = new Texture2D(Content.ContentManager.TextureSize, Content.ContentManager.TextureSize) };
            Bones = new ModelBoneCollection(new ModelBone[] { root });
            Meshes = new ModelMeshCollection(new ModelMesh[] { new ModelMesh(root, effect) });
        }
        public ModelBoneCollection Bones { get; private set; }
        public ModelMeshCollection Meshes { get; private set; }
        /// <summary>The one bone is the root, with an identity transform.</summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms) { destinationBoneTransforms[0] = Matrix.Identity; }
    }
}
