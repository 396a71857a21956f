using Microsoft.Xna.Framework;
using Xunit;

namespace Evade.Tests
{
    /// <summary>
    /// The levels SpawnManager builds and what lives in them, through a constructed game.
    /// </summary>
    public class WorldTests
    {
        [Fact]
        public void EveryLevelAndTheHubBuildWithAPlayerAndLevelsWithDots()
        {
            using (Play play = new Play())
            {
                Global global = play.global;
                for (int level = 0; level <= 35; level++)
                {
                    global.level_num = level;
                    play.game.ResetGameplay();
                    global.spawn_manager.SpawnLevel();

                    Assert.True(play.player.alive, "no player in level " + level);
                    if (level > 0)
                        Assert.True(global.dots_total > 0, "no dots in level " + level);
                }
            }
        }

        [Fact]
        public void AnEnemyPushesAwayANeighbourFoundThroughTheCellGrid()
        {
            using (Play play = new Play())
            {
                Global global = play.global;
                Vector2 at = Global.ARENA_CENTER;
                int a = global.enemy_manager.CreateEnemy(at, EnemyType.ET_FLOATER);
                int b = global.enemy_manager.CreateEnemy(at + new Vector2(30f, 0f), EnemyType.ET_FLOATER);
                Enemy first = global.enemy_manager.enemy[a], second = global.enemy_manager.enemy[b];
                Assert.NotEqual(first.cell, second.cell);
                first.aware = second.aware = 1f;

                first.PushEnemies();

                Assert.True(second.movement.X > 0f);
                Assert.True(first.movement.X < 0f);
            }
        }

        [Fact]
        public void TouchingAnEnemyKillsThePlayerUnlessPowerDestroysTheEnemy()
        {
            using (Play play = new Play())
            {
                Global global = play.global;
                global.level_num = 1;
                play.game.ResetGameplay();
                global.spawn_manager.SpawnLevel();
                // The spawn intro, after which the player can die.
                for (int i = 0; i < 600 && play.player.alpha < 1f; i++)
                    play.player.Update();
                int id = global.enemy_manager.CreateEnemy(play.player.position, EnemyType.ET_FLOATER);
                Enemy enemy = global.enemy_manager.enemy[id];
                enemy.alpha = 1f;

                global.player_power = true;
                enemy.CollideWithPlayers();
                Assert.False(enemy.alive);
                Assert.True(play.player.alive);

                id = global.enemy_manager.CreateEnemy(play.player.position, EnemyType.ET_FLOATER);
                global.enemy_manager.enemy[id].alpha = 1f;
                global.player_power = false;
                global.enemy_manager.enemy[id].CollideWithPlayers();
                Assert.False(play.player.alive);
            }
        }
    }
}
