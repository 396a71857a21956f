/*
 * Runs one pickup or interactive object in the playfield: dots, the bubble, the power orb, boost
 * arrows, level-select rings, black holes and warps. Create sets per-type size, textures, scale
 * and colour; Update animates and emits particles every frame; CollideWithPlayers tests each
 * player's distance and triggers the type's effect. For pickups that effect is Destroy. Destroy
 * ends dots and power orbs at once, but leaves the bubble alive in a dying state that Update
 * drives through MaybeDie. All side effects go through the shared global object: particle
 * managers, audio cues, enemy and UI managers, and counters.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Evade
{
    public class Item : EntityBase
    {
        /// <summary>
        /// Index given to Create and copied into entity_num; it also staggers a dot's starting
        /// rotation and a level ring's pulse phase.
        /// </summary>
        public int item_num;
        /// <summary>
        /// Index of this ring's button popup in ui_manager[1], or -1 for none. After a level is
        /// picked it becomes -2: Update recreates popups only at -1 and destroys them only above
        /// -1, so -2 blocks both.
        /// </summary>
        public int button_popup = -1;
        /// <summary>
        /// Index of the medal-times popup in ui_manager[1], with the same -1 and -2 rules as
        /// button_popup.
        /// </summary>
        public int times_popup = -1;
        /// <summary>
        /// Fade value: rises by FRAMETIME per Update while active, up to 1. In the last second of
        /// dying it follows death_timer down, and it is forced to 1 on contact.
        /// </summary>
        public float alpha;
        /// <summary>
        /// Second alpha, 0.75 unless the type sets another value; level rings pulse it and warps
        /// fade it in as their lockout ends.
        /// </summary>
        public float alpha2;
        public Color color;
        /// <summary>
        /// Main sprite scale, set per type in Create and then animated each frame by bubble, power,
        /// level-ring and warp items.
        /// </summary>
        public Vector2 scale;
        /// <summary>
        /// Second scale, set per type in Create; dots, for example, use 0.14 or 0.1 depending on
        /// the level.
        /// </summary>
        public Vector2 scale2;
        /// <summary>
        /// Cached square of size, computed after the type switch in Create; it must be recomputed
        /// if size changes.
        /// </summary>
        public float size_sq;
        /// <summary>
        /// Reused per type: a wrapping phase angle for bubble, power and level ring; a random
        /// countdown for dot and black hole; a sound cooldown for boost; a lockout for warp; and a
        /// 0 to 1 growth factor for a dying bubble.
        /// </summary>
        public float timer;
        /// <summary>
        /// Set only by Destroy on a bubble; while true, Update calls MaybeDie and
        /// CollideWithPlayers ignores the item.
        /// </summary>
        public bool dying;
        /// <summary>
        /// Seconds left for a dying bubble, starting at 10 and reduced by FRAMETIME in MaybeDie.
        /// </summary>
        public float death_timer;

        /// <summary>
        /// Create rewrites the four BOOST_* directions to BOOST, so Update and CollideWithPlayers
        /// handle all arrows through the single BOOST case.
        /// </summary>
        public ItemType type;

        public int texture_index;
        /// <summary>
        /// Normal-map texture index, or -1 when the type has none (bubble and boost).
        /// </summary>
        public int texture_normal;

        /// <summary>
        /// Fraction by which a dot is drawn toward a player each call; once above zero the dot
        /// keeps being pulled even outside the pull radius.
        /// </summary>
        public float closeness;

        /// <summary>
        /// Alpha fades in only while this is set; Activate sets it, and level rings start with it
        /// set.
        /// </summary>
        public bool active;

        /// <summary>
        /// For a level ring, the level number (level - 1 indexes level_stats and the medal popup).
        /// For a warp, values below 2 choose horizontal particle spreads, and the value is passed
        /// to WarpPosition and stored as the player's warp_type.
        /// </summary>
        public int level;
        public bool locked;

        /// <summary>
        /// One-frame flag: CollideWithPlayers sets it while a player overlaps a level ring, and
        /// Update reads it and then clears it, so it stays set only while overlap is reported again
        /// between Updates.
        /// </summary>
        public bool expand;
        /// <summary>
        /// Latch that plays the ui_move sound once per entry; Update clears it on the first frame
        /// without expand.
        /// </summary>
        public bool expanded;
        /// <summary>
        /// Per-type meaning: dot endgame glow (0 to 1), boost spawn ramp, level ring growth (0 to
        /// 0.2), and warp phase angle.
        /// </summary>
        public float highlight;

        /// <summary>
        /// Flips after each boost arrow particle so consecutive arrows alternate between the item
        /// colour and a blend of the friendly colours.
        /// </summary>
        public bool alternate;

        /// <summary>
        /// Stores only the global reference and the entity kind; Create must run before Update or
        /// CollideWithPlayers.
        /// </summary>
        public Item(Global g)
        {
            global = g;
            entity_type = EntityType.ITEM;
        }

        public void Destroy()
        {
            // Types not listed here (boost, warp, level ring, black hole) do nothing when
            // destroyed.
            switch (type)
            {
                case ItemType.BUBBLE:
                    global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 4, 0.1f, 0.25f, 0.02f, 0.04f, 3.5f, 4.5f, color, color, 2.5f, 3f); //color ring
                    global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position, 2, 0.05f, 0.15f, 0.02f, 0.05f, 2f, 3f, Color.White, Color.White, 2.5f, 3f);
                    // The bubble is not killed here: alive stays true and dying starts a ten-unit
                    // countdown, so it keeps swirling enemies through MaybeDie until death_timer
                    // drops below zero.
                    death_timer = 10f;
                    timer = 0f;
                    dying = true;
                    global.player_manager.player[0].PlayShake(VibrationType.POWERUP_PICKUP, 1f);
                    global.audio.PlayCue("pickup_bubble");
                    // An XNA Cue cannot be restarted once stopped, so the old loop is stopped and
                    // a fresh cue is fetched from the audio engine before playing.
                    if (global.vortex_loop.IsPlaying)
                    {
                        global.vortex_loop.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.AsAuthored);
                    }
                    global.vortex_loop = global.audio.GetCue("vortex_loop");
                    global.vortex_loop.Play();
                    global.vortex_max = 100f;
                    break;

                case ItemType.DOT:
                    // Outside bonus rounds each dot spawns one floater per difficulty step, each
                    // one unit from the dot in a random direction; difficulty 3 gives three
                    // floaters.
                    if (!global.bonus_round)
                    {
                        for (int e = 0; e < global.difficulty; e++)
                        {
                            global.enemy_manager.CreateEnemy(position + global.RandomUnitVector(), EnemyType.ET_FLOATER);
                        }
                    }

                    global.particle_manager[(int)ParticleType.edge_particle].CreateParticles(position, 1, 0.1f, 0.15f, 0.02f, 0.035f, 3.5f, 4f, global.C_dot0, global.C_dot1, 1.8f, 2.2f);
                    global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 20, 3.5f, 5f, 0.12f, 0.06f, 0.35f, -0.002f, global.C_dot0, global.C_dot1);
                    alive = false;
                    // Counted against dots_total, which Create increments; Update uses the
                    // difference between the two for the endgame glow.
                    global.dots_collected++;
                    global.FlashCounter(global.counter_id);
                    global.player_manager.player[0].AddFlash(0.3f);
                    global.audio.PlayCue("pickup_dot");
                    break;

                case ItemType.POWER:
                    // Power is granted globally and to player 0's timer, whichever player touched
                    // the orb.
                    global.player_power = true;
                    global.player_manager.player[0].power_time = Player.MAX_POWER_TIME;
                    global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 4, 0.03f, 0.1f, 0.03f, 0.05f, 3.5f, 4.5f, color, color, 2.5f, 3f); //color ring
                    global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, 120, 4.5f, 5.5f, 0.15f, 0.08f, 0.6f, 0.003f, global.C_friendly2, Color.Lerp(global.C_friendly2, global.C_friendly1, 0.6f));
                    global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 120, 4.5f, 5.5f, 0.12f, 0.06f, 0.8f, -0.0002f, global.C_friendly2, Color.Lerp(global.C_friendly2, global.C_friendly1, 0.6f));
                    global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(position, 2, 0.03f, 0.1f, 0.02f, 0.03f, 2.5f, 3f, Color.White, Color.White, 2.5f, 3f);
                    alive = false;
                    global.player_manager.player[0].PlayShake(VibrationType.POWERUP_PICKUP, 1f);
                    global.audio.PlayCue("pickup_power");
                    // Restarts the power loop the same way as the vortex loop, with a new cue,
                    // because a stopped cue cannot be replayed.
                    if (global.power_loop.IsPlaying)
                    {
                        global.power_loop.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.AsAuthored);
                    }
                    global.power_loop = global.audio.GetCue("power_loop");
                    global.power_loop.Play();
                    break;
            }
        }

        /// <summary>
        /// Called by Update once per frame while a bubble is dying; it fades the sprite, decays the
        /// vortex level and keeps enemies swirling until the timer runs out.
        /// </summary>
        public void MaybeDie()
        {
            death_timer -= Global.FRAMETIME;
            if (death_timer < 1f)
            {
                alpha = death_timer;
            }
            // vortex_max falls by at most 1 per call but never below ten times the time left.
            // Starting from Destroy's 100, it is at least 50 when death_timer reaches 5, and it
            // tends to zero at the end.
            global.vortex_max = Math.Max(death_timer * 10f, global.vortex_max - 1f);
            if (death_timer < 0f)
            {
                alive = false;
            }
            else
            {
                // Swirl strength stays 0.5 until the last second and then shrinks with
                // death_timer, so at 0.4 it is 0.2. The swirl is skipped in the KILL_ENEMY
                // sub-state.
                if (global.game.sub_state != (int)GameSubState.KILL_ENEMY)
                {
                    global.enemy_manager.SwirlEnemies(position, 850f, 0.15f, death_timer < 1f ? death_timer * 0.5f : 0.5f);
                }
            }
        }

        /// <summary>
        /// Resets the common fields to defaults, then lets the type switch override them. Fields
        /// such as level, locked, expand, direction and death_timer are not reset here except where
        /// a case sets them.
        /// </summary>
        public void Create(Vector2 pos, int i_num, ItemType it)
        {
            position = pos;
            item_num = i_num;
            entity_num = item_num;
            size = 10f;
            scale.X = scale.Y = 0.3f;
            alpha = 0f;
            color = global.C_white;
            timer = 0f;
            type = it;
            rotation = 0f;
            alive = true;
            dying = false;
            closeness = 0f;
            highlight = 0f;
            button_popup = -1;
            times_popup = -1;
            active = false;
            alternate = false;

            texture_normal = -1;
            alpha2 = 0.75f;

            switch (type)
            {
                case ItemType.DOT:
                    size = 15f;
                    color = global.RandomDotColor();
                    // Every fifth level number, including 0, uses the inverted ring textures for
                    // dots instead of the plain circle.
                    if (global.level_num % 5 == 0)
                    {
                        texture_index = (int)TextureList.INVERTED_RING;
                        texture_normal = (int)TextureList.NORMAL_INVERT;
                        scale.X = scale.Y = 0.2f;
                        scale2.X = scale2.Y = 0.14f;
                    }
                    else
                    {
                        texture_index = (int)TextureList.CIRCLE;
                        texture_normal = (int)TextureList.NORMAL_CIRCLE2;
                        scale.X = scale.Y = 0.2f;
                        scale2.X = scale2.Y = 0.1f;
                    }
                    // Staggers dot orientation by index: item 20 starts at 1 radian.
                    rotation = 0.05f * item_num;
                    global.dots_total++;
                    // Seeds the first colour change from the X position: x = 1300 gives 1.3 % 0.5
                    // = 0.3. A negative X gives a negative remainder, so the change happens on the
                    // first Update.
                    timer = (pos.X * 0.001f) % 0.5f;
                    break;

                case ItemType.BUBBLE:
                    scale.X = scale.Y = 0.5f;
                    size = 35f;
                    color = global.C_white;
                    texture_index = (int)TextureList.SWIRL;
                    texture_normal = -1;
                    scale2.X = scale2.Y = 0.55f;
                    rotation = global.RandomRange(0f, MathHelper.TwoPi);
                    break;

                case ItemType.POWER:
                    scale.X = scale.Y = 0.35f;
                    size = 35f;
                    color = global.C_white;
                    texture_index = (int)TextureList.POWER_SPIKES;
                    texture_normal = (int)TextureList.NORMAL_CIRCLE2;
                    scale2.X = scale2.Y = 0.25f;
                    rotation = global.RandomRange(0f, MathHelper.TwoPi);
                    break;

                case ItemType.BOOST_UP:
                case ItemType.BOOST_DOWN:
                case ItemType.BOOST_LEFT:
                case ItemType.BOOST_RIGHT:
                    scale.X = scale.Y = 0.5f;
                    size = 40f;
                    color = global.C_white;
                    switch (type)
                    {
                        case ItemType.BOOST_UP:
                            direction = -Vector2.UnitY;
                            break;
                        case ItemType.BOOST_DOWN:
                            direction = Vector2.UnitY;
                            break;
                        case ItemType.BOOST_LEFT:
                            direction = -Vector2.UnitX;
                            break;
                        case ItemType.BOOST_RIGHT:
                            direction = Vector2.UnitX;
                            break;
                    }
                    // The arrow sprite is turned a quarter turn from the push direction; Update
                    // adds another quarter turn to rotation to aim its arrow particles.
                    rotation = global.VectorToAngle(direction) + MathHelper.PiOver2;
                    texture_index = (int)TextureList.ARROWS;
                    texture_normal = -1;
                    // From here on the item is a generic BOOST; the push it gives comes from
                    // direction, set above.
                    type = ItemType.BOOST;
                    alpha2 = 0.5f;
                    break;

                case ItemType.SELECT_LEVEL:
                    scale.X = scale.Y = 1f;
                    size = 140f;
                    color = global.C_friendly0;
                    texture_index = (int)TextureList.GRADIENT_RING;
                    texture_normal = (int)TextureList.NORMAL_CIRCLE2;
                    scale2.X = scale2.Y = 1.25f;
                    locked = false;
                    // Level rings start active, so they fade in without Activate and Activate
                    // never fires its particle burst for them.
                    active = true;
                    alpha2 = 0.5f;
                    // Offsets each ring's pulse phase by index: ring 5 starts at 1 radian.
                    timer = 0.2f * item_num;
                    break;

                case ItemType.BLACK_HOLE:
                    scale.X = scale.Y = 1.5f;
                    size = 30f;
                    color = global.C_friendly2;
                    texture_index = (int)TextureList.GRADIENT_CIRCLE;
                    texture_normal = (int)TextureList.NORMAL_CIRCLE2;
                    scale2.X = scale2.Y = 1f;
                    alpha2 = 0.5f;
                    rotation = global.RandomRange(0f, MathHelper.TwoPi);
                    break;

                case ItemType.WARP:
                    scale.X = scale.Y = 0.5f;
                    size = 35f;
                    color = global.C_friendly2;
                    texture_index = (int)TextureList.INVERTED_RING;
                    texture_normal = (int)TextureList.NORMAL_RINGS2;
                    scale2.X = scale2.Y = 0.3f;
                    alpha2 = 0.5f;
                    rotation = global.RandomRange(0f, MathHelper.TwoPi);
                    break;
            }
            // Done after the switch because most cases change size.
            size_sq = size * size;
        }

        public void Activate()
        {
            // The guard makes the burst and the fade-in start happen only once.
            if (!active)
            {
                if (type != ItemType.SELECT_LEVEL)
                {
                    global.particle_manager[(int)ParticleType.edge_particle].CreateParticles(position, 1, 1.1f, 1.3f, -0.03f, -0.015f, -5f, -3.5f, color, color);
                    global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 1, 0.9f, 1.1f, -0.03f, -0.015f, -5f, -3.5f, color, color);
                }
                active = true;
            }
        }

        public void Update()
        {
            if (active && alpha < 1f)
            {
                alpha = Math.Min(1f, alpha + Global.FRAMETIME);
            }

            // MaybeDie runs before the type switch, so on the frame alive becomes false the dying
            // animation still runs once more.
            if (dying)
            {
                MaybeDie();
            }
            switch (type)
            {
                case ItemType.BUBBLE:
                    if (dying)
                    {
                        // While dying, timer becomes a 0 to 1 growth factor, so the particle
                        // spiral radius (80 to 120 times timer) widens over about one second; at
                        // timer 0.5 it is 40 to 60.
                        timer = Math.Min(1f, timer + Global.FRAMETIME);
                        // The sprite is hidden by zero scale; only particles show the dying
                        // bubble.
                        scale.X = scale.Y = 0f;
                        for (int i = 0; i < 2; i++)
                        {
                            float rand = global.RandomRange(0f, MathHelper.TwoPi);
                            Vector2 cpos = position + global.RandomRange(80f, 120f) * timer * global.AngleToVector(rand);
                            global.particle_manager[(int)ParticleType.pickup].CreateParticles(cpos, 1, global.AngleToVector(rand + Global.DEGREES_120), 2.2f, 0.5f, 0.003f, 0f, 0f, Vector2.One * global.RandomRange(0.01f, 0.02f), Vector2.One * 0.004f, global.C_friendly3, 1f * alpha);
                        }
                        if (global.RandomBool())
                        {
                            global.particle_manager[(int)ParticleType.upper_dust].CreateParticles(position, 1, Vector2.Zero, 0f, -2.5f * alpha, 0f, global.RandomRange(0f, MathHelper.TwoPi), global.RandomRange(0.02f, 0.03f), Vector2.One * (global.RandomRange(0.6f, 0.8f) * timer), Vector2.One * global.RandomRange(-0.012f, -0.008f), global.C_friendly3, 0f);
                        }
                        else
                        {
                            global.particle_manager[(int)ParticleType.rising_dust].CreateParticles(position, 1, Vector2.Zero, 0f, -2f * alpha, 0f, global.RandomRange(0f, MathHelper.TwoPi), global.RandomRange(0.03f, 0.04f), Vector2.One, Vector2.One * global.RandomRange(-0.02f, -0.015f), color, 0f);
                        }
                        // Ends the case early so the idle animation below does not overwrite the
                        // zero scale.
                        break;
                    }
                    // Phase wraps at 2π; the sprite spins at twice the phase and its scale
                    // breathes between 0.45 and 0.55.
                    timer = (timer + 0.03f) % MathHelper.TwoPi;
                    rotation = timer * 2f;
                    scale.Y = scale.X = (0.5f - (float)Math.Sin(timer) * 0.05f) * (dying ? death_timer * 0.1f : 1f);
                    if (global.RandomBool())
                    {
                        global.particle_manager[(int)ParticleType.rising_dust].CreateParticles(position, 1, Vector2.Zero, 0f, -2f * alpha, 0f, global.RandomRange(0f, MathHelper.TwoPi), global.RandomRange(0.03f, 0.04f), scale * 1.2f, Vector2.One * global.RandomRange(-0.02f, -0.012f), color, 0f);
                    }
                    else
                    {
                        global.particle_manager[(int)ParticleType.upper_dust].CreateParticles(position, 1, Vector2.Zero, 0f, -2f * alpha, 0f, global.RandomRange(0f, MathHelper.TwoPi), global.RandomRange(0.04f, 0.06f), Vector2.One * global.RandomRange(0.4f, 0.5f), Vector2.One * global.RandomRange(-0.01f, -0.007f), global.C_friendly3, 0f);
                    }
                    break;
                case ItemType.POWER:
                    // Slower phase than the bubble, spun the opposite way, with scale between 0.32
                    // and 0.38 at three times the phase rate.
                    timer = (timer + 0.015f) % MathHelper.TwoPi;
                    rotation = -timer;
                    scale.Y = scale.X = 0.35f + (float)Math.Sin(timer * 3f) * 0.03f;
                    if (global.RandomBool())
                    {
                        global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 1, scale.X * 0.75f, scale.X * 0.75f + 0.02f, 0.005f, 0.007f, 1.2f, 1.5f, global.C_white, global.C_friendly2, 0.4f * alpha, 0.5f * alpha);
                        global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, 1, scale.X * 0.75f, scale.X * 0.75f + 0.01f, 0.005f, 0.007f, 1.2f, 1.5f, global.C_friendly2, global.C_friendly2, 0.5f * alpha, 0.7f * alpha);
                    }
                    Vector2 a = global.RandomUnitVector();
                    global.particle_manager[(int)ParticleType.pickup].CreateParticles(position + a * 7f, 1, a, 0.5f, 0.5f, 0.001f, 0f, 0f, Vector2.One * global.RandomRange(0.15f, 0.2f), Vector2.One * 0.002f, Color.Lerp(global.C_friendly2, global.C_friendly1, 0.4f), alpha * 0.8f);
                    a = global.RandomUnitVector();
                    global.particle_manager[(int)ParticleType.fleck].CreateParticles(position + a * 5f, 1, a, 1f, 0.8f, 0.003f, 0f, 0f, Vector2.One * global.RandomRange(0.1f, 0.15f), Vector2.One * 0.001f, Color.Lerp(global.C_friendly2, global.C_friendly1, 0.4f), alpha * 0.6f);
                    break;
                case ItemType.DOT:
                    // Countdown to the next colour change and sparkle, re-armed to a random 0.4 to
                    // 0.8.
                    timer -= Global.FRAMETIME;
                    if (timer < 0f)
                    {
                        color = global.RandomDotColor();
                        global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, 1, 0.25f, 0.25f, 0.006f * (2f + highlight), 0.008f * (2f + highlight), 1.5f, 2f, color, global.C_white, 0.6f * (1f + highlight), 0.8f * (1f + highlight));
                        timer = global.RandomRange(0.4f, 0.8f);
                    }

                    // When fewer than 30 dots remain, highlight rises linearly: 12 left gives 1 -
                    // 12/30 = 0.6, and 0 left gives 1. It strengthens the sparkle speed and alpha
                    // above.
                    if (global.dots_total - global.dots_collected < 30)
                    {
                        highlight = 1f - (global.dots_total - global.dots_collected) / 30f;
                    }
                    break;
                // No per-frame work; arrow items created through Create never keep these types.
                case ItemType.BOOST_UP:
                case ItemType.BOOST_DOWN:
                case ItemType.BOOST_LEFT:
                case ItemType.BOOST_RIGHT:
                case ItemType.SELECT_QUIT:
                    break;

                case ItemType.BOOST:
                    // Sound cooldown set by CollideWithPlayers; clamping at 0 lets the equality
                    // test there fire again.
                    timer = Math.Max(0f, timer - Global.FRAMETIME);
                    // Adds about 1/15 per frame, so an arrow particle is emitted roughly every 15
                    // Updates, then the ramp restarts from zero.
                    highlight = Math.Min(1f, highlight + 0.066666667f);
                    if (highlight >= 1f)
                    {
                        Vector2 dir = global.AngleToVector(rotation + MathHelper.PiOver2);
                        if (alternate)
                        {
                            global.particle_manager[(int)ParticleType.damage_dot].CreateArrowParticles(position - dir * 60f, 1, dir, rotation + MathHelper.PiOver2, 1.5f, Vector2.One * 0.375f, 1.5f, color);
                        }
                        else
                        {
                            global.particle_manager[(int)ParticleType.damage_dot].CreateArrowParticles(position - dir * 60f, 1, dir, rotation + MathHelper.PiOver2, 1.5f, Vector2.One * 0.375f, 1.5f, Color.Lerp(global.C_friendly2, global.C_friendly1, 0.5f));
                        }
                        alternate = !alternate;
                        highlight = 0f;
                    }
                    break;

                case ItemType.SELECT_LEVEL:
                    // Pulse phase for the ring, advancing 0.06 per frame and wrapping at 2π.
                    timer = (timer + 0.06f) % MathHelper.TwoPi;
                    if (expand)
                    {
                        // Growth is capped at 0.2 and rises twice as fast as it shrinks in the
                        // other branch.
                        highlight = Math.Min(highlight + 0.02f, 0.2f);
                        // Popups are made only when none exists (-1), so after a level is picked
                        // (-2) none reappear.
                        if (button_popup == -1)
                        {
                            // Normal levels get a play button and a medal-times panel; the panel's
                            // button field gets the zero-based level index.
                            if (level < Global.LEVEL_CREDITS)
                            {
                                button_popup = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 300f - Vector2.UnitX * 0f, 7500, UIElementType.BUTTON_POPUP2);
                                global.ui_manager[1].ui_element[button_popup].button = 2;
                                global.ui_manager[1].ui_element[button_popup].display_string = "PLAY LEVEL " + global.LevelString(level);
                                
                                times_popup = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER - Vector2.UnitY * 180f - Vector2.UnitX * 520f, 7500, UIElementType.MEDAL_TIMES);
                                global.ui_manager[1].ui_element[times_popup].button = level - 1;
                                global.ui_manager[1].ui_element[times_popup].display_string = "LEVEL " + global.LevelString(level);
                            }
                            else if (!global.player_hold)
                            {
                                if (level == Global.LEVEL_CREDITS)
                                {
                                    //credits
                                    button_popup = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 300f - Vector2.UnitX * 0f, 7500, UIElementType.BUTTON_POPUP2);
                                    global.ui_manager[1].ui_element[button_popup].button = 2;
                                    global.ui_manager[1].ui_element[button_popup].display_string = global.trial_mode ? "BUY FULL GAME" : "VIEW CREDITS";
                                }
                                else if (level == Global.LEVEL_HELP)
                                {
                                    //help
                                    button_popup = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 300f - Vector2.UnitX * 0f, 7500, UIElementType.BUTTON_POPUP2);
                                    global.ui_manager[1].ui_element[button_popup].button = 2;
                                    global.ui_manager[1].ui_element[button_popup].display_string = "VIEW HELP";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Leaving the ring shrinks it and removes any live popups; -2 values are
                        // left untouched.
                        highlight = Math.Max(highlight - 0.01f, 0f);
                        if (button_popup > -1)
                        {
                            global.ui_manager[1].Destroy(button_popup);
                            button_popup = -1;
                        }
                        if (times_popup > -1)
                        {
                            global.ui_manager[1].Destroy(times_popup);
                            times_popup = -1;
                        }
                    }

                    // The pulse makes alpha2 swing between 0.4 and 0.6, and scales the ring by 1 +
                    // highlight × (1 + 0.2 × height). At full highlight 0.2 the scale runs from
                    // 1.16 to 1.24.
                    float height = (float)Math.Sin(timer);

                    alpha2 = 0.5f + height * 0.1f;
                    scale.Y = scale.X = 1f + highlight + highlight * height * 0.2f;

                    // expanded clears only after a frame passes with no overlap, so ui_move sounds
                    // once per visit.
                    if (!expand)
                    {
                        expanded = false;
                    }
                    // Consumes the flag; CollideWithPlayers must set it again before the next
                    // Update for the ring to stay expanded.
                    expand = false;
                    break;

                case ItemType.WARP:
                    // Lockout countdown. The colour moves toward C_friendly2 and alpha2 toward 0.5
                    // as it reaches zero, and the warp can only be entered at zero.
                    timer = Math.Max(0f, timer - Global.FRAMETIME * 1f);
                    color = Color.Lerp(global.C_friendly2, global.C_friendly1, timer);
                    alpha2 = 0.5f * (1f - timer);
                    highlight = (highlight + 0.01f) % MathHelper.TwoPi;
                    rotation = highlight;
                    scale.Y = scale.X = 0.45f + (float)Math.Sin(highlight * 2f) * 0.05f;
                    // Once ready, about 30% of frames emit an idle particle, spread horizontally
                    // for levels below 2 and vertically otherwise.
                    if (timer <= 0f && global.RandomRange(0f, 1f) > 0.7f)
                    {
                        if (level < 2)
                        {
                            global.particle_manager[(int)ParticleType.normal_render].CreateSpreadHParticles(position, 25f, 1, 1.75f, 2.75f, 0.4f, 0.5f, -0.01f, -1f, -0.8f, Color.White, 0.2f);
                        }
                        else
                        {
                            global.particle_manager[(int)ParticleType.normal_render].CreateSpreadVParticles(position, 25f, 1, 1.75f, 2.75f, 0.4f, 0.5f, -0.01f, -1f, -0.8f, Color.White, 0.2f);
                        }
                    }
                    break;

                case ItemType.BLACK_HOLE:
                    // Emits one particle each 0.35 to 0.5 countdown; PullPlayer is called every
                    // frame regardless of the timer.
                    timer -= Global.FRAMETIME;
                    if (timer < 0f)
                    {
                        global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(position, 1, 2.75f, 3.25f, -0.025f, -0.015f, -1f, -0.7f, Color.White, Color.White, 0f, 0f);
                        timer = global.RandomRange(0.35f, 0.5f);
                    }
                    global.PullPlayer(position, 550f, 1.6f);
                    break;
            }
        }

        public void CollideWithPlayers()
        {
            Vector2 separation = Vector2.Zero;
            // Each player slot is tested in turn, so one item can react to several players in the
            // same call.
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                // Dead or warping players, and any dying item, skip the tests and fall to the else
                // branch below.
                if (global.player_manager.player[i].alive && !global.player_manager.player[i].warping && !dying)
                {
                    separation = global.player_manager.player[i].position - position;
                    float dist_sq = separation.LengthSquared();
                    // Outer pull radius: the contact distance squared times item_pull, so
                    // item_pull 4 doubles the radius. A dot already being pulled (closeness > 0)
                    // stays in this branch at any distance.
                    if (dist_sq < (size + global.player_manager.player[i].size) * (size + global.player_manager.player[i].size) * global.item_pull || closeness > 0f)
                    {
                        // Contact radius: the item's size plus the player's size, compared squared
                        // to avoid a square root.
                        if (dist_sq < (size + global.player_manager.player[i].size) * (size + global.player_manager.player[i].size))
                        {
                            alpha = 1f;
                            if (type == ItemType.BOOST)
                            {
                                global.player_manager.player[i].charge = true;

                                // Rumble goes to player 0 whichever player hit the arrow.
                                global.player_manager.player[0].PlayShake(VibrationType.POWERUP_PICKUP, 0.5f);

                                global.player_manager.player[i].AddMotion(3f * direction);

                                global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 1, 0.08f, 0.12f, 0.02f, 0.03f, 3.5f, 4.5f, color, color, 2f, 2f);
                                global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(position, 1, 0.05f, 0.1f, 0.02f, 0.03f, 3f, 4f, Color.White, Color.White, 2.5f, 2.5f);
                                // The sound plays only when the cooldown has reached exactly zero;
                                // it is re-armed at 0.3 and run down by Update.
                                if (timer == 0f)
                                {
                                    global.audio.PlayCue("hit_boost");
                                    timer = 0.3f;
                                }
                            }
                            else if (type == ItemType.WARP && timer <= 0f)
                            {
                                // Warps are neutralized first; the player is then flagged warping,
                                // so later calls skip it until the warp ends.
                                global.item_manager.NeutralizeWarps();
                                global.player_manager.player[0].PlayShake(VibrationType.POWERUP_PICKUP, 1f);

                                global.player_manager.player[i].warp_pos1 = global.player_manager.player[i].position;
                                global.player_manager.player[i].warp_pos2 = global.item_manager.WarpPosition(level);
                                global.player_manager.player[i].warping = true;
                                global.player_manager.player[i].warp_time = 1f;
                                global.player_manager.player[i].warp_type = level;

                                if (level < 2)
                                {
                                    global.particle_manager[(int)ParticleType.normal_render].CreateSpreadHParticles(position, 45f, 10, 2f, 4.5f, 0.4f, 0.5f, -0.007f, -1f, -0.8f, Color.White, 0.2f);
                                }
                                else
                                {
                                    global.particle_manager[(int)ParticleType.normal_render].CreateSpreadVParticles(position, 45f, 10, 2f, 4.5f, 0.4f, 0.5f, -0.007f, -1f, -0.8f, Color.White, 0.2f);
                                }

                                global.audio.PlayCue("fluid_warp");
                            }
                            else if (type == ItemType.SELECT_LEVEL)
                            {
                                // Credits and help rings (LEVEL_CREDITS and above) always respond.
                                // Normal rings need the level unlocked in level_stats[level - 1]
                                // and the GAMEPLAY sub-state.
                                if (level >= Global.LEVEL_CREDITS || (!global.level_stats[level - 1].locked && global.game.sub_state == (int)GameSubState.GAMEPLAY))
                                {
                                    if (global.RandomRange(0f, 1f) > 0.8f)
                                    {
                                        global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 1, scale.X, scale.X, 0.012f, 0.015f, 0.3f, 0.4f, color, color, 0.2f, 0.25f);
                                    }
                                    if (!expanded)
                                    {
                                        global.audio.PlayCue("ui_move");
                                        expanded = true;
                                    }
                                    // Tells the next Update that a player is still over the ring.
                                    expand = true;
                                    
                                    // A highlight of zero means the ring has not started growing,
                                    // so the rumble fires on entry.
                                    if (highlight == 0f)
                                    {
                                        global.player_manager.player[0].PlayShake(VibrationType.MENU_SELECT, 1f);
                                    }
                                    bool select = false;
                                    if (global.player_manager.player[0].Select())
                                    {
                                        // Picking any ring resets difficulty to 1, even if
                                        // player_hold then blocks the action.
                                        global.difficulty = 1;
                                        select = true;
                                    }
                                    if (select && !global.player_hold)
                                    {
                                        global.audio.PlayCue("ui_select");
                                        global.player_manager.player[0].PlayShake(VibrationType.MENU_PRESS, 1f);
                                        global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 5, scale.X, scale.X * 1.1f, 0.05f, 0.065f, 1.5f, 2f, color, color, 0.8f, 1f);
                                        global.particle_manager[(int)ParticleType.fleck].CreateParticles(position, 1, scale.X * 2f, scale.X * 2f, 0f, 0f, 1.5f, 1.5f, color, color, 0.8f, 0.8f);
                                        if (level < Global.LEVEL_CREDITS)
                                        {
                                            // Records the chosen level and sets player_hold, which
                                            // blocks further selects and suppresses the credits
                                            // and help popups; -2 stops Update from recreating the
                                            // destroyed popups.
                                            global.next_level = level;
                                            global.player_hold = true;

                                            if (button_popup > -1)
                                            {
                                                global.ui_manager[1].Destroy(button_popup);
                                                button_popup = -2;
                                            }
                                            if (times_popup > -1)
                                            {
                                                global.ui_manager[1].Destroy(times_popup);
                                                times_popup = -2;
                                            }
                                        }
                                        else if (level == Global.LEVEL_CREDITS)
                                        {
                                            // In the full game the credits screen opens once,
                                            // checked by type; in trial mode the same button
                                            // offers a purchase instead.
                                            if (!global.trial_mode)
                                            {
                                                global.player_hold = true;
                                                if (!global.ui_manager[1].TypeExists(UIElementType.CREDITS))
                                                {
                                                    global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER, 8000, UIElementType.CREDITS);
                                                    if (button_popup > -1)
                                                    {
                                                        global.ui_manager[1].Destroy(button_popup);
                                                        button_popup = -1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                global.game.MaybeBuyGame(global.game.input.Controllers[0].ControllerIndex);
                                            }
                                        }
                                        else if (level == Global.LEVEL_HELP)
                                        {
                                            global.player_hold = true;
                                            if (!global.ui_manager[1].TypeExists(UIElementType.HELP))
                                            {
                                                global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER, 8000, UIElementType.HELP);
                                                if (button_popup > -1)
                                                {
                                                    global.ui_manager[1].Destroy(button_popup);
                                                    button_popup = -1;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if ((level < Global.LEVEL_CREDITS && (global.level_stats[level - 1].locked && global.game.sub_state == (int)GameSubState.GAMEPLAY && level > 30)))
                                {
                                    int notify = -1;
                                    if (!global.ui_manager[1].TypeExists(UIElementType.BONUS_LOCK_POPUP))
                                    {
                                        notify = global.ui_manager[1].CreateUIElement(Global.SCREEN_CENTER + Vector2.UnitY * 100f, 1500, UIElementType.BONUS_LOCK_POPUP);
                                        global.ui_manager[1].ui_element[notify].display_string = "ALL 3+ STARS TO UNLOCK EXTREME LEVELS";
                                    }
                                    notify = global.ui_manager[1].FirstOfType(UIElementType.BONUS_LOCK_POPUP);
                                    if (notify > -1)
                                    {
                                        global.ui_manager[1].ui_element[notify].anim_state3 = 0f;
                                        global.ui_manager[1].ui_element[notify].anim_state4 = 0.1f;
                                    }
                                }
                            }
                            else if (type != ItemType.BLACK_HOLE)
                            {
                                Destroy();
                            }
                        }
                        else
                        {
                            if (type == ItemType.DOT)
                            {
                                // The blend factor grows 0.015 per call, so each step moves the
                                // dot a larger share of the remaining gap: 1.5%, then 3%, then
                                // 4.5%.
                                closeness += 0.015f;
                                position = position * (1f - closeness) + global.player_manager.player[i].position * closeness;
                            }
                        }
                    }
                }
                else
                {
                    // If this slot's player is dead or warping, or the item is dying, a dot
                    // already being pulled jumps to that slot's player position and is collected
                    // at once.
                    if (type == ItemType.DOT && closeness > 0f)
                    {
                        position = global.player_manager.player[i].position;
                        Destroy();
                    }
                }
            }
        }
    }
}
