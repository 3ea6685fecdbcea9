// Stand-in for the console's Microsoft.Xna.Framework.Net (Xbox Live sessions), which MonoGame does
// not have. It is not a network: sessions, gamers and packets are carried between the session
// objects of this one process. Every shared list is used under one lock, since the game's ranking
// thread, the find callback and other threads use it at once.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType { PlayerMatch }

    public enum NetworkSessionState { Lobby, Playing, Ended }

    public enum SendDataOptions { None, ReliableInOrder }

    /// <summary>
    /// Holds no properties in this stub, unlike XNA, whose NetworkSessionProperties carries a set
    /// of nullable integers used to describe and match sessions; BeginFind here ignores the search
    /// properties it is given.
    /// </summary>
    public class NetworkSessionProperties
    {
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
    }

    public class PacketWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;

        public PacketWriter() { writer = new BinaryWriter(stream); }

        public void Write(int value) { writer.Write(value); }

        public void Write(string value) { writer.Write(value); }

        /// <summary>The bytes written so far; the writer is empty afterwards.</summary>
        internal byte[] Take()
        {
            writer.Flush();
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    public class PacketReader
    {
        BinaryReader reader = new BinaryReader(new MemoryStream(new byte[0]));

        public int ReadInt32() { return reader.ReadInt32(); }

        public string ReadString() { return reader.ReadString(); }

        internal void Load(byte[] data) { reader = new BinaryReader(new MemoryStream(data)); }
    }

    /// <summary>A gamer as another session sees it (IsLocal false); each player has one.</summary>
    public class NetworkGamer
    {
        internal LocalNetworkGamer Player;

        public virtual bool IsLocal { get { return false; } }
    }

    public class LocalNetworkGamer : NetworkGamer
    {
        internal readonly NetworkSession Session;
        internal readonly NetworkGamer Remote = new NetworkGamer();
        readonly Queue<KeyValuePair<byte[], NetworkGamer>> inbox = new Queue<KeyValuePair<byte[], NetworkGamer>>();

        internal LocalNetworkGamer(NetworkSession session)
        {
            Session = session;
            Player = this;
            Remote.Player = this;
        }

        public override bool IsLocal { get { return true; } }

        public bool IsDataAvailable
        {
            get { lock (NetworkSession.Sync) { return inbox.Count > 0; } }
        }

        /// <summary>Hands a copy of the writer's bytes to the recipient and empties the writer.</summary>
        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            // Here options is ignored and packets queue in arrival order; a recipient in another
            // hub gets nothing. XNA sends over the network and honours the chosen reliability and
            // ordering.
            byte[] bytes = data.Take();
            lock (NetworkSession.Sync)
            {
                if (recipient.Player.Session.Hub == Session.Hub)
                    recipient.Player.inbox.Enqueue(new KeyValuePair<byte[], NetworkGamer>(bytes, Remote));
            }
        }

        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<byte[], NetworkGamer> packet;
            lock (NetworkSession.Sync) { packet = inbox.Dequeue(); }
            data.Load(packet.Key);
            sender = packet.Value;
            return packet.Key.Length;
        }

        /// <summary>
        /// Does nothing in this stub; in XNA it turns voice chat from this local gamer to
        /// remoteGamer on or off.
        /// </summary>
        public void EnableSendVoice(NetworkGamer remoteGamer, bool enable)
        {
        }
    }

    public class AvailableNetworkSession
    {
        internal readonly SessionHub Hub;

        internal AvailableNetworkSession(SessionHub hub) { Hub = hub; }

        public int CurrentGamerCount { get { lock (NetworkSession.Sync) { return Hub.Members.Count; } } }
    }

    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions) : base(sessions) { }
    }

    /// <summary>The session all its members share; each member is one NetworkSession object.</summary>
    internal class SessionHub
    {
        public int MaxGamers;
        public bool Ended;
        public readonly List<NetworkSession> Members = new List<NetworkSession>();
    }

    public class NetworkSession : IDisposable
    {
        internal static readonly object Sync = new object();
        static readonly List<SessionHub> openHubs = new List<SessionHub>();

        internal SessionHub Hub;
        readonly LocalNetworkGamer me;
        readonly Queue<Action> pendingEvents = new Queue<Action>();
        bool disposed;

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        NetworkSession(SessionHub hub)
        {
            Hub = hub;
            me = new LocalNetworkGamer(this);
            hub.Members.Add(this);
        }

        public bool AllowJoinInProgress { get; set; }

        public NetworkSessionState SessionState { get; private set; }

        public IList<LocalNetworkGamer> LocalGamers { get { return new[] { me }; } }

        public IList<NetworkGamer> RemoteGamers
        {
            get
            {
                lock (Sync)
                {
                    List<NetworkGamer> others = new List<NetworkGamer>();
                    foreach (NetworkSession member in Hub.Members)
                        if (member != this) others.Add(member.me.Remote);
                    return others;
                }
            }
        }

        public static NetworkSession Create(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            lock (Sync)
            {
                SessionHub hub = new SessionHub { MaxGamers = maxGamers };
                openHubs.Add(hub);
                return new NetworkSession(hub);
            }
        }

        /// <summary>Completes on another thread a moment later, as a search does, and then runs the callback.</summary>
        public static IAsyncResult BeginFind(NetworkSessionType sessionType, int maxLocalGamers, NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            // Ignores sessionType and searchProperties, unlike XNA's search, and lists every open
            // hub in this process that still has room.
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            lock (Sync)
            {
                foreach (SessionHub hub in openHubs)
                    if (hub.Members.Count < hub.MaxGamers) found.Add(new AvailableNetworkSession(hub));
            }
            Task<AvailableNetworkSessionCollection> search = Task.Delay(50).ContinueWith((t, state) => new AvailableNetworkSessionCollection(found), asyncState);
            if (callback != null) search.ContinueWith(t => callback(t));
            return search;
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return ((Task<AvailableNetworkSessionCollection>)result).Result;
        }

        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            lock (Sync)
            {
                SessionHub hub = availableSession.Hub;
                if (hub.Ended || hub.Members.Count >= hub.MaxGamers)
                    throw new InvalidOperationException("The session is full or has ended.");
                NetworkSession session = new NetworkSession(hub);
                foreach (NetworkSession member in hub.Members)
                    if (member != session) member.Raise(s => s.GamerJoined, new GamerJoinedEventArgs(session.me.Remote));
                return session;
            }
        }

        public void StartGame() { SessionState = NetworkSessionState.Playing; }

        public void EndGame() { SessionState = NetworkSessionState.Lobby; }

        /// <summary>Raises the events that came since the last call, on the caller's thread.</summary>
        public void Update()
        {
            // Here Update only raises queued events: SendData has already put packets in the
            // inbox, whereas in XNA this is the call that moves network data.
            while (true)
            {
                Action raise;
                lock (Sync)
                {
                    if (disposed || pendingEvents.Count == 0) return;
                    raise = pendingEvents.Dequeue();
                }
                raise();
            }
        }

        /// <summary>Leaves the session. When its creator leaves, the session ends for the others.</summary>
        public void Dispose()
        {
            lock (Sync)
            {
                if (disposed) return;
                disposed = true;
                SessionState = NetworkSessionState.Ended;
                bool isHost = Hub.Members[0] == this;
                Hub.Members.Remove(this);
                if (isHost || Hub.Members.Count == 0)
                {
                    Hub.Ended = true;
                    openHubs.Remove(Hub);
                }
                foreach (NetworkSession member in Hub.Members)
                {
                    if (Hub.Ended) member.Raise(s => s.SessionEnded, new NetworkSessionEndedEventArgs());
                    else member.Raise(s => s.GamerLeft, new GamerLeftEventArgs(me.Remote));
                }
            }
        }

        void Raise<T>(Func<NetworkSession, EventHandler<T>> handler, T args)
        {
            pendingEvents.Enqueue(() => { EventHandler<T> h = handler(this); if (h != null) h(this, args); });
        }
    }
}
