/*
 * Checks the first moments of a game: the title screen with its PRESS START popup and music track
 * 0, then the hub opened with Start, where the left stick moves the player.
 */
using Xunit;

namespace Evade.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewGameShowsTheTitleScreenWithMenuMusic()
        {
            using (Play play = new Play(draw: true))
            {
                play.Wait(10).Run();

                // Title screen means GS_CONTROL with sub_state 1.
                Assert.Equal(GameState.GS_CONTROL, play.game.game_state);
                Assert.Equal(1, play.game.sub_state);
                Assert.Contains(play.Ui(0, UIElementType.BUTTON_POPUP2), e => e.display_string == "PRESS START");
                Assert.Single(play.Ui(0, UIElementType.MAIN_TITLE));
                Assert.Equal(0, play.global.music_track_playing);
            }
        }

        [Fact]
        public void StartOnThePadOpensTheHubWhereTheStickMovesThePlayer()
        {
            using (Play play = new Play())
            {
                float start_x = 0f;
                // LeftX is held at 1 for the wait and then released, and the player must have
                // moved more than 10 units right.
                play.ToHub()
                    .Do(() => start_x = play.player.position.X)
                    .Do(() => StartupHook.Set("LeftX", 1)).Wait(30).Do(() => StartupHook.Set("LeftX", 0))
                    .Run();

                Assert.Equal(0, play.global.level_num);
                Assert.Empty(play.Ui(0, UIElementType.MAIN_TITLE));
                Assert.True(play.player.position.X > start_x + 10f);
            }
        }
    }
}
