using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evade.Tests
{
    /// <summary>
    /// Plays a real EvadeGame (under Xvfb) with the virtual pad: a list of steps, one tried after
    /// each of the game's updates, each done when it returns true.
    /// </summary>
    public class Play : IDisposable
    {
        public readonly EvadeGame game;
        public readonly Global global;
        private readonly List<Func<bool>> steps = new List<Func<bool>>();
        /// <summary>
        /// Where this game's storage device keeps its folder.
        /// </summary>
        public readonly string saves;

        /// <summary>
        /// A new game; trial unless paid is set, saving under a folder of its own.
        /// </summary>
        public Play(bool paid = false, string save_folder = null, bool draw = false)
        {
            this.draw = draw;
            Guide.IsTrialMode = !paid;
            saves = save_folder ?? Path.Combine(Path.GetTempPath(), "evade-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saves);
            game = new EvadeGame();
            global = (Global)typeof(EvadeGame).GetField("global", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            // The game's timers count updates, not time, so the tests need not wait for vsync.
            ((GraphicsDeviceManager)typeof(EvadeGame).GetField("graphics", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game)).SynchronizeWithVerticalRetrace = false;
            if (!pad_attached)
                Do(() => { StartupHook.Attach(); pad_attached = true; }).Wait(2);
        }

        /// <summary>
        /// The pad is attached once, to the first game that runs, and stays for the next ones.
        /// </summary>
        private static bool pad_attached;

        /// <summary>
        /// Software rendering is slow: most tests skip drawing.
        /// </summary>
        private readonly bool draw;

        private static readonly List<EvadeGame> kept = new List<EvadeGame>();

        public string SaveFile => Path.Combine(saves, "Fluid", "Fluid.xml");

        public Player player => global.player_manager.player[0];

        /// <summary>
        /// The game's updates so far.
        /// </summary>
        public int frame;

        public Play Do(Action action)
        {
            steps.Add(() => { action(); return true; });
            return this;
        }

        public Play Until(Func<bool> condition)
        {
            steps.Add(condition);
            return this;
        }

        public Play Wait(int frames)
        {
            int left = frames;
            steps.Add(() => --left <= 0);
            return this;
        }

        /// <summary>
        /// Holds a button down for a few updates, then lets it go.
        /// </summary>
        public Play Press(string button)
        {
            return Do(() => StartupHook.Set(button, 1)).Wait(3).Do(() => StartupHook.Set(button, 0)).Wait(2);
        }

        /// <summary>
        /// Start on the title, then on into the hub until the player can move.
        /// </summary>
        public Play ToHub()
        {
            return Until(() => game.sub_state == 1).Press("Start")
                .Until(() => game.game_state == GameState.GS_GAMEPLAY && global.level_num == 0 && game.sub_state == 2);
        }

        /// <summary>
        /// From the hub into a level, the way a level item picks it, until the player can move.
        /// </summary>
        public Play ToLevel(int level)
        {
            return ToHub().Do(() => global.next_level = level)
                .Until(() => global.level_num == level && game.sub_state == 2);
        }

        /// <summary>
        /// In a level: moves (starting the timer), then counts every dot collected, until the
        /// completion menu is up.
        /// </summary>
        public Play CompleteLevel()
        {
            return Do(() => StartupHook.Set("LeftX", 1)).Until(() => global.player_moved == 2).Wait(20)
                .Do(() => StartupHook.Set("LeftX", 0))
                .Do(() => global.dots_collected = global.dots_total)
                .Until(() => game.sub_state == 5);
        }

        public UIElement[] Ui(int layer, UIElementType type)
        {
            return global.ui_manager[layer].ui_element.Where(e => e.alive && e.type == type).ToArray();
        }

        /// <summary>
        /// Puts the player on the hub's item for a level (51 is BUY or credits).
        /// </summary>
        public Play TouchLevelItem(int level)
        {
            return Do(() => player.position = global.item_manager.item.First(i => i.alive && i.type == ItemType.SELECT_LEVEL && i.level == level).position);
        }

        /// <summary>
        /// Runs the game until every step is done or the game quits; fails past max_frames.
        /// Returns whether every step was done.
        /// </summary>
        public bool Run(int max_frames = 3000)
        {
            Driver driver = new Driver(this, steps, max_frames);
            game.Components.Add(driver);
            game.Run();
            Assert.False(driver.timed_out, "the game did not reach step " + driver.next + " in time");
            return driver.next == steps.Count;
        }

        public void Dispose()
        {
            // The game is neither disposed nor let go: MonoGame would quit SDL with it and could
            // not open a window again in this process, and its finalizer would do the same.
            kept.Add(game);
            Guide.IsTrialMode = true;
            if (Directory.Exists(saves))
                Directory.Delete(saves, true);
        }

        class Driver : GameComponent
        {
            private readonly Play play;
            private readonly List<Func<bool>> steps;
            private readonly int max_frames;
            public int next;
            public bool timed_out;

            public Driver(Play play, List<Func<bool>> steps, int max_frames) : base(play.game)
            {
                this.play = play;
                this.steps = steps;
                this.max_frames = max_frames;
            }

            public override void Update(GameTime gameTime)
            {
                if (!play.draw)
                    Game.SuppressDraw();
                if (++play.frame > max_frames)
                {
                    timed_out = true;
                    Game.Exit();
                    return;
                }
                if (next < steps.Count && steps[next]())
                    next++;
                if (next == steps.Count)
                    Game.Exit();
            }
        }
    }
}
