using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Evade
{
    public enum ParticleType
    {
        EXPLOSION_DOT=0,
        EXPLOSION_BLOB,
        EXPLOSION_RING,
        INVERTED_RING,
        ARC_FADED,
        SWIRL,
        ARROW,
        WATER_DOT,
        LIGHT_BEAMS,
        DISTORTION_BLOB,
        DISTORTION_RING,
        /// <summary>
        /// Equals 11, one per member above, since values run 0 to 10.
        /// </summary>
        NUM_PARTICLE_TYPES,
    }
}
