/*
 * Holds per-level progress in four parallel arrays, each Global.MAX_LEVELS long, so a level's lock
 * flag, stars, best time and completion count share one index.
 */
using Microsoft.Xna.Framework;

namespace Evade
{

    public class GameSaveData
    {
        public bool[] locked;
        public int[] stars;
        public float[] best_time;
        public int[] completions;

        public GameSaveData()
        {
            locked = new bool[Global.MAX_LEVELS];
            stars = new int[Global.MAX_LEVELS];
            best_time = new float[Global.MAX_LEVELS];
            completions = new int[Global.MAX_LEVELS];
        }

    }
}
