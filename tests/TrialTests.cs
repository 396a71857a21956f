/*
 * Checks the game without purchase. In the hub only the demo levels are open, and picking item 1
 * leaves no level chosen. The buy item shows a popup when no profile may buy, and sends a profile
 * that may buy onward without the popup, while the game stays in trial. A completed trial level
 * unlocks nothing, cannot be skipped and writes no save folder.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Evade.Tests
{
    /// <summary>
    /// The unpaid game: demo levels only, no purchase without a profile that may buy, no saving.
    /// </summary>
    public class TrialTests
    {
        [Fact]
        public void TrialOpensOnlyTheDemoLevelsAndTheBuyItemShowsTheProfilePopup()
        {
            using (Play play = new Play())
            {
                int picked_locked = 0;
                play.ToHub()
                    .TouchLevelItem(1).Wait(5).Press("A").Wait(10)
                    .Do(() => picked_locked = play.global.next_level)
                    .TouchLevelItem(51).Wait(5).Press("A")
                    .Until(() => play.Ui(1, UIElementType.BONUS_LOCK_POPUP).Any(e => e.display_string == "PROFILE CANNOT BUY GAMES"))
                    .Run();

                // Level l uses level_stats[l - 1]. The levels found open, in order, must equal the
                // sorted demo_levels.
                int[] open = Enumerable.Range(1, 35).Where(l => !play.global.level_stats[l - 1].locked).ToArray();
                Assert.Equal(play.game.demo_levels.OrderBy(l => l), open);
                // next_level stays at -1 after pressing A on item 1.
                Assert.Equal(-1, picked_locked);
                Assert.True(Guide.IsTrialMode);
            }
        }

        [Fact]
        public void ATrialRunUnlocksNothingOffersNoSkipAndSavesNothing()
        {
            using (Play play = new Play())
            {
                play.ToLevel(3)
                    .CompleteLevel()
                    .Press("Y")
                    .Until(() => play.global.level_num == 0 && play.game.sub_state == 2).Wait(30)
                    .Run();

                Assert.True(play.global.level_stats[2].best_time > 0f);
                Assert.True(play.global.level_stats[3].locked);
                // The stats are set after the run, so CanSkipLevel sees five completions and no
                // stars and must still refuse in trial.
                play.global.level_stats[2].completions = 5;
                play.global.level_stats[2].stars = 0;
                Assert.False(play.game.CanSkipLevel(3));
                // Not even the save folder is created in trial.
                Assert.False(Directory.Exists(Path.GetDirectoryName(play.SaveFile)));
            }
        }

        [Fact]
        public void AProfileThatMayBuyIsSentToTheStoreAndStaysInTrial()
        {
            using (Play play = new Play())
            {
                SignedInGamer gamer = new SignedInGamer();
                gamer.Privileges.AllowPurchaseContent = true;
                try
                {
                    // Signed in on the pad that pressed Start.
                    play.ToHub()
                        .Do(() => Gamer.SignedInGamers.gamers[(PlayerIndex)play.game.input.Controllers[0].ControllerIndex] = gamer)
                        .TouchLevelItem(51).Wait(5).Press("A").Wait(10).Run();
                }
                finally
                {
                    // SignedInGamers is static, so the gamer is removed even if the run throws and
                    // cannot reach later tests.
                    Gamer.SignedInGamers.gamers.Clear();
                }

                Assert.Empty(play.Ui(1, UIElementType.BONUS_LOCK_POPUP));
                Assert.True(play.global.trial_mode);
            }
        }
    }
}
