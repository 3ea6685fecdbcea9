// Stand-in for the console's Microsoft.Xna.Framework.GamerServices (sign-in, the Guide overlay and
// billing), which MonoGame does not have. It is not the console's service: the overlay is a flag,
// sign-in signs in the machine's user at player one, and the game always stays unpaid (trial).
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum NotificationPosition { TopRight }

    public static class Guide
    {
        static bool isTrialMode = true;
        static bool signInRequested;
        static StorageSelection storageSelection;

        /// <summary>Unpaid always; only a test's own call to SetTrialMode changes it.</summary>
        public static bool IsTrialMode { get { return isTrialMode; } }

        /// <summary>Has no effect here: the stand-in answers trial whatever it is set to.</summary>
        public static bool SimulateTrialMode { get; set; }

        public static bool IsVisible { get; private set; }

        public static NotificationPosition NotificationPosition { get; set; }

        internal static void SetTrialMode(bool trial)
        {
            isTrialMode = trial;
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            IsVisible = true;
            signInRequested = true;
        }

        /// <summary>There is no marketplace: the game stays unpaid.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            IsVisible = true;
            storageSelection = new StorageSelection(state);
            return storageSelection;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        /// <summary>Called by GamerServicesDispatcher.Update: what the overlay was asked for is done and it closes.</summary>
        internal static void Update()
        {
            if (signInRequested)
            {
                signInRequested = false;
                SignedInGamer.SignIn(PlayerIndex.One, Environment.UserName);
            }
            if (storageSelection != null)
            {
                storageSelection.Complete();
                storageSelection = null;
            }
            IsVisible = false;
        }

        sealed class StorageSelection : IAsyncResult
        {
            readonly ManualResetEvent done = new ManualResetEvent(false);

            public StorageSelection(object state)
            {
                AsyncState = state;
            }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return done; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get; private set; }

            public void Complete()
            {
                IsCompleted = true;
                done.Set();
            }
        }
    }

    public static class GamerServicesDispatcher
    {
        public static IntPtr WindowHandle { get; set; }

        public static void Initialize(IServiceProvider services)
        {
        }

        public static void Update()
        {
            Guide.Update();
        }
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions { get; internal set; }
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class Gamer
    {
        static readonly List<SignedInGamer> signedIn = new List<SignedInGamer>();

        public string Gamertag { get; internal set; }

        /// <summary>A copy taken under a lock, so the ranking thread can walk it while sign-in changes.</summary>
        public static SignedInGamer[] SignedInGamers
        {
            get { lock (signedIn) { return signedIn.ToArray(); } }
        }

        internal static void Add(SignedInGamer gamer)
        {
            lock (signedIn) { signedIn.Add(gamer); }
        }

        internal static SignedInGamer Remove(PlayerIndex index)
        {
            lock (signedIn)
            {
                SignedInGamer gamer = signedIn.Find(g => g.PlayerIndex == index);
                signedIn.Remove(gamer);
                return gamer;
            }
        }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPrivileges Privileges { get; private set; }
        public bool IsSignedInToLive { get; private set; }

        internal static void SignIn(PlayerIndex index, string gamertag)
        {
            SignedInGamer gamer = new SignedInGamer();
            gamer.Gamertag = gamertag;
            gamer.PlayerIndex = index;
            gamer.IsSignedInToLive = true;
            gamer.Privileges = new GamerPrivileges { AllowOnlineSessions = true, AllowPurchaseContent = true };
            Add(gamer);
        }

        internal static void SignOut(PlayerIndex index)
        {
            SignedInGamer gamer = Remove(index);
            if (gamer != null && SignedOut != null)
                SignedOut(null, new SignedOutEventArgs(gamer));
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }
}
