/*
 * Declares the texture identifiers, numbered from zero in declaration order and ending in
 * NUM_TEXTURELIST. Without an access modifier, the enum is internal to its assembly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Evade
{
    enum TextureList
    {
        /// <summary>
        /// Values are positional, so inserting or removing an entry shifts the number of every
        /// later identifier.
        /// </summary>
        BLOWFISH1=0,
        BLOWFISH2,
        POWER_SPIKES,
        BLOB1,
        BLOB2,
        CORNER,
        ARROWS,
        CORNER_HI,
        CIRCLE_HI,
        GRADIENT_BAR,
        BOX,
        INVERTED_RING,
        GRADIENT_BOX1,
        GRADIENT_BOX2,
        GRADIENT_BOX3,
        CIRCLE,
        CIRCLE_SOFT,
        GRADIENT_CIRCLE,
        GRADIENT_CIRCLE_HI,
        GRADIENT_CIRCLE_HI2,
        GRADIENT_CIRCLE_DOUBLE,
        UI_FILL,
        UI_OUTLINE,
        LINE_BAR,
        ROUNDED_BAR,
        RING,
        GRADIENT_RING,
        LIGHT_SHAFTS,
        STAR_CIRCLE,
        STAR_GRADIENT,
        ARC_FADED,
        SWIRL,
        ARROW,
        CIRCLE_OPEN1,
        CIRCLE_OPEN2,
        RADIAN_LOGO1,
        RADIAN_LOGO2,
        RADIAN_TITLE1,
        RADIAN_TITLE2,
        BG_FILL1,
        BG_FILL2,
        BUTTON_BACK,
        BUTTON_START,
        BUTTON_A,
        BUTTON_X,
        BUTTON_Y,
        FLUID_TITLE1,
        FLUID_TITLE2,
        FLUID_TITLE3,
        ROCKWALL,
        /// <summary>
        /// The NORMAL_ entries form a contiguous run of values from 50 to 56.
        /// </summary>
        NORMAL_CIRCLE1,
        NORMAL_CIRCLE2,
        NORMAL_RINGS1,
        NORMAL_RINGS2,
        NORMAL_ARROW,
        NORMAL_SWIRL,
        NORMAL_INVERT,
        RAY_BG,
        RAY_FG,
        RAY_FG2,
        /// <summary>
        /// Equals 60, the count of the identifiers above, and moves automatically as entries are
        /// added or removed.
        /// </summary>
        NUM_TEXTURELIST
    };
}
