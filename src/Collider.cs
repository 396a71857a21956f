/*
 * Declares enums for blocker shapes, corner orientations and camera shake kinds, each ending in a
 * count member.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Evade
{
    public enum BlockerType
    {
        CIRCLE = 0,
        CORNER,
        BOX,
        DECO_CIRCLE,
        DECO_BOX,
        /// <summary>
        /// Pinned to 5, the count of the members above, so adding a blocker type needs this changed
        /// too.
        /// </summary>
        NUM_BLOCKER_TYPES = 5,
    }

    public enum CornerType
    {
        LOWER_LEFT = 0,
        LOWER_RIGHT,
        UPPER_LEFT,
        UPPER_RIGHT,
        NUM_CORNER_TYPES,
    }

    public enum CameraShakeType
    {
        PLAYER_HIT = 0,
        BIG_EXPLOSION,
        WARP_LR,
        WARP_UD,
        NUM_CAMERA_SHAKE_TYPES,
    }
}
