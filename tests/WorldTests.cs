/*
 * Drives the world managers of a constructed game directly, without running frames. It covers
 * nearest-player and nearest-enemy queries, enemy and player collisions with and without power,
 * enemy pushing through the cell grid, the item pool limit, spread particle placement, and
 * spawning of the hub and levels 1 to 35. Positions are offsets from Global.ARENA_CENTER. Tests
 * that raise the static PlayerManager.MAX_PLAYERS set it back to 1, so later games get one slot.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Evade.Tests
{
    /// <summary>
    /// The levels SpawnManager builds and what lives in them, through a constructed game.
    /// </summary>
    public class WorldTests
    {
        /// <summary>
        /// Gives the game n players, in the slots PlayerManager sizes from MAX_PLAYERS; the
        /// caller sets MAX_PLAYERS back to 1.
        /// </summary>
        static Player[] Players(Global global, int n)
        {
            PlayerManager.MAX_PLAYERS = n;
            global.player_manager = new PlayerManager(global);
            global.player_manager.num_players = n;
            return global.player_manager.player;
        }

        [Fact]
        public void EnemiesFindTheNearestLivePlayer()
        {
            using (Play play = new Play())
            {
                Global global = play.global;
                Vector2 at = Global.ARENA_CENTER;
                Player[] players = Players(global, 3);
                // The slots already exist, so the static limit goes back to 1 at once, before any
                // assertion can fail.
                PlayerManager.MAX_PLAYERS = 1;
                players[0].position = at + new Vector2(300f, 0f);
                players[1].position = at + new Vector2(100f, 0f);
                players[2].position = at + new Vector2(200f, 0f);
                foreach (Player player in players)
                    player.alive = true;
                // At distances 300, 100 and 200, players[1] at 100 is nearest.
                Assert.Equal(players[1].position, global.ClosestPlayerPosition(at));

                // The dead player was the farthest, so the distance is still 100, checked to 3
                // decimals.
                players[0].alive = false;
                Assert.Equal(100f, global.ClosestPlayerDistance(at), 3);

                // Player 0 is now nearest at 50 but dead, so player 2 at 100 beats player 1 at
                // 200. ClosestPlayer returns that same object.
                players[0].position = at + new Vector2(50f, 0f);
                players[1].position = at + new Vector2(200f, 0f);
                players[2].position = at + new Vector2(100f, 0f);
                Assert.Equal(players[2].position, global.ClosestPlayerPosition(at));
                Assert.Same(players[2], global.ClosestPlayer(at));
            }
        }

        [Fact]
        public void TwoPoweredPlayersOnOneEnemyDestroyItOnce()
        {
            using (Play play = new Play())
            {
                Global global = play.global;
                Vector2 at = Global.ARENA_CENTER;
                try
                {
                    Player[] players = Players(global, 2);
                    // Both players respawn on the enemy's point, so both overlap it.
                    players[0].Respawn(at, 0);
                    players[1].Respawn(at, 1);
                    int id = global.enemy_manager.CreateEnemy(at, EnemyType.ET_FLOATER);
                    Enemy enemy = global.enemy_manager.enemy[id];
                    // The enemy is made fully visible before the collision check, as in the later
                    // collision test.
                    enemy.alpha = 1f;
                    int enemies = global.enemy_manager.num_enemies, score = global.score_total;

                    global.player_power = true;
                    enemy.CollideWithPlayers();

                    // Two powered players overlap it, yet the enemy count drops by exactly one and
                    // the score rises by one score_value.
                    Assert.False(enemy.alive);
                    Assert.Equal(enemies - 1, global.enemy_manager.num_enemies);
                    Assert.Equal(score + enemy.score_value, global.score_total);
                }
                finally
                {
                    // Runs even when an assertion fails, so the static limit is always restored.
                    PlayerManager.MAX_PLAYERS = 1;
                }
            }
        }

        [Fact]
        public void TheNearestEnemyFarAwayGivesAUnitDirection()
        {
            using (Play play = new Play())
            {
                Global global = play.global;
                Vector2 at = Global.ARENA_CENTER;
                // The only enemy is 970 units away. SortEnemies runs before the query.
                global.enemy_manager.DestroyAll();
                global.enemy_manager.CreateEnemy(at + new Vector2(970f, 0f), EnemyType.ET_FLOATER);
                global.enemy_manager.SortEnemies();

                // The returned vector has length 1 to 3 decimals, not length 970.
                Assert.Equal(1f, global.enemy_manager.FindClosestEnemyVec(at).Length(), 3);
            }
        }

        [Fact]
        public void AFullItemPoolTakesNewItemsOnceSlotsAreFreed()
        {
            using (Play play = new Play())
            {
                ItemManager items = play.global.item_manager;
                Vector2 at = Global.ARENA_CENTER;
                items.DestroyAll();
                // Positions alternate between at and 1 unit to the right, so each new dot lies on
                // an earlier one. MAX_ITEMS dots fill the pool and the next create returns -1.
                for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
                    items.CreateItem(at + new Vector2(i % 2, 0f), ItemType.DOT);
                Assert.Equal(-1, items.CreateItem(at, ItemType.DOT));

                // The last dot lies on another one, which it removes.
                items.RemoveOverlapping(ItemManager.MAX_ITEMS - 1);
                // The freed slot takes a new dot, with an index of 0 or more.
                Assert.True(items.CreateItem(at, ItemType.DOT) >= 0);

                items.DestroyAll();
                // After DestroyAll the first dot gets slot 0 again.
                Assert.Equal(0, items.CreateItem(at, ItemType.DOT));
            }
        }

        [Fact]
        public void SpreadParticlesStartOnACircleOfTheirRange()
        {
            using (Play play = new Play())
            {
                ParticleManager particles = play.global.particle_manager[9];
                Vector2 at = Global.ARENA_CENTER;
                // next_particle is read first, so the H and V calls' particles are at first and
                // first + 1.
                int first = particles.next_particle;
                particles.CreateSpreadHParticles(at, 45f, 1, 2f, 4.5f, 0.4f, 0.5f, -0.007f, -1f, -0.8f, Color.White, 0.2f);
                particles.CreateSpreadVParticles(at, 45f, 1, 2f, 4.5f, 0.4f, 0.5f, -0.007f, -1f, -0.8f, Color.White, 0.2f);

                // Both start 45 units from the centre, the range passed, checked to 2 decimals.
                Assert.Equal(45f, (particles.particle[first].position - at).Length(), 2);
                Assert.Equal(45f, (particles.particle[first + 1].position - at).Length(), 2);
            }
        }

        [Fact]
        public void EveryLevelAndTheHubBuildWithAPlayerAndLevelsWithDots()
        {
            using (Play play = new Play())
            {
                Global global = play.global;
                // Level 0 is the hub and 1 to 35 are the levels. ResetGameplay runs before each
                // SpawnLevel, so every level is built from a reset game.
                for (int level = 0; level <= 35; level++)
                {
                    global.level_num = level;
                    play.game.ResetGameplay();
                    global.spawn_manager.SpawnLevel();

                    Assert.True(play.player.alive, "no player in level " + level);
                    // The hub is not required to have dots.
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
                // The enemies are 30 units apart in different cells, so the push has to find the
                // neighbour through the grid.
                int b = global.enemy_manager.CreateEnemy(at + new Vector2(30f, 0f), EnemyType.ET_FLOATER);
                Enemy first = global.enemy_manager.enemy[a], second = global.enemy_manager.enemy[b];
                Assert.NotEqual(first.cell, second.cell);
                first.aware = second.aware = 1f;

                first.PushEnemies();

                // The push acts on both: second, to the right, moves +X and first moves -X.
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
                // The enemy is created on the player's position, so the two overlap.
                int id = global.enemy_manager.CreateEnemy(play.player.position, EnemyType.ET_FLOATER);
                Enemy enemy = global.enemy_manager.enemy[id];
                enemy.alpha = 1f;

                global.player_power = true;
                enemy.CollideWithPlayers();
                Assert.False(enemy.alive);
                Assert.True(play.player.alive);

                // Without power, the same overlap kills the player instead.
                id = global.enemy_manager.CreateEnemy(play.player.position, EnemyType.ET_FLOATER);
                global.enemy_manager.enemy[id].alpha = 1f;
                global.player_power = false;
                global.enemy_manager.enemy[id].CollideWithPlayers();
                Assert.False(play.player.alive);
            }
        }
    }
}
