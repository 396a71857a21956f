using Xunit;

namespace Evade.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewGameReachesTheTitleScreen()
        {
            using (EvadeGame game = new EvadeGame())
            {
                Global global = null;
                GameRunner.Run(game, frame =>
                {
                    global = GameRunner.GlobalOf(game);
                    return frame < 10;
                });

                Assert.Equal(GameState.GS_CONTROL, game.game_state);
                Assert.Equal(1, game.sub_state);
                UIManager menu = global.ui_manager[0];
                Assert.Contains(menu.ui_element, e => e.alive && e.type == UIElementType.BUTTON_POPUP2 && e.display_string == "PRESS START");
                Assert.Contains(menu.ui_element, e => e.alive && e.type == UIElementType.MAIN_TITLE);
                Assert.Equal(0, global.music_track_playing);
            }
        }
    }
}
