using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evade.Tests
{
    /// <summary>
    /// Runs a real EvadeGame (under Xvfb) and calls a step after each of its updates until the
    /// step returns false or the frame limit is reached.
    /// </summary>
    public static class GameRunner
    {
        class Driver : GameComponent
        {
            private readonly Func<int, bool> step;
            private int frame;
            public bool timed_out;
            private readonly int max_frames;

            public Driver(Game game, Func<int, bool> step, int max_frames) : base(game)
            {
                this.step = step;
                this.max_frames = max_frames;
            }

            public override void Update(GameTime gameTime)
            {
                frame++;
                if (frame > max_frames)
                {
                    timed_out = true;
                    Game.Exit();
                }
                else if (!step(frame))
                {
                    Game.Exit();
                }
            }
        }

        public static Global GlobalOf(EvadeGame game)
        {
            return (Global)typeof(EvadeGame).GetField("global", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        /// <summary>
        /// Runs the game until step returns false; fails if that takes more than max_frames.
        /// </summary>
        public static void Run(EvadeGame game, Func<int, bool> step, int max_frames = 1200)
        {
            Driver driver = new Driver(game, step, max_frames);
            game.Components.Add(driver);
            game.Run();
            Assert.False(driver.timed_out, "the game did not reach the expected state in time");
        }
    }
}
