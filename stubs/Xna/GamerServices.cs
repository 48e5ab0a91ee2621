// Stand-in for XNA Framework 3.1: gamer services (sign-in, Guide, avatars). Nobody is signed in at start;
// Guide.ShowSignIn signs a Gold gamer "Player N" in on the lowest free pad N, with a valid avatar (male on pads
// 1 and 3, female on 2 and 4). Sign-ins and sign-outs take effect, with their events, at the next
// GamerServicesComponent update, as XNA's dispatcher does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
        public override void Update(GameTime gameTime) { SignedInGamer.Dispatch(); }
    }

    public sealed class GamerPrivileges
    {
        internal GamerPrivileges() { }
        /// <summary>
        /// Always true here; in XNA it follows the account's privileges, which can forbid online
        /// sessions.
        /// </summary>
        public bool AllowOnlineSessions { get { return true; } }
    }

    public sealed class GamerProfile
    {
        internal GamerProfile() { }
        public Texture2D GamerPicture { get; internal set; }
    }

    public abstract class Gamer
    {
        string gamertag;
        GamerProfile profile = new GamerProfile { GamerPicture = new Texture2D(Content.ContentManager.TextureSize, Content.ContentManager.TextureSize) };
        internal Gamer(string gamertag) { this.gamertag = gamertag; }
        public string Gamertag { get { return gamertag; } }
        public object Tag { get; set; }
        public static SignedInGamerCollection SignedInGamers { get { return SignedInGamer.collection; } }
        public GamerProfile GetProfile() { return profile; }
    }

    public sealed class SignedInGamer : Gamer
    {
        static List<SignedInGamer> gamers = new List<SignedInGamer>();
        internal static SignedInGamerCollection collection = new SignedInGamerCollection(gamers);
        /// <summary>Pending requests: null signs a gamer in, a pad signs that pad's gamer out.</summary>
        static Queue<PlayerIndex?> pending = new Queue<PlayerIndex?>();
        GamerPrivileges privileges = new GamerPrivileges();
        AvatarDescription avatar;

        SignedInGamer(PlayerIndex pad) : base("Player " + ((int)pad + 1))
        {
            PlayerIndex = pad;
            avatar = AvatarDescription.Make((int)pad % 2 == 0 ? AvatarBodyType.Male : AvatarBodyType.Female, 128);
        }
        public PlayerIndex PlayerIndex { get; private set; }
        public bool IsGuest { get { return false; } }
        public GamerPrivileges Privileges { get { return privileges; } }
        public AvatarDescription Avatar { get { return avatar; } }
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        internal static void Request(PlayerIndex? signOutPad) { lock (pending) pending.Enqueue(signOutPad); }

        internal static void Dispatch()
        {
            while (true)
            {
                PlayerIndex? request;
                lock (pending) { if (pending.Count == 0) return; request = pending.Dequeue(); }
                if (request == null)
                {
                    for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
                    {
                        if (collection[pad] != null) continue;
                        SignedInGamer gamer = new SignedInGamer(pad);
                        gamers.Insert(Slot(pad), gamer);
                        if (SignedIn != null) SignedIn(null, new SignedInEventArgs(gamer));
                        break;
                    }
                }
                else
                {
                    SignedInGamer gamer = collection[request.Value];
                    if (gamer == null) continue;
                    gamers.Remove(gamer);
                    if (SignedOut != null) SignedOut(null, new SignedOutEventArgs(gamer));
                }
            }
        }

        /// <summary>Keeps the collection in pad order.</summary>
        static int Slot(PlayerIndex pad)
        {
            int i = 0;
            while (i < gamers.Count && gamers[i].PlayerIndex < pad) i++;
            return i;
        }

        internal static void Reset()
        {
            lock (pending) pending.Clear();
            gamers.Clear();
            SignedIn = null;
            SignedOut = null;
        }
    }

    public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> list) : base(list) { }
        /// <summary>The gamer on that pad, or null when nobody is signed in there.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer g in this) if (g.PlayerIndex == index) return g;
                return null;
            }
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; private set; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; private set; }
    }

    public static class Guide
    {
        /// <summary>
        /// Always false, even right after ShowSignIn; in XNA it stays true while the Guide is on
        /// screen.
        /// </summary>
        public static bool IsVisible { get { return false; } }
        /// <summary>
        /// Both arguments are ignored, and one call queues a single sign-in; in XNA the Guide shows
        /// paneCount sign-in panes and waits for the players.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly) { SignedInGamer.Request(null); }

        /// <summary>Completes at once: the callback runs before this returns.</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            // No selector is shown; in XNA the callback runs only after the player has picked a
            // device or closed the selector.
            Completed result = new Completed(state);
            if (callback != null) callback(result);
            return result;
        }
        /// <summary>
        /// Never null here; in XNA it gives null when the player closes the selector without
        /// choosing a device.
        /// </summary>
        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result) { return new StorageDevice(); }

        sealed class Completed : IAsyncResult
        {
            object state;
            public Completed(object state) { this.state = state; }
            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public enum AvatarBodyType { Female, Male }

    /// <summary>
    /// 1021 bytes as in XNA; here byte 0 holds the body type and byte 1 the height (0 to 255 for 0.8 to 1.2).
    /// A description of another length is not valid.
    /// </summary>
    public class AvatarDescription
    {
        const int Size = 1021;
        static Random random = new Random();
        byte[] data;
        public AvatarDescription(byte[] data) { this.data = (byte[])data.Clone(); }
        public byte[] Description { get { return (byte[])data.Clone(); } }
        public bool IsValid { get { return data.Length == Size; } }
        public AvatarBodyType BodyType { get { return data.Length > 0 && data[0] == (byte)AvatarBodyType.Male ? AvatarBodyType.Male : AvatarBodyType.Female; } }
        public float Height { get { return data.Length > 1 ? 0.8f + data[1] * 0.4f / 255f : 1f; } }
        public static AvatarDescription CreateRandom()
        {
            return CreateRandom(random.Next(2) == 0 ? AvatarBodyType.Female : AvatarBodyType.Male);
        }
        public static AvatarDescription CreateRandom(AvatarBodyType bodyType) { return Make(bodyType, (byte)random.Next(256)); }
        internal static AvatarDescription Make(AvatarBodyType bodyType, byte height)
        {
            byte[] d = new byte[Size];
            d[0] = (byte)bodyType;
            d[1] = height;
            return new AvatarDescription(d);
        }
    }

    /// <summary>The documented XNA 3.1 presets, then the names this game also uses (Idle1, StayStill, StayStillFemale).</summary>
    public enum AvatarAnimationPreset
    {
        Celebrate, Clap, FemaleAngry, FemaleConfused, FemaleCry, FemaleIdleCheckNails, FemaleIdleFixShoe,
        FemaleIdleLookAround, FemaleIdleShiftWeight, FemaleLaugh, FemaleShocked, FemaleYawn,
        MaleAngry, MaleConfused, MaleCry, MaleIdleCheckHand, MaleIdleLookAround, MaleIdleShiftWeight,
        MaleIdleStretch, MaleLaugh, MaleSurprised, MaleYawn,
        Stand0, Stand1, Stand2, Stand3, Stand4, Stand5, Stand6, Stand7, Wave,
        Idle1, StayStill, StayStillFemale
    }

    /// <summary>Neutral face.</summary>
    public struct AvatarExpression { }

    /// <summary>Loaded at once; drawing does nothing.</summary>
    public class AvatarRenderer
    {
        public AvatarRenderer(AvatarDescription avatarDescription) : this(avatarDescription, true) { }
        public AvatarRenderer(AvatarDescription avatarDescription, bool useLoadingEffect) { World = View = Projection = Matrix.Identity; }
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool IsLoaded { get { return true; } }
        public void Draw(IList<Matrix> bones, AvatarExpression expression) { }
    }

    /// <summary>Update moves CurrentPosition on and loops over a fixed Length; the 71 bones stay identity.</summary>
    public class AvatarAnimation
    {
        static readonly ReadOnlyCollection<Matrix> bones = new ReadOnlyCollection<Matrix>(Identity71());
        static Matrix[] Identity71()
        {
            Matrix[] m = new Matrix[71];
            for (int i = 0; i < m.Length; i++) m[i] = Matrix.Identity;
            return m;
        }
        TimeSpan position;
        public AvatarAnimation(AvatarAnimationPreset animationPreset) { }
        /// <summary>
        /// Four seconds for every preset, since the constructor ignores its argument; in XNA each
        /// preset has its own length.
        /// </summary>
        public TimeSpan Length { get { return TimeSpan.FromSeconds(4); } }
        public TimeSpan CurrentPosition { get { return position; } set { position = value; } }
        public ReadOnlyCollection<Matrix> BoneTransforms { get { return bones; } }
        public AvatarExpression Expression { get { return new AvatarExpression(); } }
        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            position += elapsedAnimationTime;
            if (loop) position = TimeSpan.FromTicks(position.Ticks % Length.Ticks);
            else if (position > Length) position = Length;
        }
    }
}
