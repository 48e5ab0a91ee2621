// Stand-in for XNA Framework 3.1: networking. Xbox LIVE can't be had: joining always fails with
// NetworkNotAvailableException and InviteAccepted is never raised by the stand-in itself.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSessionProperties
    {
        int?[] values = new int?[8];
        public int? this[int index] { get { return values[index]; } set { values[index] = value; } }
        public int Count { get { return values.Length; } }
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        public InviteAcceptedEventArgs(SignedInGamer gamer, bool isCurrentSession) { Gamer = gamer; IsCurrentSession = isCurrentSession; }
        public SignedInGamer Gamer { get; private set; }
        public bool IsCurrentSession { get; private set; }
    }

    public class NetworkException : Exception
    {
        public NetworkException() : base("Xbox LIVE is not available.") { }
    }

    public class NetworkNotAvailableException : NetworkException { }

    public sealed class NetworkSession : IDisposable
    {
        NetworkSession() { }
        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;

        /// <summary>Stand-in hook (not XNA): raises InviteAccepted, so a test can stand in for Xbox LIVE.</summary>
        public static void RaiseInviteAccepted(InviteAcceptedEventArgs e)
        {
            if (InviteAccepted != null) InviteAccepted(null, e);
        }
        internal static void Reset() { InviteAccepted = null; }

        public static NetworkSession JoinInvited(IEnumerable<SignedInGamer> localGamers) { throw new NetworkNotAvailableException(); }
        /// <summary>Never raised: no session is ever made.</summary>
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded { add { } remove { } }
        public bool IsDisposed { get; private set; }
        public void Update() { }
        public void Dispose() { IsDisposed = true; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs { }

    /// <summary>Writes real bytes (a BinaryWriter over memory), as XNA's does.</summary>
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }
    }
}
