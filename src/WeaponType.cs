/*
 * Declares the two weapon kinds, VULCAN and HUNTER, with NUM_WEAPON_TYPES equal to 2.
 */
using System.Resources;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace Evade
{
    public enum WeaponType
    {
        VULCAN = 0,
        HUNTER,
        NUM_WEAPON_TYPES,
    }
}
