/*
 * Declares the kinds of controller vibration event, numbered from zero, with NUM_VIBRATION_TYPES
 * equal to 15, the number of kinds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Evade
{
    public enum VibrationType
    {
        MENU_SELECT = 0,
        MENU_PRESS,
        WEAPON_FIRE,
        ENEMY_EXPLODE,
        BOSS_BUILDUP,
        BOSS_EXPLODE,
        CHARGE_START,
        CHARGE_END,
        BLAST_WEAK,
        BLAST_STRONG,
        PLAYER_DAMAGE,
        PLAYER_DEATH,
        POWERUP_PICKUP,
        PLAYER_HEAL,
        WAVE_END,
        /// <summary>
        /// Adding a kind before this member raises the count with it.
        /// </summary>
        NUM_VIBRATION_TYPES,
    }
}
