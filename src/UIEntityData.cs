/*
 * Declares the UI layer order, with back before front, and left, center or right string alignment,
 * each with a count member.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Evade
{
    public enum UILayerTypes
    {
        BACK = 0,
        FRONT,
        NUM_LAYER_TYPES,
    }
    public enum StringOffset
    {
        LEFT =0,
        CENTER,
        RIGHT,
        NUM_STRING_OFFSET_TYPES,
    }
}
