/*
 * Runs the game. It builds every manager, shares them through one Global object, loads content,
 * and steps a two-level state machine on each update. game_state chooses between the title
 * sequence in ControlUpdate and play in GameplayUpdate, and during play sub_state moves through
 * spawning, playing, death, completion, level select and warps. When paused, updates go to the
 * pause or main menu instead. Level progress in global.level_stats is copied into a GameSaveData
 * object, which an EasyStorage save device writes as XML on a separate thread. Timers advance by
 * Global.FRAMETIME per update, not by GameTime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using System;
using EasyStorage;
using System.Threading;
using System.Xml.Serialization;
using System.IO;

namespace Evade
{
    public partial class EvadeGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The save file name on the shared save device, used by both LoadFromDevice and
        /// SaveToDevice.
        /// </summary>
        private const string fileName1 = "Fluid.xml";

        /// <summary>
        /// Indexed by TextureList values. The constructor hands these arrays to global before
        /// LoadContent fills them, and the same array objects are filled later, so they must not be
        /// replaced with new arrays.
        /// </summary>
        private Texture2D[] textures;
        private Vector2[] texture_centers;
        private SpriteFont small_font;
        private SpriteFont large_font;
        private GraphicsDeviceManager graphics;
        private SpriteBatch sprite_batch;
        private BloomComponent bloom;
        private Global global;
        /// <summary>
        /// One ParticleManager per ParticleType, indexed by the enum value.
        /// </summary>
        private ParticleManager[] particle_manager;
        private PlayerManager player_manager;
        private EnemyManager enemy_manager;
        private ItemManager item_manager;
        private BlockerManager blocker_manager;
        private CellManager cell_manager;
        private SpawnManager spawn_manager;
        /// <summary>
        /// Two UI layers: index 0 for title, loading and pause elements, index 1 for the in-level
        /// HUD. The menu draw path renders only index 0.
        /// </summary>
        private UIManager[] ui_manager;
        public InputHandler input;
        private AudioManager audio;
        private Camera camera;
        /// <summary>
        /// game_state is the outer mode. sub_state is a step number whose meaning depends on it:
        /// ControlUpdate uses 0 to 3, and GameplayUpdate uses GameSubState values. state_timer
        /// counts seconds within a step.
        /// </summary>
        public GameState game_state;
        public int sub_state;
        public float state_timer;
        /// <summary>
        /// Blend weight that eases camera.scale toward a target each update. It grows by 0.0001 per
        /// update up to 0.02.
        /// </summary>
        private float camera_fade;
        public bool showed_trial_message;
        /// <summary>
        /// 0 means the pause or main menu still has to be built, and 1 means it is showing and
        /// waiting for input. Both menus set it back to 0 when they close.
        /// </summary>
        public int pause_state;
        /// <summary>
        /// pulse advances 0.01 per update and wraps at 2π; pulse_out is its sine mapped to 0..1.
        /// The draw code uses both for breathing and swaying effects.
        /// </summary>
        public float pulse;
        public float pulse_out;
        /// <summary>
        /// Offscreen targets for the refraction pass, created in LoadContent at the viewport size.
        /// </summary>
        public RenderTarget2D refraction_target;
        public RenderTarget2D normal_target;
        public Effect refraction_effect;
        public float wave_rot;
        public float wave_rot2;
        public float wave_rot3;

        public bool alternate_frame = true;

        private ISaveDevice saveDevice;
        private GameSaveData GameDataSaved;
        private GameSaveData GameDataLoaded;

        /// <summary>
        /// Counts calls to MaybeSaveToDevice; every tenth call triggers a real save.
        /// </summary>
        public int save_counter;

        /// <summary>
        /// Distance from each arena edge to the center of its border box in DrawBorders and
        /// DrawBorders2.
        /// </summary>
        public const float BORDERS_THICK = 1000f;

        /// <summary>
        /// Built once and reused for both saving and loading GameSaveData.
        /// </summary>
        private readonly XmlSerializer serializer = new XmlSerializer(typeof(GameSaveData));

        /// <summary>
        /// Starts the asynchronous choice of save device and reports whether it started. Trial
        /// copies return false without touching storage. Otherwise a LOADING... message appears and
        /// a SharedSaveDevice is added to Components so it receives updates. Loading happens later,
        /// when DeviceSelected fires. A cancelled or disconnected selection is answered with Force,
        /// and PlayerToPrompt is cleared.
        /// </summary>
        public bool InitializeSaveLoad()
        {
            if (Guide.IsTrialMode)
                return false;

            int trial_mode_id = ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 200f, 8000, UIElementType.BLACK_TEXT);
            if (trial_mode_id > -1)
            {
                ui_manager[0].ui_element[trial_mode_id].alpha = 1.0f;
                ui_manager[0].ui_element[trial_mode_id].display_string = "LOADING...";
            }


            SharedSaveDevice _saveDevice = new SharedSaveDevice("Fluid");
            this.Components.Add(_saveDevice);

            // Handlers on the same event run in the order they were added, so Force is set before
            // SetControllerIndex runs.
            _saveDevice.DeviceSelected += (s, e) => this.LoadFromDevice();
            _saveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            _saveDevice.DeviceSelectorCanceled += (s, e) => this.SetControllerIndex(s, e);
            _saveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            _saveDevice.DeviceDisconnected += (s, e) => this.SetControllerIndex(s, e);

            _saveDevice.PromptForDevice();
            // LoadFromDevice and SaveToDevice read this field, so this method must have run before
            // either of them.
            this.saveDevice = _saveDevice;

            return true;
        }

        public void SetControllerIndex(Object sender, SaveDeviceEventArgs eventArgs)
        {
            eventArgs.PlayerToPrompt = null;
        }

        /// <summary>
        /// Runs when a device has been chosen. A missing file or a failed load leaves level_stats
        /// unchanged. On success, DeserializeSaveData fills GameDataLoaded and LoadGameData copies
        /// it into level_stats. Exceptions are caught and traced, so a bad file does not stop the
        /// game, and paused is cleared after a completed load or a caught exception.
        /// </summary>
        private void LoadFromDevice()
        {
            try
            {
                if (!saveDevice.FileExists(fileName1))
                {
                    System.Diagnostics.Trace.WriteLine("Failed to find file.");
                    return;
                }

                if (!saveDevice.Load(fileName1, DeserializeSaveData))
                {
                    System.Diagnostics.Trace.WriteLine("Failed to load file.");
                    return;
                }

                System.Diagnostics.Trace.WriteLine("Loaded save file.");
                LoadGameData();
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Load failed horribly.");
            }

            global.paused = false;
        }

        /// <summary>
        /// Saves on every tenth call: calls 1 to 9 only count, and the tenth raises the counter to
        /// 10, saves and resets it to 0. Level changes use this, while returning to the menu calls
        /// SaveToDevice directly.
        /// </summary>
        public void MaybeSaveToDevice()
        {
            save_counter++;
            if (save_counter > 9)
            {
                SaveToDevice();
                save_counter = 0;
            }
        }

        /// <summary>
        /// Shows SAVING... and writes on a new thread, so the game loop keeps running. The thread
        /// first snapshots level_stats into GameDataSaved, then hands SerializeSaveData to
        /// saveDevice.Save as the stream writer. Failures are traced and dropped. Needs saveDevice
        /// from InitializeSaveLoad; trial mode returns before any of this.
        /// </summary>
        private void SaveToDevice()
        {
            if (Guide.IsTrialMode)
                return;

            int trial_mode_id = ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 200f, 8000, UIElementType.BLACK_TEXT);
            if (trial_mode_id > -1)
            {
                ui_manager[0].ui_element[trial_mode_id].alpha = 1.0f;
                ui_manager[0].ui_element[trial_mode_id].display_string = "SAVING...";
            }


            Thread t = new Thread(new ThreadStart(() =>
            {
                // The snapshot is taken on the worker thread, at the time the thread runs, not
                // when SaveToDevice was called.
                SaveGameData();
                try
                {
                    if (!saveDevice.FileExists(fileName1))
                    {
                        saveDevice.Delete(fileName1);
                    }

                    if (!saveDevice.Save(fileName1, SerializeSaveData))
                    {
                        System.Diagnostics.Trace.WriteLine("Failed to save file.");
                        return;
                    }


                    System.Diagnostics.Trace.WriteLine("Saved game data.");
                }
                catch
                {
                    System.Diagnostics.Trace.WriteLine("Save failed horribly.");
                }
            }));
            t.Priority = ThreadPriority.Normal;
            t.Start();
        }

        /// <summary>
        /// Copies the four per-level fields for all Global.MAX_LEVELS entries into GameDataSaved,
        /// creating it on first use. GameSaveData's arrays must hold at least MAX_LEVELS entries.
        /// </summary>
        private void SaveGameData()
        {
            if (GameDataSaved == null)
            {
                GameDataSaved = new GameSaveData();
            }
            for (int i = 0; i < Global.MAX_LEVELS; i++)
            {
                GameDataSaved.locked[i] = global.level_stats[i].locked;
                GameDataSaved.stars[i] = global.level_stats[i].stars;
                GameDataSaved.best_time[i] = global.level_stats[i].best_time;
                GameDataSaved.completions[i] = global.level_stats[i].completions;
            }
        }

        /// <summary>
        /// The reverse of SaveGameData. It runs only after saveDevice.Load reports success. If
        /// deserialization produced null, indexing GameDataLoaded throws, and LoadFromDevice's
        /// catch handles it.
        /// </summary>
        private void LoadGameData()
        {
            for (int i = 0; i < Global.MAX_LEVELS; i++)
            {
                global.level_stats[i].locked = GameDataLoaded.locked[i];
                global.level_stats[i].stars = GameDataLoaded.stars[i];
                global.level_stats[i].best_time = GameDataLoaded.best_time[i];
                global.level_stats[i].completions = GameDataLoaded.completions[i];
            }
        }

        private void SerializeSaveData(Stream stream)
        {
            serializer.Serialize(stream, GameDataSaved);
        }

        /// <summary>
        /// The `as` cast gives null when the stream holds some other type, and that null replaces
        /// GameDataLoaded.
        /// </summary>
        private void DeserializeSaveData(Stream stream)
        {
            if (GameDataLoaded == null)
            {
                GameDataLoaded = new GameSaveData();
                
            }
            GameDataLoaded = serializer.Deserialize(stream) as GameSaveData;
        }

        /// <summary>
        /// Level picked on the SELECT_LEVEL chooser; a negative value sends A back to level 0. It
        /// is separate from global.next_level, which triggers WARP_TO_LEVEL.
        /// </summary>
        public int next_level = -1;
        /// <summary>
        /// Id of the HUD timer in ui_manager[1], or −1 when there is none. SPAWN creates the timer
        /// and counter only while this is negative, and KillAllUI sets it back to −1 so the next
        /// SPAWN creates them again.
        /// </summary>
        public int timer_id = -1;

        /// <summary>
        /// Id of the chooser element created when a level is completed; the RB and LB handlers
        /// check it before using it.
        /// </summary>
        public int multi_button_id = -1;

        /// <summary>
        /// Levels reachable in trial mode. NextUnlockedLevel and PreviousUnlockedLevel cycle
        /// through this list in order.
        /// </summary>
        public int[] demo_levels = { 2, 3, 6, 10, 12, 19, 21, 32 };

        /// <summary>
        /// Ranges 0..1 and moves 0.1 per UIFade call: down while paused or zoomed, up otherwise, so
        /// a full fade takes 10 calls.
        /// </summary>
        public float ui_fade = 1f;
        
        /// <summary>
        /// Seconds until WaterUpdate spawns its next glow particle.
        /// </summary>
        public float light_timer = 0.2f;

        #region Gameplay Constructor
        /// <summary>
        /// Global is created first because every manager takes it. At the end the managers, arrays,
        /// audio, camera and the game itself are stored on global so other classes can reach them.
        /// GamerServicesComponent is added for the Guide calls. With a variable time step and
        /// vertical sync, Update and Draw run once per displayed frame.
        /// </summary>
        public EvadeGame()
        {
            global = new Global();

            

            Components.Add(new GamerServicesComponent(this));
            
            this.graphics = new GraphicsDeviceManager(this);
            this.graphics.PreferredBackBufferWidth = Global.VIEWPORT_WIDTH;
            this.graphics.PreferredBackBufferHeight = Global.VIEWPORT_HEIGHT;
            graphics.SynchronizeWithVerticalRetrace = true;
            this.IsFixedTimeStep = false;
            this.Content.RootDirectory = "Content";

            this.audio = new AudioManager(this, "Content\\Evade.xgs", "Content\\Evade.xwb", "Content\\Evade.xsb", global);
            this.Services.AddService(typeof(AudioManager), this.audio);

            this.bloom = new BloomComponent(this);
            Components.Add(bloom);

            particle_manager = new ParticleManager[(int)ParticleType.count];
            // ParticleManager.max_pt[i] gives each pool's capacity, in ParticleType order.
            for (int i = 0; i < (int)ParticleType.count; i++)
            {
                particle_manager[i] = new ParticleManager((ParticleType)i, global, ParticleManager.max_pt[i]);
            }

            player_manager = new PlayerManager(global);
            enemy_manager = new EnemyManager(global);
            item_manager = new ItemManager(global);
            blocker_manager = new BlockerManager(global);
            cell_manager = new CellManager(global);
            spawn_manager = new SpawnManager(global);
            camera = new Camera(global);
            this.input = new InputHandler();

            ui_manager = new UIManager[2];
            for (int i = 0; i < 2; i++)
            {
                ui_manager[i] = new UIManager(global);
            }
            // Initialize runs in a second loop, after both managers exist.
            for (int i = 0; i < 2; i++)
            {
                ui_manager[i].Initialize(i);
            }

            this.textures = new Texture2D[(int)TextureList.NUM_TEXTURELIST];
            this.texture_centers = new Vector2[(int)TextureList.NUM_TEXTURELIST];

            // Every player slot shares the single InputHandler.
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                player_manager.player[i].input = input;
            }

            global.player_manager = player_manager;
            global.enemy_manager = enemy_manager;
            global.item_manager = item_manager;
            global.blocker_manager = blocker_manager;
            global.cell_manager = cell_manager;
            global.spawn_manager = spawn_manager;
            global.ui_manager = ui_manager;
            global.particle_manager = particle_manager;
            global.texture_centers = texture_centers;
            global.textures = textures;
            global.camera = camera;
            global.audio = audio;
            global.bloom = bloom;
            global.game = this;
            global.paused = false;
        }
        #endregion

        #region Gameplay Initialize()
        /// <summary>
        /// Starts at step 0 of GS_CONTROL with level 0 selected. The power and vortex loop cues are
        /// fetched once here, and BackgroundUpdate stops them when their source runs out.
        /// base.Initialize then initializes the components and calls LoadContent.
        /// </summary>
        protected override void Initialize()
        {
            game_state = GameState.GS_CONTROL;
            state_timer = 0f;
            sub_state = 0;
            this.input.Controllers[0].ControllerIndex = 0;

            global.difficulty = 2;
            global.next_level = -1;
            global.level_num = 0;

            global.power_loop = global.audio.GetCue("power_loop");
            global.vortex_loop = global.audio.GetCue("vortex_loop");

            base.Initialize();
        }
        #endregion

        #region Gameplay LoadTexture()
        /// <summary>
        /// Asset names in TextureList order. LoadTexture reads the entry at each index below
        /// NUM_TEXTURELIST, so adding a name here without the matching enum change shifts every
        /// later texture.
        /// </summary>
        string[] texture_files = { "blowfish_body1", "blowfish_spikes1", "power_spikes1","blob1","blob2","ui_corner","ui_arrows",
                                     "ui_corner512", "ui_circle512", "ui_gradient_bar", "ui_box128", "ui_ring_inverted2",
                                     "ui_boxgradient128", "ui_boxgradient2", "ui_boxgradient3",
                                     "ui_circle128", "ui_circle_soft", "ui_circlegradient128",
                                     "ui_circle512_fade1", "ui_circle512_fade2", "circlegradient_double",
                                     "ui_backdrop_fill1", "ui_backdrop_outline1",
                                     "ui_line_bar",
                                     "ui_rounded_bar",
                                     "ui_ring128",
                                     "ui_ring_gradient2",
                                     "crossbeam1",
                                     "star_circle1",
                                     "star_gradient1",
                                     "arc_faded1",
                                     "swirl1",
                                     "arrow1",
                                     "ui_circle_open1",
                                     "ui_circle_open2",
                                     "radian_logo1",
                                     "radian_logo2",
                                     "ralvelia_title1",
                                     "ralvelia_title2",
                                     "bg_fill1",
                                     "bg_fill2",
                                     "icon_back",
                                     "icon_start",
                                     "icon_A",
                                     "icon_X",
                                     "icon_Y",
                                     "title1",
                                     "title2",
                                     "title3",
                                     "rockwall_normal",
                                     "normal_circle1",
                                     "normal_circle2",
                                     "normal_rings1",
                                     "normal_rings2",
                                     "arrow_normal",
                                     "swirl_normal",
                                     "invert_normal",
                                     "ray_bg1",
                                     "ray_fg2",
                                     "ray_fg3",
                                     ""
                                     };

        /// <summary>
        /// Loads one texture and records its center as the default draw origin. The CORNER_HI
        /// origin is reset to zero on every call, so the zero survives even after CORNER_HI's own
        /// load writes its center. DrawCorner and DrawBlockers depend on that zero origin.
        /// </summary>
        private void LoadTexture(int t_num)
        {
            textures[t_num] = Content.Load < Texture2D > ( texture_files[t_num] );
            texture_centers[t_num] = new Vector2(textures[t_num].Width / 2f, textures[t_num].Height / 2f);

            texture_centers[(int)TextureList.CORNER_HI] = Vector2.Zero;
        }
        #endregion

        #region Gameplay LoadContent()
        /// <summary>
        /// sprite_batch is shared through global, so DrawLevelTitle, DrawStringLarge and the UI
        /// draw into the same batch. Both render targets are viewport-sized with no depth buffer
        /// and use DiscardContents, so nothing is kept once another target is bound.
        /// </summary>
        protected override void LoadContent()
        {

            sprite_batch = new SpriteBatch(GraphicsDevice);
            global.sprite_batch = sprite_batch;

            for (int i = 0; i < (int)TextureList.NUM_TEXTURELIST; i++)
            {
                LoadTexture(i);
            }

            refraction_effect = Content.Load<Effect>("Refraction");
            refraction_target = new RenderTarget2D(graphics.GraphicsDevice, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height, false, SurfaceFormat.Color, DepthFormat.None, graphics.GraphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.DiscardContents);
            normal_target = new RenderTarget2D(graphics.GraphicsDevice, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height, false, SurfaceFormat.Color, DepthFormat.None, graphics.GraphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.DiscardContents);
            

            small_font = Content.Load<SpriteFont>("SmallFont");
            global.small_font = small_font;

            large_font = Content.Load<SpriteFont>("LargeFont");
            global.large_font = large_font;
        }
        #endregion

        #region Gameplay UnloadContent()
        protected override void UnloadContent()
        {

        }
        #endregion

        #region Gameplay Update()
        /// <summary>
        /// Runs the game only while the window is active. Outside GS_CONTROL, a trial check runs on
        /// every update. A trial copy keeps trial_mode set. A copy that was trial and no longer is
        /// starts save loading, and if that started, unlocks level 1. A full copy unlocks level 1
        /// on each update. While inactive, vibration stops and a level above 0 is paused.
        /// base.Update always runs, so components such as the save device keep updating.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (this.IsActive)
            {
                this.audio.Update(gameTime);

                if (game_state != GameState.GS_CONTROL)
                {
                    if (Guide.IsTrialMode)
                        global.trial_mode = true;
                    else if (global.trial_mode)
                    {

                        if (InitializeSaveLoad())
                        {
                            global.trial_mode = false;
                            global.level_stats[0].locked = false;
                        }
                    }
                    else
                    {
                        global.trial_mode = false;
                        global.level_stats[0].locked = false;
                    }
                }

                switch (game_state)
                {
                    case GameState.GS_CONTROL:
                        ControlUpdate();
                        break;
                    case GameState.GS_GAMEPLAY:
                        GameplayUpdate();
                        break;
                }
            }
            else
            {
                this.input.SetControllerVibration(0, 0f, 0f);

                if (game_state == GameState.GS_GAMEPLAY && global.level_num > 0)
                    global.paused = true;
            }
            base.Update(gameTime);
        }
        #endregion

        #region Gameplay ControlUpdate()
        /// <summary>
        /// The title sequence. Step 0 builds the PRESS START prompt and the title and starts menu
        /// music. Step 1 waits for FindPlayerOne. Step 2 brightens for 0.5 s and then starts
        /// choosing a save device. Step 3 switches to GS_GAMEPLAY on level 0 on the next update,
        /// since state_timer only has to rise above 0.
        /// </summary>
        public void ControlUpdate()
        {
            state_timer += Global.FRAMETIME;

            switch (sub_state)
            {
                case 0:
                    SetLevelColors();

                    global.bg_fill_flash = 1f;
                    global.bloom.brightness_overload = 0.3f;

                    int element1_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 300f - Vector2.UnitX * 0f, 7500, UIElementType.BUTTON_POPUP2);
                    this.ui_manager[0].ui_element[element1_id].button = 1;
                    this.ui_manager[0].ui_element[element1_id].display_string = "PRESS START";

                    this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER, 8000, UIElementType.MAIN_TITLE);

                    sub_state = 1;


                    global.PlayMusicTrack((int)Global.MusicType.MAIN_MENU);
                    break;

                case 1:

                    if (input.FindPlayerOne( true ))
                    {
                        state_timer = 0f;
                        sub_state = 2;
                        this.ui_manager[0].DestroyAll();

                        
                    }
                    break;

                case 2:
                    // Bloom climbs 0.01 per update. bg_fill_flash climbs 0.03, but
                    // BackgroundUpdate takes 0.02 off in the same update, so it rises a net 0.01,
                    // capped at 1.
                    global.bloom.brightness_overload = Math.Min(global.bloom.brightness_overload + 0.01f, 1.0f);
                    global.bg_fill_flash = Math.Min(global.bg_fill_flash + 0.03f, 1.0f);
                    if (state_timer > 0.5f)
                    {
                        InitializeSaveLoad();
                        sub_state = 3;
                        state_timer = 0f;

                        global.bg_fill_flash = 1f;
                        global.bloom.brightness_overload = 0f;
                    }
                    break;

                case 3:
                    if (state_timer > 0f)
                    {
                        game_state = GameState.GS_GAMEPLAY;
                        global.level_num = 0;
                        // sub_state goes back to 0 so that GameplayUpdate starts its own sequence
                        // from step 0.
                        sub_state = 0;

                        global.bg_fill_flash = 1f;
                        global.bloom.brightness_overload = 0f;
                    }
                    break;

            }
            // input.Update runs inside MenuUpdate after the step, so each step reads the input
            // captured on the previous update.
            MenuUpdate();
        }
        #endregion

        #region Gameplay MenuUpdate()
        public void MenuUpdate()
        {
            input.Update();

            ui_manager[0].Update(true);
            ui_manager[1].Update(true);
            player_manager.UpdateVibration();
            BackgroundUpdate();
        }
        #endregion

        #region Gameplay ResetGameplay()
        /// <summary>
        /// Empties every entity and particle pool and resets the cells and per-level counters. It
        /// leaves UI elements, the timer and sub_state alone; callers change those themselves.
        /// </summary>
        public void ResetGameplay()
        {
            player_manager.DestroyAll();
            enemy_manager.DestroyAll();
            item_manager.DestroyAll();
            blocker_manager.DestroyAll();
            for (int i = 0; i < (int)ParticleType.count; i++)
            {
                particle_manager[i].DestroyAll();
            }
            cell_manager.ResetCells();

            global.player_fade = 0f;
            global.player_power = false;

            global.score_total = 0;
            global.dots_collected = 0;
            global.dots_total = 0;
        }
        #endregion

        #region Gameplay GameplayUpdate()
        /// <summary>
        /// Steps the level state machine when not paused, then updates input, entities, UI,
        /// particle pools, camera and background in a fixed order. SPAWN resets state_timer and
        /// camera_fade itself, so steps that return to SPAWN need not. While paused, only
        /// vibration, music volume, UI fade and the pause or main menu run, and the level stays
        /// frozen.
        /// </summary>
        public void GameplayUpdate()
        {
            global.GetCenter();

            if (!global.paused)
            {
                state_timer += Global.FRAMETIME;
                switch (sub_state)
                {
                    // Rebuilds the level from scratch: clears the pools, picks colors, spawns the
                    // layout, flashes white and starts the camera zoomed out at 0.4. This step
                    // lasts a single update, then moves to DOTS_SPAWN.
                    case (int)GameSubState.SPAWN:
                        ResetGameplay();
                        SetLevelColors();
                        spawn_manager.SpawnLevel();
                        global.bg_fill_flash = 1f;
                        global.bloom.brightness_overload = 0.3f;
                        camera.scale = 0.4f;
                        camera.zoom_in = 0f;

                        sub_state = (int)GameSubState.DOTS_SPAWN;
                        camera_fade = 0f;
                        state_timer = 0f;

                        global.end_level = false;
                        global.return_to_menu = false;
                        global.player_moved = 0;
                        global.player_hold = false;
                        global.player_power = false;

                        // Creates the timer and counter only on levels above 0 and only when
                        // timer_id is −1, so a restart keeps the existing HUD. KillAllUI clears it
                        // for the next level.
                        if (global.level_num != 0 && timer_id < 0)
                        {
                            timer_id = ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 260f - Vector2.UnitX * 480f, 7000, UIElementType.TIMER);
                            global.counter_id = ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 260f + Vector2.UnitX * 480f, 7000, UIElementType.COUNTER);
                        }
                        if (global.level_num != 0)
                        {
                            ui_manager[1].DestroyType(UIElementType.COMPLETION_TITLE);
                            global.PlayCurrentGameplayTrack();
                            UpdateTimer(timer_id);
                            ShowLevelTitle();

                            int medal_id = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 180f - Vector2.UnitX * 520f, 7500, UIElementType.MEDAL_TIMES);
                            global.ui_manager[1].ui_element[medal_id].button = global.level_num - 1;
                            global.ui_manager[1].ui_element[medal_id].display_string = "LEVEL " + global.LevelString(global.level_num);
                        }
                        else
                        {
                            global.PlayMusicTrack((int)Global.MusicType.MAIN_MENU);
                            global.UpdateMedalCounts();

                            int medal_id = this.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 180f + Vector2.UnitX * 500f, 7500, UIElementType.MEDAL_COUNT);
                        }
                        global.ResetTimer(timer_id);

                        // Shows the trial hint on the first trial level that spawns.
                        // showed_trial_message stops it from appearing again after that.
                        if (global.level_num > 0 && global.trial_mode && !showed_trial_message)
                        {
                            int trial_msg = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 100, 8000, UIElementType.BONUS_LOCK_POPUP);

                            if (trial_msg > -1)
                            {
                                global.ui_manager[1].ui_element[trial_msg].display_string = "TIMER DOESN'T START UNTIL YOU MOVE";
                                global.ui_manager[1].ui_element[trial_msg].anim_state3 = 0f;
                                global.ui_manager[1].ui_element[trial_msg].anim_state4 = 3.5f;
                            }

                            showed_trial_message = true;
                        }
                        break;

                    case (int)GameSubState.DOTS_SPAWN:
                        global.bloom.brightness_overload = Math.Max(global.bloom.brightness_overload - 0.005f, 0f);
                        // camera_fade grows 0.0001 per update up to 0.02, and scale moves that
                        // fraction of the way to 0.8 each update. From 0.4 with camera_fade 0.01,
                        // the scale becomes 0.4 × 0.99 + 0.8 × 0.01 = 0.404.
                        camera_fade = Math.Min(0.02f, camera_fade + 0.0001f);
                        camera.scale = camera.scale * (1f - camera_fade) + 0.8f * camera_fade;

                        // On level 0, medal counts and colors are refreshed on every update of
                        // this step.
                        if (global.level_num == 0)
                        {
                            global.UpdateMedalCounts();
                            SetLevelColors();
                        }

                        // cue items to move one by one
                        item_manager.ActivateFarItems(player_manager.player[0].position, (2f - state_timer) * (global.arena_width + global.arena_height) * 0.08f);

                        // The ActivateFarItems radius above is (2 − state_timer) × (arena_width +
                        // arena_height) × 0.08. With a width plus height of 3000, it is 480 at the
                        // start and 240 after one second. This step ends once it reaches 0, at 2
                        // s.
                        if (state_timer > 2f)
                        {
                            sub_state = (int)GameSubState.GAMEPLAY;

                            if (global.level_num > 0)
                            {
                                int zoom_msg = ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 300f - Vector2.UnitX * 0f, 7500, UIElementType.BUTTON_POPUP2);
                                ui_manager[1].ui_element[zoom_msg].button = -1;
                                ui_manager[1].ui_element[zoom_msg].display_string = "[RT/A]  ZOOM";

                                // Every fifth level is a time trial, and its TRIAL_TIMER starts
                                // from GetRequiredTime() + 0.99.
                                if (global.level_num % 5 == 0)
                                {
                                    int trial_timer_id = ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 260f, 5000, UIElementType.TRIAL_TIMER);
                                    ui_manager[1].ui_element[trial_timer_id].anim_state3 = global.GetRequiredTime() + 0.99f;
                                }
                            }
                        }

                        break;

                    case (int)GameSubState.GAMEPLAY:

                        // A value of 1 starts the timer once and moves to 2, so later updates skip
                        // this block; SPAWN sets it back to 0.
                        if (global.player_moved == 1)
                        {
                            global.ToggleTimer(timer_id);
                            global.player_moved = 2;

                            if (global.level_num > 0)
                            {
                                ui_manager[1].DestroyType(UIElementType.BUTTON_POPUP2);
                                ui_manager[1].DestroyType(UIElementType.MEDAL_TIMES);
                            }
                        }

                        camera_fade = Math.Min(0.02f, camera_fade + 0.0001f);
                        camera.scale = camera.scale * (1f - camera_fade) + 0.8f * camera_fade;

                        // On time-trial levels the player is destroyed once the elapsed time
                        // exceeds the required time. On level 0, X while player_hold is set closes
                        // the credits and help panels.
                        if (global.level_num > 0 && global.level_num % 5 == 0)
                        {
                            MaybeKillPlayer();
                        }
                        // credits on level 0
                        else if (global.level_num == 0 && global.player_hold && input.Controllers[0].ButtonX == 1)
                        {
                            global.audio.PlayCue("ui_back");
                            global.player_hold = false;
                            global.ui_manager[1].DestroyType(UIElementType.CREDITS);
                            global.ui_manager[1].DestroyType(UIElementType.HELP);
                        }

                        // Outcomes are checked in priority order, at most one per update: leaving
                        // for the menu, death, all dots collected, then a requested warp.
                        if (global.return_to_menu)
                        {
                            // Returning to the menu saves right away rather than through
                            // MaybeSaveToDevice.
                            SaveToDevice();

                            ResetGameplay();
                            global.level_num = 0;
                            sub_state = (int)GameSubState.SPAWN;
                            KillAllUI();
                            player_manager.player[0].PlayShake(VibrationType.MENU_PRESS, 0.5f, false);

                            global.bloom.brightness_overload = 1.0f;
                            global.bg_fill_flash = 1f;
                        }
                        else if (global.player_manager.Killed())
                        {
                            sub_state = (int)GameSubState.KILL_PLAYER;
                            camera_fade = 0f;
                            state_timer = 0f;

                            global.ToggleTimer(timer_id);
                            ui_manager[1].DestroyType(UIElementType.TRIAL_TIMER);

                            // level_stats is zero-based, so the stats for level n are at n − 1.
                            global.level_stats[global.level_num - 1].AddDeath();

                            // Offers SKIP LEVEL only when CanSkipLevel allows it. The Y check in
                            // KILL_PLAYER acts on the same rule.
                            if (CanSkipLevel(global.level_num))
                            {
                                int skip_msg_id = ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 300f - Vector2.UnitX * 0f, 7500, UIElementType.BUTTON_POPUP2);
                                ui_manager[1].ui_element[skip_msg_id].button = 4;
                                ui_manager[1].ui_element[skip_msg_id].display_string = "SKIP LEVEL";
                            }
                        }

                        else if (global.dots_total == global.dots_collected)
                        {
                            // Completion: the timer stops and flashes, the completion time becomes
                            // a medal value for ShowComplete, and the extreme levels may unlock.
                            sub_state = (int)GameSubState.KILL_ENEMY;
                            state_timer = 0f;

                            global.end_level = true;
                            global.ToggleTimer(timer_id);
                            global.FlashTimer(timer_id);

                            ui_manager[1].DestroyType(UIElementType.TRIAL_TIMER);

                            audio.PlayCue("level_complete");

                            int medal = global.CompletionTime(timer_id);
                            ShowComplete(medal);
                            global.UpdateMedalCounts();

                            int medal_id = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 180f - Vector2.UnitX * 520f, 7500, UIElementType.MEDAL_TIMES);
                            global.ui_manager[1].ui_element[medal_id].button = global.level_num - 1;
                            global.ui_manager[1].ui_element[medal_id].display_string = "LEVEL " + global.LevelString(global.level_num);

                            if (UnlockExtremeLevels())
                            {
                                int unlock_message = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 180, 8000, UIElementType.BONUS_LOCK_POPUP);

                                if (unlock_message > -1)
                                {
                                    global.ui_manager[1].ui_element[unlock_message].display_string = "EXTREME LEVELS UNLOCKED!";
                                    global.ui_manager[1].ui_element[unlock_message].anim_state3 = 0f;
                                    global.ui_manager[1].ui_element[unlock_message].anim_state4 = 1.5f;
                                }
                            }


                            player_manager.player[0].PlayShake(VibrationType.BLAST_STRONG, 1f, false);
                            DotExplosion();

                        }
                        else if (global.next_level > -1)
                        {
                            sub_state = (int)GameSubState.WARP_TO_LEVEL;
                            state_timer = 0f;
                        }

                        break;

                    case (int)GameSubState.KILL_PLAYER:
                        // A death sequence lasting 2 s. Bloom rises 0.002 per update and the
                        // camera zooms out by camera_fade × 0.4 per update. From 1.5 s,
                        // bg_fill_flash = (t − 1.5) × 2 reaches 1 at 2 s, when the level respawns.
                        global.bloom.brightness_overload = Math.Min(global.bloom.brightness_overload + 0.002f, 1.0f);

                        camera_fade = Math.Min(0.02f, camera_fade + 0.0001f);
                        camera.scale += camera_fade * 0.4f;
                        if (state_timer > 1.5f) {
                            global.bg_fill_flash = (state_timer - 1.5f) * 2f;
                        }


                        if (state_timer > 2f)
                        {
                            ResetGameplay();
                            sub_state = (int)GameSubState.SPAWN;
                            ui_manager[1].DestroyType(UIElementType.BUTTON_POPUP2);
                            
                        }

                        if (input.Controllers[0].ButtonY == 1 && CanSkipLevel(global.level_num))
                        {
                            
                            if (!global.trial_mode)
                            {
                                // The full version moves to the next level number. Trial mode
                                // moves to the next demo level, wrapping around the list.
                                global.level_num++;
                            }
                            else
                            {
                                global.level_num = NextUnlockedLevel(global.level_num);
                            }

                            // The destination is unlocked before respawning, so the skip keeps it
                            // open once progress is saved.
                            global.level_stats[global.level_num - 1].locked = false;
                            
                            
                            sub_state = (int)GameSubState.SPAWN;
                            global.ResetTimer(timer_id);
                            ResetGameplay();
                            ui_manager[1].DestroyType(UIElementType.BUTTON_POPUP2);
                            MaybeSaveToDevice();
                        }
                        
                        break;

                    case (int)GameSubState.KILL_ENEMY:
                        // Eases the camera toward 0.4, using the camera_fade left over from play.
                        // Enemies within a radius of the player that grows by (width + height) ×
                        // 0.12 per second are killed, and the player flashes. After 1 s the
                        // chooser opens with NextUnlockedLevel preselected.
                        camera.scale = camera.scale * (1f - camera_fade) + 0.4f * camera_fade;

                        enemy_manager.KillCloseEnemy(player_manager.player[0].position, state_timer * (global.arena_width + global.arena_height) * 0.12f);
                        player_manager.player[0].AddFlash(0.05f);
                        if (state_timer > 1f)
                        {
                            
                            multi_button_id = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 220f, 7000, UIElementType.MULTI_BUTTON);
                            next_level = NextUnlockedLevel(global.level_num);

                            sub_state = (int)GameSubState.SELECT_LEVEL;
                        }
                        break;

                    case (int)GameSubState.SELECT_LEVEL:
                        

                        // Keeps clearing enemies and flashing the player while waiting for a
                        // button. X retries, and A goes to next_level, or to level 0 when it is
                        // negative, with a counted save. Y returns to level 0 with an immediate
                        // save. RB and LB step next_level through unlocked levels and set the
                        // chooser's anim_state2.
                        camera.scale = camera.scale * (1f - camera_fade) + 0.4f * camera_fade;

                        enemy_manager.KillCloseEnemy(player_manager.player[0].position, state_timer * (global.arena_width + global.arena_height) * 0.12f);
                        player_manager.player[0].AddFlash(0.05f);


                        if (input.Controllers[0].ButtonX == 1)
                        {
                            sub_state = (int)GameSubState.SPAWN;
                            global.ResetTimer(timer_id);
                            ResetGameplay();

                            KillAllUI();

                            global.bg_fill_flash = 1f;
                        }
                        else if (input.Controllers[0].ButtonA == 1)
                        {
                            global.bloom.brightness_overload = 0.2f;
                            global.bg_fill_flash = 1f;
                            KillAllUI();
                            ResetGameplay();

                            MaybeSaveToDevice();

                            if (next_level < 0)
                            {
                                
                                global.level_num = 0;
                            } 
                            else
                            {
                                global.level_num = next_level;
                            }
                            sub_state = (int)GameSubState.SPAWN;
                            ui_manager[1].DestroyType(UIElementType.BUTTON_POPUP2);
                            
                        }
                        else if (input.Controllers[0].ButtonY == 1)
                        {
                            
                            global.bloom.brightness_overload = 0.2f;
                            global.bg_fill_flash = 1f;
                            KillAllUI();
                            ResetGameplay();

                            SaveToDevice();

                            global.level_num = 0;

                            sub_state = (int)GameSubState.SPAWN;
                            ui_manager[1].DestroyType(UIElementType.BUTTON_POPUP2);
                        }
                        else if (input.Controllers[0].ButtonRB == 1)
                        {
                            next_level = NextUnlockedLevel(next_level);
                            if (multi_button_id > -1)
                            {
                                global.ui_manager[1].ui_element[multi_button_id].anim_state2 = 1f;
                            }
                        }
                        else if (input.Controllers[0].ButtonLB == 1)
                        {
                            next_level = PreviousUnlockedLevel(next_level);
                            if (multi_button_id > -1)
                            {
                                global.ui_manager[1].ui_element[multi_button_id].anim_state2 = 1f;
                            }
                        }
                        break;

                    case (int)GameSubState.WARP_TO_LEVEL:
                        // Warps to global.next_level. After 0.5 s the flash ramps as (t − 0.5) × 2
                        // and the UI is cleared on each update. At 1 s the level switches and
                        // next_level goes back to −1, so GAMEPLAY does not warp again.
                        camera.scale = camera.scale * (1f - camera_fade) + 0.4f * camera_fade;
                        global.bloom.brightness_overload = Math.Min(global.bloom.brightness_overload + 0.002f, 1.0f);
                        if (state_timer > 0.5f)
                        {
                            this.global.bg_fill_flash = (state_timer - 0.5f) * 2f;
                            KillAllUI();
                        }
                        if (state_timer > 1f)
                        {
                            ResetGameplay();
                            global.level_num = global.next_level;
                            global.next_level = -1;
                            sub_state = (int)GameSubState.SPAWN;
                        }
                        break;
                }
                // Input is read after the state machine, so the button checks above see the state
                // from the previous update.
                input.Update();

                player_manager.Update();
                enemy_manager.Update();
                item_manager.Update();
                ui_manager[0].Update(true);
                ui_manager[1].Update(true);
                // Each pool is updated by name; a pool added to ParticleType does not move until
                // it gets a line here.
                particle_manager[(int)ParticleType.fleck].Update();
                particle_manager[(int)ParticleType.pickup].Update();
                particle_manager[(int)ParticleType.spark].Update();
                particle_manager[(int)ParticleType.edge_particle].Update();
                particle_manager[(int)ParticleType.upper_dust].Update();
                particle_manager[(int)ParticleType.rising_dust].Update();
                particle_manager[(int)ParticleType.damage_dot].Update();
                particle_manager[(int)ParticleType.light].Update();
                particle_manager[(int)ParticleType.glow_dot].Update();
                particle_manager[(int)ParticleType.normal_render].Update();
                particle_manager[(int)ParticleType.normal_render2].Update();

                camera.Update();

                BackgroundUpdate();

                global.enemy_manager.SortEnemies();

                // Item pull is halved while player_power is on: 5 instead of 10.
                global.item_pull = global.player_power ? 5f : 10f;

                // With cheats on, holding A, B, X and Y together on level 0 calls
                // SetUnlocks(false).
                if (global.cheats && global.level_num == 0 && input.Controllers[0].ButtonA > 0 &&
                    input.Controllers[0].ButtonB > 0 && input.Controllers[0].ButtonX > 0 && input.Controllers[0].ButtonY > 0)
                {
                    global.SetUnlocks(false);
                }
            }
            else
            {
                player_manager.PauseVibrationOnly();

                // The Looping category is muted on every paused update. BackgroundUpdate sets its
                // volume again once play resumes.
                AudioCategory music = audio.engine.GetCategory("Looping");
                music.SetVolume(0f);
                UIFade();

                if (global.level_num != 0)
                    PauseMenu();
                else
                    MainMenu();
            }
        }
        #endregion Gameplay GameplayUpdate()

        /// <summary>
        /// In trial mode, finds the level's index in demo_levels and returns the next entry,
        /// wrapping at the end. A level missing from the list gives index −1 and so the first
        /// entry, 2. In the full version, steps to (level % 35) + 1, so 35 wraps to 1, and keeps
        /// stepping past locked levels and past level_num. From 7, with 8 locked and 9 open, it
        /// returns 9.
        /// </summary>
        public int NextUnlockedLevel(int level)
        {
            if (global.trial_mode)
            {
                int demo_level = -1;
                for (int i = 0; i < demo_levels.GetLength(0); i++)
                {
                    if (demo_levels[i] == level)
                    {
                        demo_level = i;
                    }
                }

                return demo_levels[(demo_level + 1) % demo_levels.GetLength(0)];
            }
            else
            {

                int next_lev = (level % 35) + 1;
                if (next_lev == global.level_num || global.level_stats[next_lev - 1].locked)
                {
                    return NextUnlockedLevel(next_lev);
                }
                else
                {
                    return next_lev;
                }
            }
        }

        /// <summary>
        /// (level + 33) % 35 + 1 steps back by one with wraparound: 5 gives 4, and 1 gives 35. In
        /// trial mode, (index + 7) % 8 is one step back, and a level missing from the list gives
        /// index 6, which is level 21.
        /// </summary>
        public int PreviousUnlockedLevel(int level)
        {
            if (global.trial_mode)
            {
                int demo_level = -1;
                for (int i = 0; i < demo_levels.GetLength(0); i++)
                {
                    if (demo_levels[i] == level)
                    {
                        demo_level = i;
                    }
                }

                return demo_levels[(demo_level + (demo_levels.GetLength(0) - 1)) % demo_levels.GetLength(0)];
            }
            else
            {

                int prev_lev = (level + 33) % 35 + 1;
                if (prev_lev == global.level_num || global.level_stats[prev_lev - 1].locked)
                {
                    return PreviousUnlockedLevel(prev_lev);
                }
                else
                {
                    return prev_lev;
                }
            }
        }

        /// <summary>
        /// Spawns the completion burst at the player: three fleck bursts and one normal_render2
        /// burst. The normal_render2 particles are drawn only into the normal map, so that part
        /// appears as distortion through the refraction pass.
        /// </summary>
        public void DotExplosion()
        {
            this.global.particle_manager[(int)ParticleType.fleck].CreateParticles(player_manager.player[0].position
                                           , 3, 0.1f, 0.15f, 0.045f, 0.055f, 0.7f, 0.8f,
                                            this.global.C_dot0, this.global.C_dot1, 0.6f, 0.8f);


            this.global.particle_manager[(int)ParticleType.fleck].CreateParticles(player_manager.player[0].position
                                           , 90, 5f, 7.5f, 0.15f, 0.07f, 0.5f, -0.002f,
                                            this.global.C_dot0, this.global.C_dot1);


            this.global.particle_manager[(int)ParticleType.fleck].CreateParticles(player_manager.player[0].position, 90, 10f, 11.5f, 0.12f, 0.06f, 0.5f, -0.002f,
                                            this.global.C_dot0, this.global.C_dot1);


            this.global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(player_manager.player[0].position
                                           , 3, 0.2f, 0.3f, 0.04f, 0.05f, 0.2f, 0.3f, 
                                            Color.White, Color.White, 0.7f, 0.8f);
        }

        /// <summary>
        /// Acts only while level 31 (index 30) is still locked. It needs at least 3 stars on each
        /// of levels 1 to 30, then unlocks levels 31 to 35. It returns true only on the call that
        /// unlocks them, so the message shows once.
        /// </summary>
        public bool UnlockExtremeLevels()
        {
            if (global.level_stats[30].locked)
            {
                for (int i = 0; i < 30; i++)
                {
                    if (global.level_stats[i].stars < 3)
                    {
                        return false;
                    }
                }

                for (int i = 30; i < 35; i++)
                {
                    global.level_stats[i].locked = false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Destroys the player once the timer's completion time exceeds GetRequiredTime.
        /// GameplayUpdate then sees Killed and enters KILL_PLAYER.
        /// </summary>
        public void MaybeKillPlayer()
        {
            float time = global.GetCompletionTime(timer_id);
            if (time > global.GetRequiredTime())
            {
                player_manager.player[0].Destroy();
            }
        }

        /// <summary>
        /// Skipping needs the full version, a level below 30, at least 5 completions with 0 stars,
        /// and the next level still locked. level_stats[level] is the next level's entry: for level
        /// 7 it checks stats[6] for completions and stars, and stats[7] for level 8's lock.
        /// </summary>
        public bool CanSkipLevel(int level)
        {
            if (global.trial_mode)
                return false;

            if (level >= 30)
                return false;

            if (global.level_stats[level-1].completions >= 5 && global.level_stats[level-1].stars < 1 
                && global.level_stats[level].locked)
            {
                return true;
            }
            return false;
        }
       

        /// <summary>
        /// The in-level pause menu. State 0 builds the title and buttons once. State 1 handles
        /// Start to resume, Y to return to the menu, X to restart and LT to change music. The menu
        /// ends with input.Update and a ui_manager[0] update, because GameplayUpdate's normal
        /// update block does not run while paused.
        /// </summary>
        public void PauseMenu()
        {

            switch (pause_state)
            {
                case 0:
                    // Start and X are set to 2 rather than 1, and the handlers in state 1 act only
                    // on a value of 1.
                    input.Controllers[0].ButtonStart = 2;
                    int pause_title_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 0, 7000, UIElementType.TITLE_POPUP);
                    this.ui_manager[0].ui_element[pause_title_id].anim_state = 250f;
                    this.ui_manager[0].ui_element[pause_title_id].anim_state2 = 170f;
                    this.ui_manager[0].ui_element[pause_title_id].display_string = "fluid";

                    int element1_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 100f - Vector2.UnitX * 80f, 7500, UIElementType.BUTTON_POPUP);
                    this.ui_manager[0].ui_element[element1_id].button = 1;
                    this.ui_manager[0].ui_element[element1_id].display_string = " RESUME GAME";

                    int element2_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 20f - Vector2.UnitX * 80f, 7500, UIElementType.BUTTON_POPUP);
                    this.ui_manager[0].ui_element[element2_id].button = 3;
                    this.ui_manager[0].ui_element[element2_id].display_string = " RESTART LEVEL";

                    int element3_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 20f - Vector2.UnitX * 80f, 7500, UIElementType.BUTTON_POPUP);
                    this.ui_manager[0].ui_element[element3_id].button = 4;
                    this.ui_manager[0].ui_element[element3_id].display_string = " LEVEL SELECT";

                    int element5_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 60f - Vector2.UnitX * 130f, 7500, UIElementType.BUTTON_POPUP);
                    this.ui_manager[0].ui_element[element5_id].button = -1;
                    this.ui_manager[0].ui_element[element5_id].display_string = "[LT]  CYCLE MUSIC";

                    int element4_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 140f - Vector2.UnitX * 80f, 7500, UIElementType.BUTTON_POPUP);
                    this.ui_manager[0].ui_element[element4_id].button = 2;
                    this.ui_manager[0].ui_element[element4_id].display_string = "OR [RT]  ZOOM";

                    pause_state = 1;
                    input.Controllers[0].ButtonX = 2;
                    break;

                case 1:
                    if (input.Controllers[0].ButtonStart == 1)
                    {
                        global.paused = false;
                        pause_state = 0;
                        
                        ui_manager[0].DestroyType(UIElementType.BUTTON_POPUP);
                        ui_manager[0].DestroyType(UIElementType.TITLE_POPUP);
                        
                    }
                    else if(input.Controllers[0].ButtonY == 1)
                    {
                        // Only sets return_to_menu; GameplayUpdate acts on it in its GAMEPLAY step
                        // once unpaused.
                        global.return_to_menu = true;

                        global.audio.PlayCue("ui_back");

                        global.paused = false;
                        pause_state = 0;
                        ui_manager[0].DestroyType(UIElementType.BUTTON_POPUP);
                        ui_manager[0].DestroyType(UIElementType.TITLE_POPUP);
                        ui_manager[1].DestroyType(UIElementType.BUTTON_POPUP2);
                    }
                    else if(input.Controllers[0].ButtonX == 1)
                    {
                        global.audio.PlayCue("ui_back");

                        global.paused = false;
                        pause_state = 0;
                        ui_manager[0].DestroyType(UIElementType.BUTTON_POPUP);
                        ui_manager[0].DestroyType(UIElementType.TITLE_POPUP);
                        // Restart goes back to SPAWN with the timer reset, without saving.
                        sub_state = (int)GameSubState.SPAWN;
                        global.ResetTimer(timer_id);
                        ResetGameplay();
                        ui_manager[1].DestroyType(UIElementType.BUTTON_POPUP2);
                    }
                    else if (input.Controllers[0].ButtonLT == 1 && global.game.sub_state != (int)GameSubState.SELECT_LEVEL)
                    {
                        global.PlayNextGameplayTrack();
                    }

                   


                    break;
            }
            input.Update();
            ui_manager[0].Update(true);
        }



        /// <summary>
        /// The level 0 version of the pause menu, shown instead of PauseMenu when level_num is 0.
        /// Start resumes and Back exits the game. It uses the same pause_state steps and the same
        /// trailing input and UI updates.
        /// </summary>
        public void MainMenu()
        {

            switch (pause_state)
            {
                case 0:
                    input.Controllers[0].ButtonStart = 2;
                    int pause_title_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 0, 7000, UIElementType.TITLE_POPUP);
                    this.ui_manager[0].ui_element[pause_title_id].anim_state = 220f;
                    this.ui_manager[0].ui_element[pause_title_id].anim_state2 = 70f;
                    this.ui_manager[0].ui_element[pause_title_id].display_string = "fluid";

                    int element1_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 0f - Vector2.UnitX * 80f, 7500, UIElementType.BUTTON_POPUP);
                    this.ui_manager[0].ui_element[element1_id].button = 1;
                    this.ui_manager[0].ui_element[element1_id].display_string = " RESUME GAME";

                    int element2_id = this.ui_manager[0].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 80f - Vector2.UnitX * 80f, 7500, UIElementType.BUTTON_POPUP);
                    this.ui_manager[0].ui_element[element2_id].button = 0;
                    this.ui_manager[0].ui_element[element2_id].display_string = " QUIT GAME";


                    pause_state = 1;
                    break;

                case 1:
                    if (input.Controllers[0].ButtonStart == 1)
                    {
                        global.paused = false;
                        pause_state = 0;

                        ui_manager[0].DestroyType(UIElementType.BUTTON_POPUP);
                        ui_manager[0].DestroyType(UIElementType.TITLE_POPUP);
                    }
                    else if (input.Controllers[0].ButtonBack == 1)
                    {
                        this.Exit();
                    }
                    break;


            }
            input.Update();
            ui_manager[0].Update(true);
        }

        /// <summary>
        /// Fills the HUD timer with the stored best time and HighUnlock's star count for the
        /// current level. Nothing happens when id is −1.
        /// </summary>
        public void UpdateTimer(int id)
        {
            if (id > -1)
            {
                UIElement timer = ui_manager[1].ui_element[id];
                string t;
                timer.anim_state2 = 0f;

                t = "BEST: ";
                t += this.global.GetBestTime(this.global.level_num - 1);

                timer.display_string = t;

                timer.text_color = this.global.C_friendly0;
                timer.stars = this.global.HighUnlock(this.global.level_num-1);
            }
        }

        /// <summary>
        /// A medal value other than −2 shows "BEST TIME!" with the stored star count. −2 shows the
        /// previous best time and the stars from NewTimeStars. Both forms show the level number and
        /// this run's time.
        /// </summary>
        public void ShowComplete(int medal)
        {
            int completion_id;
            UIElement completion;
            int med = medal;
            if (med != -2)
            {
                completion_id = this.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 200f, 8000, UIElementType.COMPLETION_TITLE);
                completion = this.ui_manager[1].ui_element[completion_id];
                completion.display_string = "LEVEL " + this.global.level_num.ToString();
                string name;

                name = "TIME: " + this.global.GetCompletionTimeString(timer_id);

                completion.display_string3 = name;
                name = "BEST TIME!";
                completion.display_string2 = name;
                completion.text_color = this.global.C_friendly0;
                completion.stars = this.global.HighUnlock(this.global.level_num - 1);
            }
            else
            {
                completion_id = this.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 200f, 8000, UIElementType.COMPLETION_TITLE);
                completion = this.ui_manager[1].ui_element[completion_id];
                completion.display_string = "LEVEL " + this.global.level_num.ToString();
                string name;

                name = "TIME: " + this.global.GetCompletionTimeString(timer_id);

                completion.display_string3 = name;
                name = "BEST: " + this.global.GetBestTime(this.global.level_num - 1);
                completion.display_string2 = name;

                completion.text_color = this.global.C_friendly0;
                completion.stars = this.global.NewTimeStars(timer_id);
            }
        }

        /// <summary>
        /// Shows the level number and its best time. Every fifth level adds TIME TRIAL as the third
        /// line.
        /// </summary>
        public void ShowLevelTitle()
        {
            int completion_id = this.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 200f, 8000, UIElementType.LEVEL_TITLE);
            UIElement completion = this.ui_manager[1].ui_element[completion_id];
            completion.display_string = "LEVEL " + this.global.LevelString(this.global.level_num);
            string name;

            name = "BEST: " + this.global.GetBestTime(this.global.level_num - 1);

            completion.display_string2 = name;
            completion.text_color = this.global.C_friendly0;

            completion.display_string3 = this.global.level_num % 5 == 0 ? "TIME TRIAL" : "";
        }

        /// <summary>
        /// Clears both UI layers and resets timer_id and counter_id to −1, so the next SPAWN
        /// creates a fresh timer and counter.
        /// </summary>
        public void KillAllUI()
        {
            ui_manager[1].DestroyAll();
            ui_manager[0].DestroyAll();
            timer_id = -1;
            global.counter_id = -1;
        }

        public static float FULL_BRIGHT = 0f;

        /// <summary>
        /// Chooses the three friendly colors for the level; the first matching rule wins.
        /// Time-trial levels use the g set at 5 stars and C_1f3..5 below. Other levels with 5 stars
        /// use the g set, as does level 0 when all_5star is set. Levels below 30 use C_1f0..2 and
        /// the rest use C_1f6..8, so level 31 with 3 stars falls to the last rule.
        /// </summary>
        public void SetLevelColors()
        {
            if (global.level_num % 5 == 0 && global.level_num != 0)
            {
                if (global.level_stats[global.level_num - 1].stars > 4)
                {
                    global.C_friendly0 = this.global.C_1f0g;
                    global.C_friendly1 = this.global.C_1f1g;
                    global.C_friendly2 = this.global.C_1f2g;
                }
                else
                {
                    global.C_friendly0 = this.global.C_1f3;
                    global.C_friendly1 = this.global.C_1f4;
                    global.C_friendly2 = this.global.C_1f5;
                }
            }
            else if (global.level_num > 0 && global.level_stats[global.level_num - 1].stars > 4)
            {
                global.C_friendly0 = this.global.C_1f0g;
                global.C_friendly1 = this.global.C_1f1g;
                global.C_friendly2 = this.global.C_1f2g;
            }
            else if (global.level_num == 0 && global.all_5star)
            {

                global.C_friendly0 = this.global.C_1f0g;
                global.C_friendly1 = this.global.C_1f1g;
                global.C_friendly2 = this.global.C_1f2g;
            }
            else if (global.level_num < 30)
            {
                global.C_friendly0 = this.global.C_1f0;
                global.C_friendly1 = this.global.C_1f1;
                global.C_friendly2 = this.global.C_1f2;  
            }
            else
            {
                global.C_friendly0 = this.global.C_1f6;
                global.C_friendly1 = this.global.C_1f7;
                global.C_friendly2 = this.global.C_1f8;
            }

            global.C_enemy1 = this.global.C_1e1;
            global.C_enemy2 = this.global.C_1e2;

            // C_friendly3 is the midpoint of C_friendly1 and C_friendly2. The player takes
            // C_friendly2 below.
            global.C_friendly3 = Color.Lerp(global.C_friendly1, global.C_friendly2, 0.5f);

            player_manager.player[0].color = global.C_friendly2;
        }

        /// <summary>
        /// Called from MenuUpdate and from unpaused GameplayUpdate. Music volume is 1 −
        /// bg_fill_flash, so a full white flash silences the Looping category and stops it. The
        /// loop filters follow power_time and vortex_max, and each loop stops once its source
        /// reaches zero. pulse completes a cycle every 628 updates, and bg_fill_flash then drops by
        /// 0.02, clamped to 0..1.
        /// </summary>
        public void BackgroundUpdate()
        {
            AudioCategory music = audio.engine.GetCategory("Looping");
            music.SetVolume(Math.Max(0f, 1f - global.bg_fill_flash));
            if (global.bg_fill_flash >= 1.0f)
            {
                music.Stop(AudioStopOptions.AsAuthored);
            }

            // The filter value is power_time as a percentage of MAX_POWER_TIME: half the power
            // time left gives 50.
            global.audio.UpdateFilter("Power_Loop", 100 * (player_manager.player[0].power_time / Player.MAX_POWER_TIME));
            global.audio.UpdateFilter("Vortex_Loop", 100f - global.vortex_max);
            if (player_manager.player[0].power_time == 0f && global.power_loop.IsPlaying)
            {
                global.power_loop.Stop(AudioStopOptions.AsAuthored);
            }
            if (global.vortex_max <= 0f && global.vortex_loop.IsPlaying)
            {
                global.vortex_loop.Stop(AudioStopOptions.AsAuthored);
            }

            pulse = (pulse + 0.01f) % MathHelper.TwoPi;
            pulse_out = 0.5f + 0.5f * (float)Math.Sin(pulse);

            global.bg_fill_flash = Math.Max(0f, Math.Min(1f, global.bg_fill_flash - 0.02f));
            UIFade();

            if (game_state != GameState.GS_CONTROL)
            {
                // The glow particles only spawn outside the title sequence.
                WaterUpdate();
            }
        }

        /// <summary>
        /// Every 0.6 to 0.8 s, spawns one glow_dot light particle at the arena center. It is sized
        /// 0.8 × DiagonalSize / 512 and tinted 70% to 100% of the way from C_friendly0 to
        /// C_friendly1. DrawWater fades it and destroys it.
        /// </summary>
        public void WaterUpdate()
        {
            light_timer -= Global.FRAMETIME;
            if (light_timer <= 0f)
            {
                float max_scale = 0.8f * DiagonalSize() / 512f;
                particle_manager[(int)ParticleType.glow_dot].CreateLightParticles(Global.ARENA_CENTER,
                    1, -0.4f, -0.3f, 0.001f, 0.002f, Vector2.One * max_scale,
                    Color.Lerp(global.C_friendly0, global.C_friendly1, global.RandomRange(0.7f, 1f)));

                light_timer = global.RandomRange(0.6f, 0.8f);
            }
        }

        /// <summary>
        /// The arena diagonal minus 0.3 × arena_corner. A 1200 × 900 arena with a corner of 100
        /// gives 1500 − 30 = 1470.
        /// </summary>
        public float DiagonalSize()
        {
            return (Vector2.UnitX * this.global.arena_width + Vector2.UnitY * this.global.arena_height).Length() - global.arena_corner * 0.3f;
        }


        /// <summary>
        /// Moves ui_fade 0.1 toward 0 while paused or zoomed and toward 1 otherwise, clamped to
        /// 0..1.
        /// </summary>
        public void UIFade()
        {
            if (global.paused || camera.zoom_level)
            {
                ui_fade = Math.Max(0f, ui_fade - 0.1f);
            }
            else
            {
                ui_fade = Math.Min(1f, ui_fade + 0.1f);
            }

        }

        /// <summary>
        /// controller is a player index passed as an int. If CanBuyGame approves it, the
        /// marketplace opens through Guide. Otherwise any existing lock popup is replaced with a
        /// PROFILE CANNOT BUY GAMES message at GetCenter's position, and the back sound plays.
        /// </summary>
        public void MaybeBuyGame(int controller)
        {
            if (((PlayerIndex)controller).CanBuyGame())
            {
                Guide.ShowMarketplace((PlayerIndex)controller);
            }
            else
            {
                ui_manager[1].DestroyType(UIElementType.BONUS_LOCK_POPUP);
                
                Vector2 center = this.global.GetCenter();
                int bonus_unlock_id = ui_manager[1].CreateUIElement(center, 8000, UIElementType.BONUS_LOCK_POPUP);
                if (bonus_unlock_id > -1)
                {
                    ui_manager[1].ui_element[bonus_unlock_id].display_string = "PROFILE CANNOT BUY GAMES";
                    ui_manager[1].ui_element[bonus_unlock_id].anim_state4 = 1.5f;
                }

                audio.PlayCue("ui_back");
            }
        }
    }
}
