// Stand-in for Microsoft.Xna.Framework.GamerServices, the Xbox sign-in and store services, which
// MonoGame does not have. There is no store here: the game stays unpaid (in trial) and nobody is
// signed in. Only a test's own call may change either.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// Opens no store; the game stays in trial.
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

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class SignedInGamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        internal readonly Dictionary<PlayerIndex, SignedInGamer> gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        /// <summary>
        /// Null where no gamer is signed in on that pad.
        /// </summary>
        public SignedInGamer this[PlayerIndex player]
        {
            get { return gamers.TryGetValue(player, out SignedInGamer gamer) ? gamer : null; }
        }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }
}
