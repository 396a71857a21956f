/*
 * Declares the particle kinds, numbered from zero, where the lowercase count member equals 11, the
 * number of kinds before it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Evade
{
    public enum ParticleType
    {
        fleck=0,
        pickup,
        spark,
        edge_particle,
        upper_dust,
        rising_dust,
        damage_dot,
        light,
        glow_dot,
        normal_render,
        normal_render2,
        count,
    }
}
