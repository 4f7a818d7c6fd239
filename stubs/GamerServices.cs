/*
 * Stand-in for Microsoft.Xna.Framework.GamerServices, the console's sign-in, presence and
 * marketplace services, which have no counterpart here. It holds only the members Puzzlez calls.
 * Signing in gives a local profile that is not signed in to Live, so it can never buy, and the
 * game always runs as the unpaid trial.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system guide: sign-in and marketplace.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// Nothing here can buy the game, so it stays the trial.
        /// </summary>
        static bool isTrialMode = true;

        public static bool IsTrialMode
        {
            get { return isTrialMode; }
        }

        /// <summary>
        /// No guide is ever drawn over the game.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Signs a local profile in on each connected pad that has none, up to paneCount of them.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four && paneCount > 0; index++)
            {
                if (Gamer.SignedInGamers[index] == null && GamePad.GetState(index).IsConnected)
                {
                    Gamer.SignedInGamers.SignIn(index);
                    paneCount--;
                }
            }
        }

        /// <summary>
        /// There is one storage device, so the selector chooses it at once.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            IAsyncResult result = Task.FromResult(new StorageDevice());
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>
        /// There is no marketplace; nothing is shown.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag { get; protected set; }
    }

    /// <summary>
    /// The profiles signed in, one slot for each pad.
    /// </summary>
    public class SignedInGamerCollection
    {
        SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
        }

        internal void SignIn(PlayerIndex index)
        {
            gamers[(int)index] = new SignedInGamer("Gamer" + ((int)index + 1));
        }
    }

    public class SignedInGamer : Gamer
    {
        GamerPresence presence = new GamerPresence();
        GamerPrivileges privileges = new GamerPrivileges();

        internal SignedInGamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        /// <summary>
        /// Never raised: a local profile stays signed in until the game ends.
        /// </summary>
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public GamerPresence Presence
        {
            get { return presence; }
        }

        /// <summary>
        /// A local profile is never on Live.
        /// </summary>
        public bool IsSignedInToLive
        {
            get { return false; }
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
        public int PresenceValue { get; set; }
    }

    public enum GamerPresenceMode
    {
        None,
        AtMenu,
        AtTheMenu,
        ChoosingGame,
        ConfiguringSettings,
        DifficultyEasy,
        DifficultyHard,
        DifficultyMedium,
        GameOver,
        InMenus,
        InTrivialSession,
        LocalGame,
        LocalVersus,
        Paused,
        Playing,
        PlayingGame,
        Score,
        SinglePlayer,
        WonTheGame,
    }
}
