/*
 * Plays whole games through Play's step chains, pressing buttons and moving sticks on the virtual
 * pad and reading Global, sub_state and the UI layers. Each test queues its steps, calls Run once,
 * then asserts on values that Do steps captured mid-run, since the state may move on before the
 * game quits. In these chains sub_state 2 marks a player who can move, 4 follows a death and 5 is
 * the completion menu.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Evade.Tests
{
    /// <summary>
    /// The hub, a level, death, completion and the menus, played on the pad.
    /// </summary>
    public class LevelTests
    {
        [Fact]
        public void TouchingAnOpenLevelItemAndPressingAWarpsIntoThatLevel()
        {
            using (Play play = new Play(draw: true))
            {
                // The few updates after moving the player let the game register the item touch
                // before A is pressed.
                play.ToHub().TouchLevelItem(2).Wait(5).Press("A")
                    .Until(() => play.global.level_num == 2 && play.game.sub_state == 2)
                    .Run();

                Assert.True(play.global.dots_total > 0);
                Assert.True(play.player.alive);
                Assert.Contains(play.Ui(1, UIElementType.BUTTON_POPUP2), e => e.display_string == "[RT/A]  ZOOM");
            }
        }

        [Fact]
        public void TheTimerStartsOnTheFirstMoveAndEveryFifthLevelIsATimeTrial()
        {
            using (Play play = new Play())
            {
                UIElement timer = null;
                bool paused_before_move = false;
                // Level 10 is a multiple of five, and the test expects it to carry a TRIAL_TIMER.
                play.ToLevel(10)
                    .Wait(20)
                    .Do(() => timer = play.global.ui_manager[1].ui_element[play.game.timer_id])
                    .Do(() => paused_before_move = timer.timer_paused)
                    .Do(() => StartupHook.Set("LeftX", 1))
                    .Until(() => play.global.player_moved == 2).Wait(30)
                    .Do(() => StartupHook.Set("LeftX", 0))
                    .Run();

                Assert.True(paused_before_move);
                Assert.False(timer.timer_paused);
                // anim_state holds the timer's running time, so it has grown once the timer runs.
                Assert.True(timer.anim_state > 0f);
                Assert.Single(play.Ui(1, UIElementType.TRIAL_TIMER));
            }
        }

        [Fact]
        public void DeathShakesThePadAndReplaysTheLevelAfterTwoSeconds()
        {
            using (Play play = new Play())
            {
                // Counted in frames, not seconds: 120 to 130 updates is two seconds at 60 updates
                // a second, with a little slack.
                int died_at = 0, replayed_at = 0;
                bool shook = false;
                play.ToLevel(2)
                    .Do(() => play.player.Destroy())
                    .Until(() => play.game.sub_state == 4).Do(() => died_at = play.frame)
                    .Until(() => { shook |= StartupHook.last_vibration != "0.0 0.0"; return play.game.sub_state == 1; })
                    .Do(() => replayed_at = play.frame)
                    .Run();

                Assert.True(shook);
                Assert.InRange(replayed_at - died_at, 120, 130);
                Assert.True(play.player.alive);
                // Level 2's record is at index 1, and the single death counts as one try.
                Assert.Equal(1, play.global.level_stats[1].completions);
                Assert.DoesNotContain(play.Ui(1, UIElementType.BUTTON_POPUP2), e => e.display_string == "SKIP LEVEL");
            }
        }

        [Fact]
        public void AfterFiveFailedTriesAFullGameOffersSkipLevelOnY()
        {
            using (Play play = new Play(paid: true))
            {
                bool offered = false;
                play.ToLevel(1)
                    .Do(() => play.global.level_stats[0].completions = 4)
                    .Do(() => play.player.Destroy())
                    .Until(() => play.game.sub_state == 4)
                    .Do(() => offered = play.Ui(1, UIElementType.BUTTON_POPUP2).Any(e => e.display_string == "SKIP LEVEL"))
                    .Press("Y")
                    .Until(() => play.global.level_num == 2 && play.game.sub_state == 2)
                    .Run();

                Assert.True(offered);
                // Skipping to level 2 leaves it unlocked.
                Assert.False(play.global.level_stats[1].locked);
            }
        }

        [Fact]
        public void CollectingEveryDotRecordsTheRunAndTheCompletionMenuGoesOnWithA()
        {
            using (Play play = new Play())
            {
                UIElement completion = null;
                play.ToLevel(2)
                    .CompleteLevel()
                    .Do(() => completion = play.Ui(1, UIElementType.COMPLETION_TITLE).Single())
                    .Press("A")
                    .Until(() => play.global.level_num == 3 && play.game.sub_state == 2)
                    .Run();

                Stats stats = play.global.level_stats[1];
                Assert.True(stats.best_time > 0f);
                Assert.True(stats.stars >= 1);
                // Only the finish counts as a try, since no death came before it.
                Assert.Equal(1, stats.completions);
                // A first finish is always a new best, because best_time starts negative.
                Assert.Equal("BEST TIME!", completion.display_string2);
                Assert.Equal(stats.stars, completion.stars);
            }
        }

        [Fact]
        public void PauseInALevelRestartsWithXAndLeavesForTheHubWithY()
        {
            using (Play play = new Play())
            {
                bool menu_shown = false;
                play.ToLevel(2)
                    .Press("Start").Until(() => play.global.paused)
                    .Do(() => menu_shown = play.Ui(0, UIElementType.BUTTON_POPUP).Any(e => e.display_string == " RESTART LEVEL"))
                    .Press("X").Until(() => !play.global.paused && play.game.sub_state == 1)
                    .Until(() => play.game.sub_state == 2)
                    .Press("Start").Until(() => play.global.paused)
                    .Press("Y")
                    .Until(() => play.global.level_num == 0 && play.game.sub_state == 2)
                    .Run();

                Assert.True(menu_shown);
                Assert.False(play.global.paused);
            }
        }

        [Fact]
        public void StartOnTheHubOpensTheMainMenuWhereBackQuits()
        {
            using (Play play = new Play())
            {
                bool menu_shown = false;
                // Back quits before the never-true step can finish, so Run returns false; if the
                // game stayed open, Run would fail on max_frames instead.
                bool all_steps = play.ToHub()
                    .Press("Start").Until(() => play.global.paused)
                    .Do(() => menu_shown = play.Ui(0, UIElementType.BUTTON_POPUP).Any(e => e.display_string == " QUIT GAME"))
                    .Press("Back")
                    .Until(() => false)
                    .Run();

                Assert.True(menu_shown);
                Assert.False(all_steps);
            }
        }
    }
}
