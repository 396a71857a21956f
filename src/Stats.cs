namespace Evade
{
    /// <summary>
    /// One level's record: lock state, best time, stars earned and tries. It is a struct, so
    /// Initialize runs on the level_stats array elements in place.
    /// </summary>
    public struct Stats
    {
        public bool locked;
        public int stars;
        /// <summary>
        /// Negative until the level is first finished.
        /// </summary>
        public float best_time;
        /// <summary>
        /// Counts tries, finished or not; CanSkipLevel reads it.
        /// </summary>
        public int completions;
        /// <summary>
        /// Slot 0 is beaten by any finish, slots 1..4 are the level's goal times, loosest first.
        /// </summary>
        public float[] star_times;

        public void Initialize()
        {
            stars = 0;
            best_time = -1f;
            completions = 0;
            star_times = new float[5];
        }

        /// <summary>
        /// The stars a run of this time earns: one per star time it beats.
        /// </summary>
        public int NewTimeStars(float time)
        {
            int new_stars = 0;
            for (int i = 0; i < star_times.Length; i++)
            {
                if (time < star_times[i])
                {
                    new_stars = i + 1;
                }
            }
            return new_stars;
        }

        /// <summary>
        /// Records a finished run. A new best time updates the best time and stars and returns the
        /// stars; a slower run returns -2.
        /// </summary>
        public int AddNewTime(float time)
        {
            completions++;
            if (best_time >= 0f && time >= best_time)
            {
                return -2;
            }
            best_time = time;
            stars = NewTimeStars(time);
            return stars;
        }

        public void AddDeath()
        {
            completions++;
        }
    }
}
