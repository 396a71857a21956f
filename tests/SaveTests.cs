/*
 * Checks that progress reaches the save file and is read back by a later start. A paid game goes
 * to the hub, makes nine throttled save calls and then a tenth, plays level 1 and returns to the
 * hub with Y. A second game then starts on the same save folder and must show the same stats and
 * unlock state.
 */
using System.IO;
using Xunit;

namespace Evade.Tests
{
    /// <summary>
    /// Progress saved through the storage device and loaded by the next start, in a full game.
    /// </summary>
    public class SaveTests
    {
        [Fact]
        public void EveryTenthThrottledSaveAndLeavingToTheHubWriteTheSaveThatTheNextStartLoads()
        {
            using (Play first = new Play(paid: true))
            {
                // saved_early starts true, so the assertion fails if its check never runs.
                bool fresh = false, saved_early = true;
                first.ToHub()
                    .Do(() => fresh = first.global.level_stats[0].best_time < 0f && !first.global.level_stats[0].locked && first.global.level_stats[1].locked)
                    .Do(() => { for (int i = 0; i < 9; i++) first.game.MaybeSaveToDevice(); })
                    .Wait(30).Do(() => saved_early = File.Exists(first.SaveFile))
                    .Do(() => first.game.MaybeSaveToDevice())
                    .Until(() => File.Exists(first.SaveFile))
                    .Do(() => first.global.next_level = 1)
                    .Until(() => first.global.level_num == 1 && first.game.sub_state == 2)
                    .CompleteLevel()
                    .Do(() => File.Delete(first.SaveFile))
                    .Press("Y")
                    .Until(() => File.Exists(first.SaveFile) && first.global.level_num == 0).Wait(30)
                    .Run();

                Assert.True(fresh);
                Assert.False(saved_early);
                Stats played = first.global.level_stats[0];
                Assert.True(played.best_time > 0f);

                // Reusing first.saves makes the second start read the file written above.
                using (Play second = new Play(paid: true, save_folder: first.saves))
                {
                    second.ToHub().Run();

                    Stats loaded = second.global.level_stats[0];
                    Assert.Equal(played.best_time, loaded.best_time);
                    Assert.Equal(played.stars, loaded.stars);
                    Assert.Equal(played.completions, loaded.completions);
                    // Completing level 1 has unlocked index 1, level 2, and nothing further.
                    Assert.False(second.global.level_stats[1].locked);
                    Assert.True(second.global.level_stats[2].locked);
                }
            }
        }
    }
}
