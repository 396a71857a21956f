/*
 * Keeps a fixed pool of Blocker objects and hands out slots in order. Every Create method fills
 * the slot at num_blockers, advances the count and returns the slot index, or returns -1 once the
 * pool is full. Slots are not reused one at a time; DestroyAll marks every slot dead and resets
 * the count to zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Evade
{
    public class BlockerManager
    {
        /// <summary>
        /// Read when the pool array is allocated, so the array length is fixed at that moment.
        /// </summary>
        public static int MAX_BLOCKERS = 40;
        /// <summary>
        /// Number of slots handed out since the last DestroyAll, which is also the index the next
        /// Create fills; Blocker.Destroy on a slot does not lower it.
        /// </summary>
        public int num_blockers;
        public Blocker[] blocker;
        public Global global;

        public BlockerManager(Global g)
        {
            global = g;
            // All blockers are allocated up front and reinitialized by the Create methods.
            blocker = new Blocker[MAX_BLOCKERS];

            for (int i = 0; i < MAX_BLOCKERS; i++)
            {
                blocker[i] = new Blocker(global);
            }

        }

        public void DestroyAll()
        {
            for (int i = 0; i < MAX_BLOCKERS; i++)
            {
                blocker[i].alive = false;
            }
            num_blockers = 0;
        }

        public int CreateBlocker(Vector2 pos, float sz, int count)
        {
            if (num_blockers < MAX_BLOCKERS)
            {
                blocker[num_blockers].Create(pos, sz, count);
                num_blockers++;

                // Index of the slot just filled, e.g. 0 for the first blocker after DestroyAll.
                return num_blockers - 1;
            }
            // Pool full: nothing is created and no dot ring is spawned.
            return -1;

        }
        public int CreateBoxBlocker(Vector2 pos, float x, float y, bool horiz)
        {
            if (num_blockers < MAX_BLOCKERS)
            {
                blocker[num_blockers].CreateBox(pos, x, y, horiz);
                num_blockers++;

                return num_blockers - 1;
            }
            return -1;

        }

        public int CreateDecoBlocker(Vector2 pos, float sz)
        {
            if (num_blockers < MAX_BLOCKERS)
            {
                blocker[num_blockers].CreateDeco(pos, sz);
                num_blockers++;

                return num_blockers - 1;
            }
            return -1;

        }

        public int CreateDecoBoxBlocker(Vector2 pos, float x, float y)
        {
            if (num_blockers < MAX_BLOCKERS)
            {
                blocker[num_blockers].CreateDecoBox(pos, x, y);
                num_blockers++;

                return num_blockers - 1;
            }
            return -1;
        }

        public int CreateCornerBlocker(Vector2 pos, float sz, CornerType c)
        {
            if (num_blockers < MAX_BLOCKERS)
            {
                blocker[num_blockers].CreateCorner(pos, sz, c);
                num_blockers++;
                return num_blockers - 1;
            }
            return -1;
        }

        public int CreateEnemyBlocker(Vector2 pos, float sz, int count)
        {
            if (num_blockers < MAX_BLOCKERS)
            {
                blocker[num_blockers].CreateEnemy(pos, sz, count);
                num_blockers++;

                return num_blockers - 1;
            }
            return -1;

        }
    }
}
