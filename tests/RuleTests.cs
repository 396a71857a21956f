/*
 * Checks the level rules by calling Global's and EvadeGame's methods directly on a game that is
 * built but never run, so no update changes state between calls. Timer makes a TIMER element whose
 * anim_state holds a run's time, and CompletionTime takes its id the way a finished run would.
 * level_stats is indexed from zero, so level n's record is level_stats[n - 1].
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Evade.Tests
{
    /// <summary>
    /// The rules the levels rest on, through a constructed (not running) game's own calls.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The HUD timer of a level, holding the time a run took.
        /// </summary>
        static int Timer(Global global, float time)
        {
            // The returned id is how CompletionTime and NewTimeStars find the time.
            int id = global.ui_manager[(int)UILayerTypes.FRONT].CreateUIElement(Vector2.Zero, 7000, UIElementType.TIMER);
            global.ui_manager[(int)UILayerTypes.FRONT].ui_element[id].anim_state = time;
            return id;
        }

        [Fact]
        public void AFinishRecordsTimeAndStarsAndASlowerOneKeepsThePreviousBest()
        {
            using (Play play = new Play(paid: true))
            {
                Global global = play.global;
                // Level 3's goals: 8.0001, 7.0001, 6.501 and 6.251 seconds.
                global.level_num = 3;

                // 7.9 beats slot 0 and the 8.0001 goal but not 7.0001, so two stars; the finish
                // also opens level 4.
                Assert.Equal(2, global.CompletionTime(Timer(global, 7.9f)));
                Assert.Equal(7.9f, global.level_stats[2].best_time);
                Assert.Equal(2, global.level_stats[2].stars);
                Assert.False(global.level_stats[3].locked);

                int slower = Timer(global, 9.5f);
                Assert.Equal(-2, global.CompletionTime(slower));
                Assert.Equal(7.9f, global.level_stats[2].best_time);
                Assert.Equal(2, global.level_stats[2].stars);
                // 9.5 beats only slot 0 and would earn one star, yet the slower run leaves the two
                // recorded stars in place.
                Assert.Equal(1, global.NewTimeStars(slower));

                // 6.3 beats the first three goals but not 6.251, so four stars; 6.0 would beat all
                // five slots.
                Assert.Equal(4, global.CompletionTime(Timer(global, 6.3f)));
                Assert.Equal(6.3f, global.level_stats[2].best_time);
                Assert.Equal(5, global.level_stats[2].NewTimeStars(6.0f));
                // Each CompletionTime call counts a try, the slower one included.
                Assert.Equal(3, global.level_stats[2].completions);
            }
        }

        [Fact]
        public void SkipIsOfferedOnlyAfterFiveStarlessTriesWithTheNextLevelLocked()
        {
            using (Play play = new Play(paid: true))
            {
                Global global = play.global;
                global.level_num = 3;
                for (int i = 0; i < 4; i++)
                    global.level_stats[2].AddDeath();
                // Four tries are one short of the five a skip needs.
                Assert.False(play.game.CanSkipLevel(3));

                global.level_stats[2].AddDeath();
                Assert.True(play.game.CanSkipLevel(3));

                // An already open next level rules the skip out.
                global.level_stats[3].locked = false;
                Assert.False(play.game.CanSkipLevel(3));
                global.level_stats[3].locked = true;

                // A 100 second finish still beats slot 0 and earns a star. It also opens level 4,
                // so the lock is put back to show that the star alone now blocks the skip.
                global.CompletionTime(Timer(global, 100f));
                global.level_stats[3].locked = true;
                Assert.False(play.game.CanSkipLevel(3));

                for (int i = 0; i < 5; i++)
                    global.level_stats[29].AddDeath();
                // Five tries on level 30 still bring no skip.
                Assert.False(play.game.CanSkipLevel(30));
            }
        }

        [Fact]
        public void AFullGameOpensLevelOneAndTheNextLevelsByCompletionUpToThirty()
        {
            using (Play play = new Play(paid: true))
            {
                Global global = play.global;
                // In a fresh full game, only level 1 is open among the first fifty.
                Assert.Equal(new[] { 1 }, Enumerable.Range(1, 50).Where(l => !global.level_stats[l - 1].locked));

                global.level_num = 30;
                global.CompletionTime(Timer(global, 50f));
                // Finishing level 30 leaves level 31 locked.
                Assert.True(global.level_stats[30].locked);
            }
        }

        [Fact]
        public void ExtremeLevelsOpenOnceWhenEveryLevelUpToThirtyHasThreeStars()
        {
            using (Play play = new Play(paid: true))
            {
                Global global = play.global;
                for (int i = 0; i < 30; i++)
                    global.level_stats[i].stars = 3;
                // A single level with two stars keeps the extreme levels shut.
                global.level_stats[12].stars = 2;
                Assert.False(play.game.UnlockExtremeLevels());
                Assert.True(global.level_stats[30].locked);

                global.level_stats[12].stars = 5;
                Assert.True(play.game.UnlockExtremeLevels());
                // Levels 31 to 35 open, and a second call returns false.
                Assert.All(Enumerable.Range(30, 5), i => Assert.False(global.level_stats[i].locked));
                Assert.False(play.game.UnlockExtremeLevels());
            }
        }

        [Fact]
        public void TheCompletionMenuCyclesOpenLevelsOrTheDemoLevelsInTrial()
        {
            using (Play trial = new Play())
            {
                trial.global.trial_mode = true;
                // In trial, 2 leads to 3, and 32 wraps back to 2 in either direction.
                Assert.Equal(3, trial.game.NextUnlockedLevel(2));
                Assert.Equal(2, trial.game.NextUnlockedLevel(32));
                Assert.Equal(32, trial.game.PreviousUnlockedLevel(2));
            }
            using (Play full = new Play(paid: true))
            {
                Global global = full.global;
                global.level_stats[1].locked = false;
                global.level_stats[4].locked = false;
                global.level_num = 2;
                // With levels 1, 2 and 5 open, next skips the locked 3 and 4, and both directions
                // wrap past the ends.
                Assert.Equal(5, full.game.NextUnlockedLevel(2));
                Assert.Equal(1, full.game.NextUnlockedLevel(5));
                Assert.Equal(5, full.game.PreviousUnlockedLevel(1));
            }
        }
    }
}
