/*
 * Holds the state of one reusable obstacle that a pool fills in place. Each Create method
 * overwrites position, colour, alpha, type and the alive flag, and Destroy clears only alive.
 * Circle kinds set size, its square, and a uniform scale of size over 256. Box kinds set box
 * extents, a scale of box over 64, and -1 for size, while corners set both size and box. The
 * non-deco circle creators also ask global to spawn a ring of dots around the blocker, and corners
 * derive a sprite rotation from their corner type.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Evade
{
    public class Blocker
    {
        public int item_num;
        public Vector2 position;
        public float alpha;
        public Color color;
        public Vector2 scale;
        /// <summary>
        /// Width and height for box kinds; for corners, half of size on each axis.
        /// </summary>
        public Vector2 box;
        public float size;
        /// <summary>
        /// Squared radius, kept alongside size; box kinds set both to -1.
        /// </summary>
        public float size_sq;
        public BlockerType type;
        public bool alive;
        public bool enemy;
        public bool horizontal;
        public CornerType corner;
        public float sprite_rotation;
        public Global global;

        public Blocker(Global g)
        {
            global = g;
            alive = false;
        }

        public void Create(Vector2 pos, float sz, int count)
        {
            position = pos;
            size = sz;
            size_sq = sz * sz;

            // Uniform scale of size over 256, e.g. a size of 128 gives 0.5.
            scale = Vector2.One * (sz / 256f);

            alive = true;

            color = global.C_friendly2;
            alpha = 255;

            enemy = false;

            type = BlockerType.CIRCLE;

            // Places count dots on a circle around the same position, whose radius is the blocker
            // size plus SpawnManager.PILL_OFFSET.
            global.SpawnDotCircle(position, size + SpawnManager.PILL_OFFSET, count);
        }

        public void CreateDeco(Vector2 pos, float sz)
        {
            position = pos;
            size = sz;
            size_sq = sz * sz;

            scale = Vector2.One * (sz / 256f);

            alive = true;

            color = global.C_friendly2;
            alpha = 255;

            enemy = false;

            type = BlockerType.DECO_CIRCLE;

        }

        public void CreateDecoBox(Vector2 pos, float x, float y)
        {
            position = pos;
            size = -1;
            size_sq = -1;
            box = Vector2.UnitX * x + Vector2.UnitY * y;
            // Per-axis scale of the extents over 64, e.g. 128 by 32 gives (2, 0.5).
            scale = box / 64f;

            alive = true;

            color = global.C_friendly2;
            alpha = 255;

            enemy = false;

            type = BlockerType.DECO_BOX;
        }

        public void CreateBox(Vector2 pos, float x, float y, bool horiz)
        {
            position = pos;
            size = -1;
            size_sq = -1;
            box = Vector2.UnitX * x + Vector2.UnitY * y;
            scale = box / 64f;

            alive = true;

            color = global.C_friendly2;
            alpha = 255;

            enemy = false;

            type = BlockerType.BOX;
            // Only CreateBox writes horizontal, so other kinds keep whatever value the slot last
            // held.
            horizontal = horiz;
        }

        public void CreateCorner(Vector2 pos, float sz, CornerType c)
        {
            position = pos;
            size = sz;
            size_sq = sz * sz;
            // Half of size per axis, scaled over 256: size 256 gives box (128, 128) and scale 0.5.
            box = Vector2.One * (sz*0.5f);
            scale = box * (1.0f/256.0f);

            alive = true;

            color = global.C_friendly2;
            alpha = 255;

            enemy = false;

            type = BlockerType.CORNER;
            corner = c;
            sprite_rotation = GetCornerRotation(c);
        }

        public void CreateEnemy(Vector2 pos, float sz, int count)
        {
            position = pos;
            size = sz;
            size_sq = sz * sz;

            scale = Vector2.One * (sz / 256f);

            alive = true;

            color = global.C_enemy2;
            alpha = 255;

            enemy = true;

            type = BlockerType.CIRCLE;

            global.SpawnDotCircle(position, size + SpawnManager.PILL_OFFSET, count);
        }

        public void Destroy()
        {
            // Only the flag changes; every other field keeps its value until the next Create call
            // overwrites it.
            alive = false;
        }

        public float GetCornerRotation(CornerType c)
        {
            // Quarter turns in radians: lower right 0, lower left half pi, upper left pi, upper
            // right one and a half pi; unknown values fall back to 0.
            switch (c)
            {
                case CornerType.LOWER_LEFT:
                    return (float)Math.PI / 2.0f;
                case CornerType.LOWER_RIGHT:
                    return 0;
                case CornerType.UPPER_LEFT:
                    return (float)Math.PI;
                case CornerType.UPPER_RIGHT:
                    return (float)Math.PI * 1.5f;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Diagonal direction toward the named corner, with positive Y for the lower corners. It is
        /// the sum of two unit axes, so its length is the square root of two, and unknown values
        /// give zero.
        /// </summary>
        public Vector2 GetCornerOffset(CornerType c)
        {
            switch (c)
            {
                case CornerType.LOWER_LEFT:
                    return (-Vector2.UnitX + Vector2.UnitY);
                case CornerType.LOWER_RIGHT:
                    return (Vector2.UnitX + Vector2.UnitY);
                case CornerType.UPPER_LEFT:
                    return (-Vector2.UnitX - Vector2.UnitY);
                case CornerType.UPPER_RIGHT:
                    return (Vector2.UnitX - Vector2.UnitY);
                default:
                    return (Vector2.Zero);
            }
        }
    }
}
