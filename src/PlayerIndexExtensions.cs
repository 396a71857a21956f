using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

public static class PlayerIndexExtensions
{
    /// <summary>
    /// False when no gamer is signed in on this pad.
    /// </summary>
    public static bool CanBuyGame(this PlayerIndex player)
    {
        // Get the signed in gamer
        SignedInGamer gamer = Gamer.SignedInGamers[player];

        // Check that they're signed in
        if (gamer == null)
            return false;

        // Return the gamer's permissions
        return gamer.Privileges.AllowPurchaseContent;
    }
}
