// Stand-in for the bloom post-process component, whose shaders cannot be compiled here. It keeps
// the field the game sets and draws nothing.
using Microsoft.Xna.Framework;

namespace Evade
{
    public class BloomComponent : DrawableGameComponent
    {
        public float brightness_overload;

        public BloomComponent(Game game)
            : base(game)
        {
        }
    }
}
