/*
 * Represents one controller-driven player in the arena. It fades in with a spawn intro. After
 * that, each Update turns stick and button input into thrust, camera zoom and game-state changes,
 * counts down its power timer while keeping the shared power flag and fade in step, animates warps
 * between two points, and drives particles, looping audio filters and rumble. Rumble requests go
 * into a fixed ring of envelope slots that UpdateShakes samples from the keyframe table and
 * reduces to vibr_left and vibr_right. Create or Respawn must run before Update, and input must be
 * set first because Update and the control handlers read it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Evade
{
    /// <summary>
    /// Primary user-controlled entity
    /// </summary>
    public class Player : EntityBase
    {
        #region Vibration
        /// <summary>
        /// Size of the rumble ring buffer; it is also the particle count for three spawn-burst
        /// calls in Update, so changing it changes that effect too.
        /// </summary>
        public const int MAX_ACTIVE_SHAKES = 20;

        /// <summary>
        /// Ring index of the slot the next non-replacing PlayShake writes; it wraps to 0 after the
        /// last slot, overwriting the oldest entry whether or not it is still active.
        /// </summary>
        public int next_shake;
        /// <summary>
        /// The four shake arrays are parallel and indexed by slot: shake_type selects the vibration
        /// table row, shake_time is seconds into that row's envelope, and shake_strength scales
        /// both wheels.
        /// </summary>
        public VibrationType[] shake_type;
        public float[] shake_strength;
        public float[] shake_time;
        public bool[] shake_active;
        #endregion


        #region Member Variables
        /// <summary>
        /// Index into input.Controllers, also copied into entity_num on respawn.
        /// </summary>
        public int player_num;      // the player number of this player
        /// <summary>
        /// Spawn intro progress from 0 to 1; Respawn sets 0 and Update raises it by half a unit per
        /// second, so the intro lasts two seconds and normal play starts only once it reaches 1.
        /// </summary>
        public float alpha;         // for spawning and respawning

        public Color color;         // display color
        public Vector2 scale;

        /// <summary>
        /// Pickup highlight from 0 to 1, raised by AddFlash and decayed each frame in Update.
        /// </summary>
        public float pickup_flash;
        /// <summary>
        /// Phase in radians, advanced by 0.1 per Update and wrapped at 2π.
        /// </summary>
        public float pulse;

        // special effect when warping from one end of the arena to the other
        public float warp_time;
        /// <summary>
        /// warp_pos1 is the position while warp_time is 1 and warp_pos2 while it is 0; Update moves
        /// between them while warping is true.
        /// </summary>
        public Vector2 warp_pos1;
        public Vector2 warp_pos2;
        public bool warping;
        /// <summary>
        /// Values below 2 give a horizontal particle spread when the warp ends, other values a
        /// vertical one.
        /// </summary>
        public int warp_type;

        // blinking animation
        public float blink_timer = 4f;
        /// <summary>
        /// Eyelid openness from 0 to 1, stepped by 0.25 per frame, so a blink closes in four frames
        /// and reopens in four.
        /// </summary>
        public float blink_fade = 1f;
        public bool blinking;

        /// <summary>
        /// wiggle is a phase in radians; wiggle_out and wiggle_out2 are the resulting angles, with
        /// wiggle2 lagging wiggle by 0.25 rad.
        /// </summary>
        public float wiggle;
        public float wiggle_out;
        public float wiggle2;
        public float wiggle_out2;
        /// <summary>
        /// Strength of steering across the current motion, 0 to 1, set in ProcessInput and fed to
        /// the Player_Speed audio filter.
        /// </summary>
        public float turning;
        #endregion

        #region Input Variables
        private const float quick_in = 0.75f;
        private const float quick_out = 0.25f;
        /// <summary>
        /// Per-frame blend weights for UpdateSpeed outside a charge: each frame keeps 98% of the
        /// value and takes 2% of the target, so about 34 frames close half the gap (0.98^34 ≈
        /// 0.50).
        /// </summary>
        private const float smooth_in = 0.98f;
        private const float smooth_out = 1f - smooth_in;

        /// <summary>
        /// Read by Update, ProcessInput and the control handlers, so it must be assigned before the
        /// first of those calls.
        /// </summary>
        public InputHandler input;              // main input system
        /// <summary>
        /// Recomputed each normal-state frame by UpdateSpeed from acc_desired, so direct writes
        /// last only until then.
        /// </summary>
        public float acceleration;              // how fast to accelerate the player
        /// <summary>
        /// Eye squint factor between 0.35 and 1, set by UpdateAnimation from speed.
        /// </summary>
        public float speed_squint = 1f;         // squint a little at high speed
        public float move_dir;
        /// <summary>
        /// Smoothed facing target for UpdateRotation, blending stick input with the current
        /// direction.
        /// </summary>
        public Vector2 desired_direction = Vector2.Zero;
        /// <summary>
        /// Combined wheel strengths from UpdateShakes: the largest active envelope per wheel, or 0
        /// when the vibration option is off.
        /// </summary>
        public float vibr_left;
        public float vibr_right;

        public bool charge;
        /// <summary>
        /// Multiplier on stick thrust in ProcessInput; both zoom branches set it to 1.
        /// </summary>
        public float zoom_speed;
        /// <summary>
        /// Lagging copy of speed that drives the second movement loop's filter.
        /// </summary>
        public float delayed_speed;
        /// <summary>
        /// Seconds of power left; Update counts it down and clears global.player_power when it
        /// reaches 0.
        /// </summary>
        public float power_time;
        /// <summary>
        /// max_desired and acc_desired are the eased targets that UpdateSpeed scales into max_speed
        /// and acceleration.
        /// </summary>
        public float max_desired;
        public float acc_desired;
        /// <summary>
        /// Looping movement cues created and started at the end of the spawn intro and stopped in
        /// Destroy.
        /// </summary>
        public Cue loop1;
        public Cue loop2;
        public static float MAX_POWER_TIME = 7.0f;       // seconds per power
        #endregion


        #region Vibration Presets
        // time, left wheel, right wheel
        public float[,] vibration = { 
           {
                0.000f ,0.200f ,0.200f ,
                0.100f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f,
               -1.000f, 0.000f, 0.000f, 
               -1.000f,
           },// pickup
           {
                0.000f ,0.450f ,0.300f ,
                0.100f ,0.250f ,0.100f ,
                0.400f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f,
           },// bounce
           {
                0.000f ,0.200f ,0.300f ,
                0.200f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f,
               -1.000f, 0.000f, 0.000f, 
               -1.000f,
           },// power charge
           {
                0.000f ,0.400f ,0.700f ,
                0.050f ,0.300f ,0.300f ,
                0.350f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f,
               -1.000f,
           },// power start
           {
                0.000f ,0.500f ,0.500f ,
                0.200f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// charged bounce
           {
                0.000f ,1.000f ,0.900f ,
                0.300f ,0.700f ,0.500f ,
                0.800f ,0.300f ,0.000f ,
                2.500f ,0.000f ,0.000f ,
               -1.000f, 
           },// charged block bounce, charged boundary bounce
           {
                0.000f ,0.250f ,0.000f ,
                0.100f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// boundary bounce
           {
                0.000f ,0.000f ,0.300f ,
                0.100f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// circle bounce
           {
                0.000f ,0.150f ,0.300f ,
                0.200f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// block bounce
           {
                0.000f ,0.600f ,0.900f ,
                0.300f ,0.200f ,0.200f ,
                0.800f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// collision
           {
                0.000f ,0.700f ,0.100f ,
                0.300f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// enemy death
           {
                0.000f ,1.000f ,1.000f ,
                0.400f ,0.700f ,0.300f ,
                1.000f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// player death
           {
                0.000f ,0.000f ,0.450f ,
                0.400f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 0.000f, 0.000f,
               -1.000f,
           },// power end
           {
                0.000f ,0.000f ,0.150f ,
                0.150f ,0.150f ,0.300f ,
                0.800f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f, 
               -1.000f, 
           },// heal
           {
                0.000f ,0.400f ,0.150f ,
                0.250f ,0.300f ,0.000f ,
                0.700f ,0.000f ,0.000f ,
               -1.000f, 0.000f, 0.000f,
               -1.000f,
           },// powerup 
        };
        #endregion




        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="g">main Global object reference</param>
        public Player(Global g)
        {
            // Only allocates the rumble slots and marks the player dead; position, speed and the
            // rest come from Create or Respawn.
            global          = g;
            alive       = false;

            shake_type = new VibrationType[MAX_ACTIVE_SHAKES];
            shake_strength = new float[MAX_ACTIVE_SHAKES];
            shake_time = new float[MAX_ACTIVE_SHAKES];
            shake_active = new bool[MAX_ACTIVE_SHAKES];
            next_shake = 0;

            entity_type = EntityType.PLAYER;
        }

        #region Controller Vibration
        /// <summary>
        /// Starts a rumble envelope of type vt scaled by s. With replace set, the first active slot
        /// of the same type restarts at time 0 with the new strength and nothing is added. If there
        /// is no such slot, or replace is false, the envelope takes the next ring slot: with
        /// next_shake at 19 it lands in slot 19 and next_shake wraps to 0.
        /// </summary>
        public void PlayShake(VibrationType vt, float s, bool replace = false)
        {
            if (replace)
            {
                for (int i = 0; i < Player.MAX_ACTIVE_SHAKES; i++)
                {
                    // shake_active must be checked because inactive slots keep their old type
                    // values.
                    if (vt == shake_type[i] && shake_active[i])
                    {
                        // replace the vibration already in progress
                        shake_time[i] = 0f;
                        shake_strength[i] = s;
                        return;
                    }
                }
            }

            shake_type[next_shake] = vt;
            shake_time[next_shake] = 0f;
            shake_strength[next_shake] = s;
            shake_active[next_shake] = true;
            next_shake = (next_shake + 1) % MAX_ACTIVE_SHAKES;
        }

        /// <summary>
        /// Keeps track of active vibrations and calculates their effects
        /// </summary>
        public void UpdateShakes(bool pause_only)
        {
            float acc_left = 0f;
            float acc_right = 0f;
            float s_left;
            float s_right;

            // Each active slot is sampled at its current time, and each wheel takes the maximum
            // across slots rather than the sum, so two 0.3 envelopes still give 0.3, not 0.6.
            for (int i = 0; i < Player.MAX_ACTIVE_SHAKES; i++)
            {
                if (shake_active[i])
                {
                    // With pause_only, slots whose type value is above MENU_PRESS neither
                    // contribute nor advance, so they resume from the same point later.
                    if (pause_only && shake_type[i] > VibrationType.MENU_PRESS) 
                    { 
                        continue; 
                    }

                    s_left  = GetLeftVibration((int)shake_type[i], shake_time[i]) * shake_strength[i];
                    s_right = GetRightVibration((int)shake_type[i], shake_time[i]) * shake_strength[i];

                    // The sample functions return -1 once t passes the envelope's last keyframe,
                    // and the negative product ends the slot; time advances only on frames the
                    // slot contributes.
                    if (s_left >= 0f)
                    {
                        acc_left = Math.Max(acc_left, s_left);
                        acc_right = Math.Max(acc_right, s_right);

                        shake_time[i] += Global.FRAMETIME;
                    }
                    else
                    {
                        shake_active[i] = false;
                    }
                }
            }
            // The option only affects the stored strengths; envelopes keep running either way.
            if (global.option_vibration)
            {
                vibr_left = acc_left;
                vibr_right = acc_right;
            }
            else
            {
                vibr_left = 0f;
                vibr_right = 0f;
            }
        }

        /// <summary>
        /// Samples the left-wheel level of vibration row v, chosen by the integer VibrationType
        /// value, at t seconds. Each row holds keyframes of three floats (time, left, right) ending
        /// at the first negative time. The scan steps by 3: an exact time match returns that level,
        /// the first later keyframe passes the previous and current times, t and both left levels
        /// to global.MapRange, and the terminator returns -1. t must not be negative, or index -3
        /// would be read.
        /// </summary>
        public float GetLeftVibration(int v, float t)
        {
            bool done = false;
            int id = 0;

            while (!done)
            {
                if (t == vibration[v, id])
                {
                    return vibration[v, id + 1];
                }
                // For the bounce row (keyframes at 0, 0.1 and 0.4 s), t = 0.25 passes 0.1 and
                // stops at id 6, calling MapRange with times 0.1 and 0.4, t 0.25, and left levels
                // 0.25 and 0.
                if (t < vibration[v, id])
                {
                    return global.MapRange(vibration[v, id - 3], vibration[v, id], t, vibration[v, id - 2], vibration[v, id + 1]);
                }
                // t is never below a negative time, so the terminator is caught only here; at t =
                // 0.5 in the bounce row id reaches 9 and -1 is returned.
                if (vibration[v, id] < 0f) { return -1f; }
                id += 3;
            }
            return 0f;
        }

        /// <summary>
        /// Same keyframe scan as GetLeftVibration, but it returns or maps the third value of each
        /// keyframe, the right-wheel level.
        /// </summary>
        public float GetRightVibration(int v, float t)
        {
            bool done = false;
            int id = 0;

            while (!done)
            {
                if (t == vibration[v, id])
                {
                    return vibration[v, id + 2];
                }

                if (t < vibration[v, id])
                {
                    // For the bounce row at t = 0.25 this passes times 0.1 and 0.4 with right
                    // levels 0.1 and 0.
                    return global.MapRange(vibration[v, id - 3], vibration[v, id], t, vibration[v, id - 1], vibration[v, id + 2]);
                }
                if (vibration[v, id] < 0f)
                {
                    return -1f;
                }
                id += 3;
            }
            return 0f;
        }
        #endregion

        #region Create and Respawn
        /// <summary>
        /// Create the player at the given position
        /// </summary>
        /// <param name="p">starting pos</param>
        /// <param name="p_num">player number</param>
        public void Create(Vector2 p, int p_num)
        {
            // AddToCell registers the entity in its collision grid cell, which Destroy undoes with
            // RemoveFromCell.
            Respawn(p, p_num);
            AddToCell();
        }

        /// <summary>
        /// Similar to Create, but does not add the entity back to
        /// its collision grid cell
        /// </summary>
        /// <param name="p">starting pos</param>
        /// <param name="p_num">player number</param>
        public void Respawn(Vector2 p, int p_num)
        {
            // Resets every per-life value but leaves the grid cell registration as it is.
            player_num      = p_num;
            entity_num      = player_num;

            position        = p;
            // alpha 0 sends the following Updates into the spawn intro rather than normal play.
            alpha           = 0f;
            color           = global.C_friendly2;
            scale.X         = 0.4f;
            scale.Y         = 0.4f;

            direction       = Vector2.Zero;
            movement        = Vector2.Zero;

            speed           = 0f;
            delayed_speed   = 0f;
            turning         = 0f;

            // speed, delayed_speed and turning are already 0 here, so this pushes zero to all
            // three movement filters.
            UpdateLoopingAudio();

            // These reset values differ from UpdateSpeed's non-charge targets (0.08, 0.03, 0.001,
            // acceleration 1.3), so they ease toward those targets over later frames.
            friction.X      = 0.15f;
            friction.Y      = 0.05f;
            friction.Z      = 0.002f;

            max_desired     = max_speed = 9f;
            acc_desired     = acceleration = 1.1f;
            // Update overwrites size on every non-warping frame, intro included, so 20 holds only
            // until then.
            size            = 20f;

            // Only a spawn more than 0.1 above the centre (smaller Y) gets π; anything else,
            // including the centre line, gets 0.
            if (position.Y + 0.1f < Global.ARENA_CENTER.Y)
            {
                rotation = MathHelper.Pi;
            }
            else
            { 
                rotation = 0f; 
            }

            desired_direction = Vector2.Zero;
            move_dir        = 0f;

            bounce          = 0.55f;

            charge          = false;

            vibr_left       = 0f;
            vibr_right      = 0f;

            alive           = true;
            // Clears the shared power flag on global, not just this player's timer.
            global.player_power = false;
            power_time      = 0f;

            pickup_flash    = 0f;

            warping         = false;
            warp_time       = 0f;
            warp_pos1       = Vector2.Zero;
            warp_pos2       = Vector2.Zero;
            warp_type       = 0;
        }
        #endregion


        #region Destroy
        /// <summary>
        /// Destroys the player entity with fancy effects
        /// </summary>
        public void Destroy()
        {
            // Leaving the grid cell means Create, not Respawn, is needed to register the player
            // again.
            alive = false;
            RemoveFromCell();

            global.camera.ZoomLevel(false);

            // A layered burst at the death position: wide fast particles and slower inner ones of
            // the same types, then sparks and white particles.
            global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 200, 8.0f, 11.0f, 0.1f, 0.04f, 0.45f, -0.001f, global.C_friendly2, global.C_friendly2);
            global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, 120, 9.0f, 10.0f, 0.15f, 0.08f, 0.45f, 0.002f, global.C_friendly2, global.C_friendly2);
            global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 120, 2.0f, 3.5f, 0.12f, 0.06f, 0.4f, -0.001f, global.C_friendly2, global.C_friendly2);
            global.particle_manager[(int)ParticleType.pickup].CreateParticles(position,  40, 1.5f, 3.0f, 0.2f, 0.1f, 0.4f, 0.002f, global.C_friendly2, global.C_friendly2);
            
            global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 4, 0.1f, 0.15f, 0.05f, 0.08f, 5f, 6.5f, color, color, 2f, 3.5f);

            global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position, 30, 9.0f, 10.0f, 0.12f, 0.07f, 0.35f, 0.001f, Color.White, Color.White);
            global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position, 15, 1.5f, 2.5f, 0.12f, 0.07f, 0.35f, 0.001f, Color.White, Color.White);
            global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(position, 3, 0.1f, 0.15f, 0.01f, 0.05f, 0.4f, 0.5f, Color.White, Color.White, 1.1f, 1.2f);

            // The death rumble goes through the ring buffer like any other shake and plays out
            // over the following UpdateShakes calls.
            PlayShake(VibrationType.PLAYER_DEATH, 1f, false);
            global.camera.PlayShake(CameraShakeType.BIG_EXPLOSION, 1f, true);
            global.CreateExplosion(position, 800f, 0f, 15f, 4f, color);

            global.audio.PlayCue("player_death");
            
            // loop1 and loop2 are assigned only when the spawn intro completes in Update, so
            // Destroy relies on that intro having finished at least once.
            loop1.Stop(AudioStopOptions.AsAuthored);
            loop2.Stop(AudioStopOptions.AsAuthored);

            // Zeroing speed, turning and delayed_speed before UpdateLoopingAudio sends zero to all
            // three filters at once instead of letting delayed_speed decay.
            delayed_speed = 0f;
            turning = 0f;
            speed = 0f;
            UpdateLoopingAudio();
        }
        #endregion

        #region Update
        /// <summary>
        /// Update the player
        /// </summary>
        public void Update()
        {
            // A disconnected controller pauses the game on every frame until it reconnects; the
            // rest of Update still runs this frame.
            if (!input.Controllers[player_num].Connected)
            {
                global.paused = true;
            }

            // warp_time runs down to 0 with step FRAMETIME × (4 − 6·|0.5 − warp_time|), a rate of
            // 1 per second at warp_time 1 or 0 and 4 per second at 0.5, easing in and out.
            if (warping)
            {
                warp_time = Math.Max(0f, warp_time - Global.FRAMETIME * (4f - 6f * Math.Abs(0.5f - warp_time)));
                
                // Linear blend: at warp_time 1 the player sits on warp_pos1, at 0 on warp_pos2,
                // and at 0.5 halfway.
                position = warp_pos1 * warp_time + warp_pos2 * (1f - warp_time);
                // Bloom overload peaks at 0.5 mid-warp and falls to 0 at both ends.
                global.bloom.brightness_overload = 0.5f - Math.Abs(0.5f - warp_time);

                // On arrival warping ends, and the landing flash and spread particles fire once.
                if (warp_time <= 0f)
                {
                    warping = false;

                    global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(position, 1, 0.05f, 0.1f, 0.02f, 0.03f, 3f, 4f, Color.White, Color.White, 2.5f, 2.5f);
                    global.CreateExplosion(position, 600f, 0f, 10f, 10f, color);

                    if(warp_type < 2)
                        global.particle_manager[(int)ParticleType.normal_render].CreateSpreadHParticles(position, 45f, 10, 2f, 4.5f, 0.4f, 0.5f, -0.007f, -1f, -0.8f, Color.White, 0.2f);
                    else
                        global.particle_manager[(int)ParticleType.normal_render].CreateSpreadVParticles(position, 45f, 10, 2f, 4.5f, 0.4f, 0.5f, -0.007f, -1f, -0.8f, Color.White, 0.2f);
                }
            }
            else
            {
                // intro thing
                if (alpha < 1f)
                {
                    Vector2 temp_v = Vector2.Zero;
                    // The ring radius (1.2 − alpha)·150 shrinks from 180 at alpha 0 to 30 at alpha
                    // 1, and particles start on it moving inward along −temp_v.
                    alpha = Math.Min(1f, alpha + Global.FRAMETIME * 0.5f);
                    float radius = (1.2f - alpha) * 150f;
                    for (int i = 0; i < 2; i++)
                    {
                        temp_v = global.RandomUnitVector();
                        global.particle_manager[(int)ParticleType.pickup].CreateParticles(position + temp_v * radius, 1, -temp_v, 2f * (1.3f - alpha), -1f, 0.001f, 0f, 0f, Vector2.One, Vector2.One * -0.015f, color, 0f);
                        global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position + temp_v * radius, 1, -temp_v, 2f * (1.3f - alpha), -1f, 0.001f, 0f, 0f, Vector2.One * 0.6f, Vector2.One * -0.025f, Color.White, 0f);
                        
                    }
                    // Flecks spawn on a ring 1.3 times wider, with inward speed 4·(1.3 − alpha)
                    // falling from 5.2 to 1.2 over the intro.
                    for (int i = 0; i < 6; i++)
                    {
                        temp_v = global.RandomUnitVector();
                        global.particle_manager[(int)ParticleType.fleck].CreateParticles(position + temp_v * radius * 1.3f, 1, -temp_v, 4f * (1.3f - alpha), -1.5f, 0.001f, 0f, 0f, Vector2.One * global.RandomRange(0.2f, 0.3f), Vector2.One * -0.01f, color, 0f);
                    }

                    // Only frames where alpha has passed 0.995 reach this burst, which also
                    // creates and starts both movement loops that Destroy later stops.
                    if (alpha > 0.995f)
                    {
                        global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 30, 5.0f, 6.5f, 0.13f, 0.05f, 1.2f, -0.002f, color, color);
                        global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 30, 5.0f, 6.5f, 0.13f, 0.05f, 1.0f, -0.002f, color, color);
                        global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 30, 4.5f, 6.5f, 0.15f, 0.05f, 1.0f, -0.002f, color, color);
                        global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 30, 4.5f, 6.5f, 0.15f, 0.05f, 0.8f, -0.002f, color, color);

                        global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, Player.MAX_ACTIVE_SHAKES, 4.5f, 6.0f, 0.4f, 0.2f, 1.0f, 0.002f, color, color);
                        global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, Player.MAX_ACTIVE_SHAKES, 4.5f, 6.0f, 0.3f, 0.2f, 0.9f, 0.003f, color, color);
                        global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, Player.MAX_ACTIVE_SHAKES, 4.5f, 6.0f, 0.2f, 0.2f, 0.8f, 0.004f, color, color);

                        global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position, 30, 4.5f, 6.0f, 0.15f, 0.1f, 0.7f, 0.001f, Color.White, Color.White);

                        PlayShake(VibrationType.PLAYER_DAMAGE, 1f, false);

                        loop1 = global.audio.GetCue("player_move1");
                        loop1.Play();
                        loop2 = global.audio.GetCue("player_move2");
                        loop2.Play();
                    }
                    // A new heal shake is added every intro frame with strength equal to alpha, so
                    // these fill the ring and overwrite older slots as the intro goes on.
                    PlayShake(VibrationType.PLAYER_HEAL, alpha, false);
                }
                // normal state
                else
                {
                    // Runs before ProcessInput so the thrust there uses this frame's acceleration.
                    UpdateSpeed();

                    // Cleared only after UpdateSpeed has read it.
                    charge = false;

                    // With global.player_hold set, no thrust, zoom or button action happens, but
                    // motion and border collision still run.
                    if (!global.player_hold)
                    {
                        ProcessInput();
                    }
                    UpdateMotionComplex();
                    CollideWithBorders();

                    // particle effects
                    float temp_v = 0.4f + Math.Min(speed * 0.04f, 0.4f);

                    // temp_v goes from 0.4 at rest to 0.8 at speed 10 and above, and is the last
                    // argument of each trail particle.
                    global.particle_manager[(int)ParticleType.pickup].CreateParticles(position,  1,                            direction, 0.0f, 0.4f, 0.01f, 0f,    0f,    Vector2.One * 0.02f * size,          Vector2.One * -0.002f,                   color, temp_v);
                    global.particle_manager[(int)ParticleType.fleck].CreateParticles(position + (global.RandomUnitVector() * size * 0.4f),  1, direction, 0.05f * speed, 0.35f, 0.001f, 0f,    0f,    Vector2.One * global.RandomRange(0.1f, 0.2f), Vector2.One * -0.001f,                   color, temp_v);
                    global.particle_manager[(int)ParticleType.fleck].CreateParticles(position + (global.RandomUnitVector() * size * 0.7f),  1, direction, 0.1f * speed, 0.35f,  0.001f, 0f,    0f,    Vector2.One * global.RandomRange(0.05f, 0.15f), Vector2.One * -0.001f,                   color, temp_v);
                    global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position,  1,                            direction,  0.0f, 0.35f, 0.01f, 0f,    0f,    Vector2.One * 0.01f * size,          Vector2.One * -0.001f, Color.White, temp_v);

                    // During power, one extra white particle per frame is scaled by player_fade.
                    if (global.player_power)
                    {
                        global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position,  1,                            0.45f,  0.5f, 0.002f, 0.003f, 0.4f,    0.5f,    Color.White,          Color.White, 0.8f * global.player_fade, 0.9f * global.player_fade);
                    }

                    UpdateLoopingAudio();
                }

                // Skipped on any frame where warping has become true since the check at the top of
                // Update.
                if (!warping)
                {
                    // power state
                    if (power_time > 0f)
                    {
                        // Clamped at 0, so the end effects below fire only on the frame the timer
                        // reaches zero.
                        power_time = Math.Max(0f, power_time - Global.FRAMETIME);
                        if (power_time == 0f)
                        {
                            global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 2, 0.3f, 0.4f, 0.02f, 0.035f, 2f, 3f, global.C_friendly1, global.C_friendly0, 1.2f, 1.8f);
                            global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(position, 1, 0.3f, 0.4f, 0.04f, 0.045f, 2f, 2.5f, Color.White, Color.White, 1.2f, 1.5f);
                            global.CreateExplosion(position, 650f, 0f, 3f, 3f, Color.White);
                            PlayShake(VibrationType.PLAYER_DAMAGE, 1.3f, false);
                            global.audio.PlayCue("power_end");
                        }
                    }
                    // Clears the shared flag on every frame this player's power_time is 0.
                    if (power_time == 0f)
                    {
                        global.player_power = false;
                    }

                    // The fade-in test reads player 0's power_time, not this instance's. The fade
                    // climbs by FRAME_TIME_30 per frame while power is on with over a second left,
                    // and otherwise drops by FRAMETIME per frame.
                    if (global.player_power && global.player_manager.player[0].power_time > 1f)
                    {
                        global.player_fade = Math.Min(1f, global.player_fade + Global.FRAME_TIME_30);
                    }
                    else
                    {
                        // In the last second of power, fmm = 1.25 − power_time grows from 0.25 to
                        // 1.25, so the warning sparks and explosion swell as power runs out; at
                        // 0.5 s left fmm is 0.75 and the radius argument is 300.
                        if (global.player_power && power_time < 1f)
                        {
                            float fmm = 1.25f - power_time;
                            global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 1, 0.3f, 0.35f, 0.02f, 0.025f, 3f, 3.5f, global.C_friendly1, global.C_friendly0, 0.8f * fmm, 1f * fmm);
                            global.CreateExplosion(position, 400f * fmm, 0f, 1f * fmm, 1f, Color.White);
                        }
                        global.player_fade = Math.Max(0f, global.player_fade - Global.FRAMETIME);
                    }


                    // update rotation
                    UpdateRotation(0.8f, 0.15f);

                    // animation
                    UpdateAnimation();


                    // size ranges from 21 to 42 and scale from 0.4 to 0.8 as player_fade goes from
                    // 0 to 1.
                    size            = 21f + 21f * global.player_fade;
                    scale.X = scale.Y = 0.4f + 0.4f * global.player_fade;
                    
                    // The flash falls by FRAME_TIME_30 per frame, and color blends from
                    // C_friendly2 toward C_dot0 by the amount left.
                    pickup_flash    = Math.Max(pickup_flash - Global.FRAME_TIME_30, 0f);
                    color           = Color.Lerp(global.C_friendly2, global.C_dot0, pickup_flash);

                    // At 0.1 rad per frame, one pulse cycle takes about 63 frames.
                    pulse           = (pulse + 0.1f) % MathHelper.TwoPi;
                    // Outside the gameplay, enemy-kill and level-select sub-states, the camera is
                    // zoomed out every frame.
                    if (global.game.sub_state != (int)GameSubState.GAMEPLAY && global.game.sub_state != (int)GameSubState.KILL_ENEMY && global.game.sub_state != (int)GameSubState.SELECT_LEVEL)
                    {
                        global.camera.ZoomLevel(false);
                    }
                }
            }
        }

        /// <summary>
        /// Animate the player entity
        /// </summary>
        public void UpdateAnimation()
        {
            // A blink starts when the countdown reaches 0, and the next is scheduled 3 to 6
            // seconds later; the first comes after 4 seconds, since Respawn does not reset
            // blink_timer.
            blink_timer = Math.Max(0f, blink_timer - Global.FRAMETIME);
            if (blink_timer <= 0f)
            {
                blinking = true;
                blink_timer = global.RandomRange(3f, 6f);
            }
            if (blinking)
            {
                blink_fade = Math.Max(0f, blink_fade - 0.25f);
                if (blink_fade <= 0f)
                {
                    blinking = false;
                }
            }
            else
            {
                blink_fade = Math.Min(1f, blink_fade + 0.25f);
            }

            // Speed 10 gives 1 − 0.4 = 0.6; from speed 16.25 up it stays at 0.35.
            speed_squint = Math.Max(0.35f, 1f - speed * 0.04f);
            // The phase advances 0.05 + 0.05·speed rad per frame, so faster motion speeds the
            // wiggle; wiggle_out swings ±15° and wiggle_out2 ±25°, each halved at full
            // player_fade.
            wiggle = (wiggle + (0.05f + 0.05f * speed)) % MathHelper.TwoPi;
            wiggle_out = 15f * MathHelper.Pi / 180f * (float)Math.Sin(wiggle) * (1f - global.player_fade * 0.5f);

            // wiggle2 is derived from the wrapped wiggle each frame, so it needs no wrapping of
            // its own.
            wiggle2 = wiggle - 0.25f;
            wiggle_out2 = 25f * MathHelper.Pi / 180f * (float)Math.Sin(wiggle2) * (1f - global.player_fade * 0.5f);
        }

        /// <summary>
        /// Rotate the player model over time to look more aesthetic
        /// </summary>
        /// <param name="cap">rotational speed cap</param>
        /// <param name="accel">rotational acceleration</param>
        public void UpdateRotation(float cap, float accel)
        {
            // Turns only while desired_direction is longer than 0.1; below that, rotation holds.
            if (desired_direction.LengthSquared() > 0.01f)
            {
                float desired_angle = global.VectorToAngle(desired_direction) + (float)Math.PI;
                float angle_diff = global.AngleDiff(desired_angle, rotation);

                // With Update's arguments, each frame closes 15% of the angle difference, capped
                // at 0.8 rad: a 2 rad difference gives a 0.3 rad step.
                angle_diff = accel * angle_diff;

                if (angle_diff < -cap)
                    angle_diff = -cap;
                else if (angle_diff > cap)
                    angle_diff = cap;

                // C# % keeps the sign, so rotation stays between −2π and 2π rather than being
                // wrapped into a positive range.
                rotation = (rotation - angle_diff) % MathHelper.TwoPi;
            }
        }

        /// <summary>
        /// Add pickup flash
        /// </summary>
        /// <param name="flash">amount of pickup flash</param>
        public void AddFlash(float flash)
        {
            // Flash accumulates across pickups but never exceeds 1; Update decays it.
            pickup_flash = Math.Min(1f, pickup_flash + flash);
        }

        /// <summary>
        /// Update movement speed during powers and zoom states
        /// </summary>
        public void UpdateSpeed()
        {
            // With charge set, each value moves 25% of the way per frame toward a fixed point:
            // friction (0.06, 0.02, 0.0006), max_desired 24 and acc_desired 0.4. For example,
            // max_desired = 0.75·m + 6 settles where m = 24.
            if(charge)
            {
                friction.X      = friction.X      * 0.75f + 0.015f;
                friction.Y      = friction.Y      * 0.75f + 0.005f;
                friction.Z      = friction.Z      * 0.75f + 0.00015f;
                max_desired     = max_desired     * 0.75f + (9f * 2f / 3f);
                acc_desired     = acc_desired     * 0.75f + 0.10f;
            }
            else
            {
                // Otherwise they ease toward friction (0.08, 0.03, 0.001), max_desired 9 and
                // acc_desired 1.3 at the smooth_in/smooth_out rate.
                friction.X      = friction.X      * smooth_in + 0.08f   * smooth_out;
                friction.Y      = friction.Y      * smooth_in + 0.03f   * smooth_out;
                friction.Z      = friction.Z      * smooth_in + 0.001f  * smooth_out;
                max_desired     = max_desired     * smooth_in + 9f      * smooth_out;
                acc_desired     = acc_desired     * smooth_in + 1.3f    * smooth_out;
            }
            
            // Full power fade cuts both by 20%, and a super round multiplies max speed by 1.5 and
            // acceleration by 1.45: max_desired 9, fade 1 and a super round give 9 × 0.8 × 1.5 =
            // 10.8.
            max_speed       = max_desired * (1f - 0.20f * global.player_fade) * (global.super_round ? 1.5f : 1f);
            acceleration    = acc_desired * (1f - 0.20f * global.player_fade) * (global.super_round ? 1.45f : 1f);
        }
        #endregion

        #region Input
        
        /// <summary>
        /// Process player controller input
        /// </summary>
        public void ProcessInput()
        {
            // The following if has no braces, so in the enemy-kill sub-state the whole zoom
            // if/else is skipped and the zoom stays as it is. Zooming in needs a level above 0 and
            // A or the right trigger above 0.
            if (global.game.sub_state != (int)GameSubState.KILL_ENEMY)
            if (global.level_num > 0 && (input.Controllers[player_num].ButtonA > 0 || input.Controllers[player_num].ButtonRT > 0))
            {
                global.camera.ZoomLevel(true);
                zoom_speed = 1f;
            }
            else
            {
                global.camera.ZoomLevel(false);
                zoom_speed = 1f;
            }

            Vector2 left_stick  = input.Controllers[player_num].LeftStick;
            Vector2 right_stick = input.Controllers[player_num].RightStick;
            // The left stick's Y axis is inverted before it is used for thrust and direction.
            left_stick.Y        *= -1f;
            right_stick.X       *= -1f;

            // stick_length is the squared length, taken before normalizing; sticks beyond length 1
            // are clamped to unit length so diagonals give no extra thrust.
            float stick_length = left_stick.LengthSquared();
            if (stick_length > 1.0f)
            {
                left_stick.Normalize();
            }

            // smooth direction vector towards stick length
            if (stick_length > 0.01f)
            {
                // With the stick active, the target is 60% stick and 40% current direction;
                // released, it drifts 7.5% per frame toward direction, and holds if the player is
                // not moving either.
                desired_direction = left_stick * 0.6f + direction * 0.4f;
            }
            else if (direction.LengthSquared() > 0.01f)
            {
                desired_direction = desired_direction * 0.925f + direction * 0.075f;
            }

            // move_diff is read only when movement is longer than 0.1, which keeps a normalized
            // zero vector out of the calculation.
            Vector2 move_diff = movement;
            move_diff.Normalize();
            if (stick_length > 0.01f && movement.LengthSquared() > 0.01f)
            {
                // turning is 1 − |cos| of the angle between motion and stick, times stick length:
                // 0 pushing along or against the motion, 1 at full tilt sideways, 0.5 at half tilt
                // sideways.
                turning = Vector2.Dot(move_diff, left_stick);
                turning = 1f - Math.Abs(turning);
                turning *= left_stick.Length();
            }
            else
            {
                turning = 0f;
            }


            // ddd rises from 1/3 at the centre to 1 at full tilt, so thrust is
            // len·ddd·acceleration: half tilt gives 0.5 × 0.667 ≈ 0.33 of acceleration.
            float ddd = (left_stick.Length() + 0.5f) / 1.5f;
            AddMotion(left_stick * (acceleration * ddd * zoom_speed));
            
            // Set to 1 the first time any stick input arrives; this method never resets it.
            if (global.player_moved == 0)
            {
                if (left_stick.LengthSquared() > 0f && zoom_speed > 0f)
                {
                    global.player_moved = 1;
                }
            }

            // These buttons compare with 1, unlike the zoom check, which accepts any value above
            // 0. The left trigger skips to the next gameplay track except on level select.
            if(input.Controllers[player_num].ButtonLT == 1)
            {
                if(global.game.sub_state != (int)GameSubState.SELECT_LEVEL)
                {
                    global.PlayNextGameplayTrack();
                }
            }

            // X during gameplay on a level above 0 sends the game back to the spawn sub-state and
            // resets the game timer.
            if (input.Controllers[player_num].ButtonX == 1 && global.level_num > 0 && global.game.sub_state == (int)GameSubState.GAMEPLAY)
            {
                global.game.sub_state = (int)GameSubState.SPAWN;
                global.ResetTimer(global.game.timer_id);
            }

            if (input.Controllers[player_num].ButtonY == 1 && global.level_num > 0 && global.game.sub_state == (int)GameSubState.GAMEPLAY)
            {
                // special delayed return to the menu
                global.return_to_menu = true;
            }

            // Start pauses only during the gameplay sub-state.
            if (input.Controllers[player_num].ButtonStart == 1 && global.game.sub_state == (int)GameSubState.GAMEPLAY)
            {
                global.paused = true;
            }
        }

        public void UpdateLoopingAudio()
        {
            // delayed_speed chases speed slowly when speeding up (0.8% per frame) and faster when
            // slowing (2.5%), so the second loop's filter lags acceleration more than braking.
            if (speed > delayed_speed)
                 delayed_speed = delayed_speed * 0.992f + speed * 0.008f;
            else
                delayed_speed = delayed_speed * 0.975f + speed * 0.025f;

            // Player_Speed gets turning × min(10, speed) × 30, at most 300 for a full sideways
            // turn at speed 10 or more; at speed 5 with turning 0.5 it is 75.
            global.audio.UpdateFilter("Player_Move1",   speed * 9f);
            global.audio.UpdateFilter("Player_Move2",   delayed_speed * 9f);
            global.audio.UpdateFilter("Player_Speed",   turning * Math.Min(10f, speed) * 30f);
        }
        #endregion

        #region Control Handler
        /// <summary>
        /// Each handler below polls this player's controller and returns true when the button value
        /// equals 1.
        /// </summary>
        public bool Unpause()
        {
            if (input.Controllers[player_num].ButtonStart == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zeroes the motors directly through input, without changing vibr_left, vibr_right or the
        /// active shakes.
        /// </summary>
        public void PauseVibration()
        {
            input.SetControllerVibration(player_num, 0f, 0f);
        }

        public bool Select()
        { 
            if(input.Controllers[player_num].ButtonA == 1)
            {
                return true;
            }
            return false;
        }

        public bool EasySelect()
        {
            if (input.Controllers[player_num].ButtonX == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Either Back or B counts as deselect.
        /// </summary>
        public bool Deselect()
        {
            if (input.Controllers[player_num].ButtonBack == 1 || input.Controllers[player_num].ButtonB == 1)
            {
                return true;
            }
            return false;
        }

        public bool MenuUp()
        {
            if (input.Controllers[player_num].MenuUp == 1)
            {
                return true;
            }
            return false;
        }

        public bool MenuDown()
        {
            if (input.Controllers[player_num].MenuDown == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses Y, the same button that requests a return to the menu in ProcessInput.
        /// </summary>
        public bool MenuHidden()
        {
            if (input.Controllers[player_num].ButtonY == 1)
            {
                return true;
            }
            return false;
        }
        #endregion
    } // end of class Player
}
