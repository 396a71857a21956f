/*
 * Holds the game's shared state and helper math. That state is the viewport, arena and angle
 * constants, a color palette, per-level goal times and stats, references to the managers, camera,
 * audio and UI, and option and round flags. Positions go from stage to screen through the camera,
 * random values all come from one Random instance, and AngleToVector treats angle 0 as up
 * (negative Y) turning clockwise on screen. Level timing reads and writes the anim_state of an
 * element in the FRONT UI layer, chosen by id; a negative id makes those helpers do nothing. Music
 * changes are only requested by PlayMusicTrack and take effect as UpdateMusicTrack is called
 * repeatedly.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

using EasyStorage;

namespace Evade
{
    public class Global
    {
        public const int VIEWPORT_WIDTH = 1280;
	    public const int VIEWPORT_HEIGHT = 720;

        /// <summary>
        /// Equals half of the 1280x720 viewport, the same point GetCenter builds.
        /// </summary>
        public static Vector2 SCREEN_CENTER = new Vector2(640, 360);

        /// <summary>
        /// Half of ARENA_MAX_WIDTH and ARENA_MAX_HEIGHT (6050 / 2, 4050 / 2), so the arena sits in
        /// the middle of the largest area.
        /// </summary>
        public static Vector2 ARENA_CENTER = new Vector2(3025, 2025);

        public static int MAX_LEVELS = 50;

        public const float FRAMETIME = 1.0f / 60.0f;
        public const float FRAME_TIME_30 = 1.0f / 30.0f;

        public const float TOP_BORDER = 50;
	    public const float SIDE_BORDER = 100;

	    public const float ARENA_MAX_WIDTH = 6050;
	    public const float ARENA_MAX_HEIGHT = 4050;

        public float bg_gradient_mod;

        public float bg_fill_flash;

        public enum MusicType
        {
            MAIN_MENU,
            GAMEPLAY1,
            GAMEPLAY2,
            GAMEPLAY3,
            GAMEPLAY4
        }

        public float arena_width = 1500.0f;
        public float arena_height = 1500.0f;
        public float arena_corner = 200.0f;

        /// <summary>
        /// These bounds come from the fixed 750 half-size, not from arena_width or arena_height:
        /// left 2275, right 3775, top 1275, bottom 2775. Changing arena_width alone does not move
        /// them.
        /// </summary>
        public float arena_left = ARENA_CENTER.X - 750.0f;
        public float arena_right = ARENA_CENTER.X + 750.0f;
        public float arena_top = ARENA_CENTER.Y - 750.0f;
        public float arena_bottom = ARENA_CENTER.Y + 750.0f;

	    /// <summary>
	    /// Angles in radians; DEGREES_360 equals 2π.
	    /// </summary>
	    public const float DEGREES_360 = 360 * ((float)Math.PI / 180);
	    public const float DEGREES_180 = 180 * ((float)Math.PI / 180);
	    public const float DEGREES_120 = 120 * ((float)Math.PI / 180);
	    public const float DEGREES_90 = 90  * ((float)Math.PI / 180);
	    public const float DEGREES_60 = 60  * ((float)Math.PI / 180);
	    public const float DEGREES_45 = 45  * ((float)Math.PI / 180);
	    public const float DEGREES_30 = 30  * ((float)Math.PI / 180);
	    public const float DEGREES_15 = 15  * ((float)Math.PI / 180);
	    public const float DEGREES_1 = ((float)Math.PI / 180);

        public Color C_dot0 = new Color(250, 255, 200);
	    public Color C_dot1 = new Color(235, 240, 120);
	
	    public Color C_friendly0 = new Color(125, 140, 230);
	    public Color C_friendly1 = new Color(125, 140, 230);
	    public Color C_friendly2 = new Color(34, 44, 130);
	    public Color C_friendly3 = new Color(70, 70, 70);
	
	    public Color C_enemy1 = new Color(200, 80, 60);
	    public Color C_enemy2 = new Color(100, 25, 10);
	
	    public Color C_bronze = new Color(180, 120, 75);
	    public Color C_silver = new Color(165, 165, 165);
	    public Color C_gold = new Color(210, 180, 100);
	
	    public Color C_gold2  = new Color(120, 95, 55);
	
	    public Color C_1f0g = new Color(210, 190, 120);
	    public Color C_1f1g = new Color(130, 115, 80);
	    public Color C_1f2g = new Color(40, 30, 10);

	    public Color C_1f0 = new Color(180, 180, 180);
	    public Color C_1f1 = new Color(095, 095, 095);
	    public Color C_1f2 = new Color(020, 020, 020);
	
	    public Color C_1f3 = new Color(180, 140, 220);
	    public Color C_1f4 = new Color(100,  80, 120);
	    public Color C_1f5 = new Color( 30,  20,  40);
	
	    public Color C_1f6 = new Color(120, 190, 200);
	    public Color C_1f7 = new Color( 60, 105, 110);
	    public Color C_1f8 = new Color( 10,  30,  30);

	    public Color C_1e1 = new Color(165,  85,  60);
	    public Color C_1e2 = new Color( 85,  35,  20);

	    public Color C_white = new Color(240, 240, 240);
	    public Color C_gray = new Color(150, 140, 115);

	    public Color C_black = new Color(20, 20, 20);

        /// <summary>
        /// Field initializers such as goal_times run before this body, so InitializeTimes can read
        /// them. level_stats must be created and initialized before SetUnlocks and InitializeTimes
        /// write into it, and trial_mode must be set before SetUnlocks because that method branches
        /// on it.
        /// </summary>
        public Global()
	    {
		    random = new Random();

		    bloom_settings = 0;

		    // Twenty random starting states, one per channel that AlternatingBool flips.
		    alternating = new bool[20];

		    for(int i=0; i<20; i++)
		    {
			    alternating[i] = RandomBool();
		    }

            level_stats = new Stats[MAX_LEVELS];

            for (int i = 0; i < MAX_LEVELS; i++)
            {
                level_stats[i].Initialize();
            }

            // Guide.IsTrialMode comes from XNA GamerServices.
            if(Guide.IsTrialMode)
            {
                trial_mode = true;
            }
            else
            {
                trial_mode = false;
            }

		    SetUnlocks(true);

		    InitializeTimes();

		    option_sfx = true;
		    option_music = true;
		    option_vibration = true;

		    cheats = false;

		    player_hold = false;

		    pause_hide = false;

		    half_speed = false;

		    show_5star = false;
            all_5star = false;

		    bonus_round = false;

            player_power = false;
            enemy_fade = 0.0f;
	    }

        //level/stats
        public const int LEVEL_CREDITS = 51;
        /// <summary>
        /// LEVEL_CREDITS (51) and LEVEL_HELP (52) lie past the 50 entries of level_stats.
        /// </summary>
        public const int LEVEL_HELP = 52;

        /// <summary>
        /// One row per level and four times in seconds per row, decreasing from left to right.
        /// InitializeTimes copies row i into star_times[1..4] of level_stats[i]. Rows 36 to 50 all
        /// hold 25, 20, 15 and 10.
        /// </summary>
        public float[,] goal_times = new float[50, 4]
        {
            { 7.0001f,  6.0001f,  5.001f, 4.501f},
            {11.0001f,  9.5001f,  8.501f, 7.501f},
            { 8.0001f,  7.0001f,  6.501f, 6.251f},

            {17.0001f, 14.0001f, 12.001f, 11.001f},
            {13.0001f, 11.5001f, 10.501f, 9.501f},
            {11.0001f, 10.0001f,  9.001f, 8.501f},

            {14.0001f, 11.0001f,  9.001f, 8.001f},
            {11.0001f, 10.0001f,  9.501f, 9.001f},
            {15.0001f, 13.0001f, 11.501f, 10.501f},

            {16.0001f, 14.0001f, 12.501f, 12.001f},
            {13.0001f, 11.0001f,  9.001f, 8.001f},
            {15.0001f, 12.0001f, 10.501f, 9.751f},

            {18.0001f, 16.0001f, 14.001f, 13.001f},
            {27.0001f, 22.0001f, 18.001f, 15.001f},
            {18.0001f, 16.0001f, 15.001f, 14.501f},

            {22.0001f, 18.0001f, 16.001f, 15.001f},
            {15.0001f, 12.0001f, 10.001f,  9.501f},
            {24.0001f, 18.0001f, 14.501f, 13.001f},

            {22.0001f, 19.0001f, 17.501f, 17.001f},
            {18.0001f, 17.0001f, 16.501f, 16.251f},
            {35.0001f, 31.0001f, 28.001f, 25.001f},

            {33.0001f, 29.0001f, 27.001f, 26.001f},
            {30.0001f, 25.0001f, 22.001f, 20.001f},
            {24.0001f, 20.0001f, 18.001f, 17.001f},

            {31.0001f, 28.0001f, 26.501f, 25.001f},
            {22.0001f, 19.5001f, 18.001f, 17.001f},
            {40.0001f, 32.0001f, 28.001f, 26.001f},

            {20.0001f, 18.0001f, 16.001f, 15.501f},
            {50.0001f, 42.0001f, 35.001f, 32.001f},
            {44.0001f, 42.0001f, 40.001f, 38.501f},

            {14.0001f, 12.5001f, 11.501f, 10.501f},
            {17.0001f, 15.0001f, 14.001f, 12.001f},
            {25.0001f, 21.0001f, 19.001f, 18.001f},

            {22.0001f, 19.0001f, 17.001f, 16.001f},
            {37.0001f, 32.5001f, 30.001f, 27.001f},
            {25.0f, 20.0f, 15.0f, 10.0f},

            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},

            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},

            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},

            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f},

            {25.0f, 20.0f, 15.0f, 10.0f},
            {25.0f, 20.0f, 15.0f, 10.0f}
        };

        /// <summary>
        /// Indexed by star count 0 to 5. The starting 35 at index 0 counts the 35 levels that
        /// UpdateMedalCounts tallies as having no stars, and UpdateMedalCounts rebuilds the whole
        /// array.
        /// </summary>
        public int[] medal_count = { 35, 0, 0, 0, 0, 0 };

        /// <summary>
        /// -1 matches the id &lt; 0 check that the UI timer and counter helpers below treat as no
        /// element.
        /// </summary>
        public int counter_id = -1;
        public int chain_id = -1;

        public Vector2 stretch1 = new Vector2(0.34f, 0.4f);

	    // Convert Position from stage to screen
	    public Vector2 PositionTransform(Vector2 pos)
	    {
		    // Screen = stage * scale_out + center_out; with scale 0.5 and center (100, 50), stage
		    // (200, 200) becomes (200, 150).
		    pos.X = (pos.X * camera.scale_out) + camera.center_out.X;
		    pos.Y = (pos.Y * camera.scale_out) + camera.center_out.Y;
		    return pos;
	    }

	    // Transform position with morphing
	    public Vector2 PositionTransformMorph(Vector2 pos, float morph)
	    {
		    // morph scales the stage position, and camera.ScaledCenter takes the same morph value
		    // for the offset.
		    return (pos * camera.scale_out * morph) + camera.ScaledCenter(morph);
	    }

	    // Transform scale with morphing
	    public Vector2 ScaleTransformMorph(Vector2 scl, float morph)
	    {
		    return (scl * camera.scale_out * morph);
	    }

	    // Convert Float from Stage to Screen
	    public float ScaleTransform(float scl)
	    {
		    return scl * camera.scale_out;
	    }

	    // Convert Scale from Stage to Screen
	    public Vector2 ScaleTransform(Vector2 scl)
	    {
		    scl.X *= camera.scale_out;
		    scl.Y *= camera.scale_out;
		    return scl;
	    }

	    /// <summary>
	    /// Only darkens: a brightness of 1 or more returns the color unchanged, and alpha is never
	    /// touched. R 200 at brightness 0.5 becomes 100.
	    /// </summary>
	    public Color AdjustBrightness(Color color, float brightness)
	    {
		    Color result = color;
		    if(brightness < 1.0f)
		    {
			    result.R = (byte)(result.R * brightness);
			    result.G = (byte)(result.G * brightness);
			    result.B = (byte)(result.B * brightness);
		    }
		    return result;
	    }

	    public Color RandomDotColor()
	    {
		    // Blends between the two dot colors by a uniform random amount.
		    float random = RandomRange(0.0f, 1.0f);
		    return Color.Lerp(C_dot0, C_dot1, random);
	    }

	    /// <summary>
	    /// Takes max before min for both ranges. Mapping 5 from [0, 10] to [100, 200] gives percent
	    /// 0.5 and result 150. Equal range-1 bounds divide by zero, giving infinity or NaN in float
	    /// math.
	    /// </summary>
	    public float MapRange(float range_1_max, float range_1_min, float value_1, float range_2_max, float range_2_min)
	    {
		    float range1 = range_1_max - range_1_min;
		    float percent = (value_1 - range_1_min) / range1;
		    float result = (percent * (range_2_max - range_2_min)) + range_2_min;
		    return result;
	    }

	    /// <summary>
	    /// b_weight 0 returns a, 1 returns b, and 0.25 gives 75% a plus 25% b.
	    /// </summary>
	    public float WeightedAverage(float a, float b, float b_weight)
	    {
		    return (a * (1.0f - b_weight)) + (b * b_weight);
	    }

	    public byte RandomByteRange(byte min, byte max)
	    {
		    // Random.Next excludes the upper bound, so RandomByteRange(0, 255) never returns 255.
		    return (byte)random.Next(min, max);
	    }

	    public float RandomRange(float min, float max)
	    {
		    // Uniform in [min, max), computed in double and then narrowed to float.
		    double r = random.NextDouble();
		    r = (r * ((double)max - min)) + min;
		    return (float)r;
	    }

	    public bool RandomBool()
	    {
		    double r = random.NextDouble();
		    // True when the draw is below 0.5, an even chance.
		    if(r >= 0.5)
		    {
			    return false;
		    }
		    return true;
	    }

        public bool AlternatingBool(int n)
        {
            // Flips and returns the stored state, so successive calls with the same n alternate; n
            // must be 0 to 19.
            alternating[n] = !alternating[n];
            return alternating[n];
        }

        public Vector2 RandomArenaPosition(float buffer)
	    {
		    Vector2 v = Vector2.Zero;

		    // Uses the full 6050x4050 area, not the current arena bounds that CapToArena and
		    // GetGoodRandomPosition use.
		    v.X = RandomRange(0 + buffer, ARENA_MAX_WIDTH - buffer);
		    v.Y = RandomRange(0 + buffer, ARENA_MAX_HEIGHT - buffer);

		    return v;
	    }

        public Vector2 RandomUnitVector()
	    {
		    float angle = RandomRange(0.0f, DEGREES_360);
		    return AngleToVector(angle);
	    }

        public Vector2 AngleToVector(float angle)
	    {
		    // Angle 0 gives (0, -1), up on screen, and 90° gives (1, 0), so angles grow clockwise
		    // with Y pointing down.
		    Vector2 v = Vector2.Zero;
		
		    v.X = (float)Math.Sin(angle);
		    v.Y = -(float)Math.Cos(angle);
		
		    return v;
	    }

	    public float VectorToAngle(Vector2 vec)
	    {
		    // (0, 1) maps to 0 and (1, 0) maps to -π/2; results lie in -π to π.
		    return (float)Math.Atan2(-vec.X, vec.Y);
	    }

	    public float PointDistance(Vector2 vec1, Vector2 vec2)
	    {
		    Vector2 v = Vector2.Zero;
		    v.X = vec1.X - vec2.X;
		    v.Y = vec1.Y - vec2.Y;
		    return v.Length();
	    }

	    // Returns point direction of origin-destination in radians
	    public float PointDirection(Vector2 vec1, Vector2 vec2)
	    {
		    // Angle of vec1 - vec2 with Y negated, measured from +X toward screen-up: vec1 (10, 0)
		    // from (0, 0) gives 0, and vec1 (0, -10) gives π/2. This is a different zero and
		    // direction than AngleToVector uses.
		    Vector2 v = vec1 - vec2;
		
		    return (float)Math.Atan2(-v.Y, v.X);
	    }

	    public float ClampAngle(float a1)
	    {
		    // C# % keeps the sign of the dividend, so a2 is first in (-360°, 360°) and then folded
		    // into [-180°, 180°]; 270° becomes -90°.
		    float a2 = a1 % DEGREES_360;
		    if(a2 > DEGREES_180)
		    {
			    a2 -= DEGREES_360;
		    }
		    else if(a2 < -DEGREES_180)
		    {
			    a2 += DEGREES_360;
		    }
		    return a2;
	    }

	    public float AngleDiff(float a1, float a2)
	    {
		    // Returns the signed shortest turn from a1 to a2. For a1 170° and a2 -170°, the raw
		    // difference -340° is too large, so b1 becomes -190° and the result is 20°.
		    float b1 = ClampAngle(a1);
		    float b2 = ClampAngle(a2);
		
		    float result = b2 - b1;
		
		    if(Math.Abs(result) < DEGREES_180)
		    {
			    return result;
		    }
		
		    if(b1 > b2)
		    {
			    b1 -= DEGREES_360;
		    }
		    else
		    {
			    b1 += DEGREES_360;
		    }
		
		    result = b2 - b1;
		
		    return result;
	    }

        /// <summary>
        /// These references are set outside this class; the helpers below call into them and need
        /// them assigned first.
        /// </summary>
        public PlayerManager player_manager;
        public EnemyManager enemy_manager;
        public ItemManager item_manager;
        public BlockerManager blocker_manager;
        public CellManager cell_manager;
        public SpawnManager spawn_manager;

        public void PullPlayer(Vector2 pos, float range, float strength)
        {
            // Acts on player 0 only, whatever num_players is.
            Vector2 dir = pos - player_manager.player[0].position;

            float distance = dir.Length();

            if (distance < range)
            {
                // Dividing by at least 1 avoids a zero divide when the player sits on pos.
                dir /= Math.Max(distance, 1.0f);
                // Strength falls linearly from full at pos to zero at range, and player_fade of 1
                // halves it. With range 100, distance 25 and no fade, shield_mod is 0.75. Inside
                // half the range, speed is then scaled by 1 - 0.375 * 0.03 = 0.98875 on each call.
                float shield_mod = (range - distance) / range;
                shield_mod *= 1.0f - (player_fade * 0.50f);
                player_manager.player[0].AddMotion(dir * shield_mod * strength);
                // slowdown
                if (distance < (range / 2.0f))
                {
                    shield_mod *= 0.5f;
                    player_manager.player[0].speed *= (1.0f - (shield_mod * 0.03f));
                }
            }
        }
        public Vector2 ClosestPlayerPosition(Vector2 pos)
        {
            return ClosestPlayer(pos).position;
        }

        public float ClosestPlayerDistance(Vector2 pos)
        {
            // Starts from player 0 even if it is dead. A later player replaces the choice when it
            // is alive and closer, or when the current choice is dead. If every player is dead,
            // player 0's distance is returned.
            Vector2 distance = pos - player_manager.player[0].position;
            Vector2 distance2;

            float closest = distance.Length();
            // The player that closest was measured to.
            int closest_id = 0;

            float temp;

            for (int i = 1; i < player_manager.num_players; i++)
            {
                distance2 = pos - player_manager.player[i].position;
                temp = distance2.Length();
                // If player is alive, and closer than the previous player
                if ((player_manager.player[i].alive && (closest > temp)) ||
                    ((player_manager.player[closest_id].alive == false) && player_manager.player[i].alive))
                {
                    closest = temp;
                    closest_id = i;
                }
            }

            return closest;
        }

        public Player ClosestPlayer(Vector2 pos)
        {
            // With a single player the loop never runs and player 0 is returned whether alive or
            // not.
            int closest = 0;

            Vector2 distance = pos - player_manager.player[0].position;
            Vector2 distance2;

            // While no live player has been found, index 1 is chosen whenever the alive test
            // fails. This path assumes at least two players exist.
            for (int i = 1; i < player_manager.num_players; i++)
            {
                distance2 = pos - player_manager.player[i].position;
                    // If player is alive, and closer than the previous player
                    if ((player_manager.player[i].alive) && (distance.LengthSquared() > distance2.LengthSquared() || !player_manager.player[closest].alive))
                    {
                        // This keeps the best distance so far, so each player is compared against
                        // the nearest found, not against player 0.
                        distance = distance2;
                        closest = i;
                    }
                    // If no live player has been found yet
                    else if ((player_manager.player[closest].alive) == false)
                    {
                        closest = 1;
                    }
            }

            return player_manager.player[closest];
        }

        // Get the center of the screen in pixel units
	    public Vector2 GetCenter()
	    {
		    Vector2 vec = Vector2.Zero;
		    // Integer division gives (640, 360), the same as SCREEN_CENTER.
		    vec.X = VIEWPORT_WIDTH / 2;
		    vec.Y = VIEWPORT_HEIGHT / 2;
		    return vec;
	    }

        public Vector2 RandomScreenOffset(float offset)
	    {
		    Vector2 v = Vector2.Zero;
		
		    // X falls in [100 + offset, 1180 - offset) and Y in [50 + offset, 670 - offset),
		    // inside the viewport less its borders.
		    v.X = RandomRange(SIDE_BORDER + offset, VIEWPORT_WIDTH - (SIDE_BORDER + offset));
		    v.Y = RandomRange(TOP_BORDER + offset, VIEWPORT_HEIGHT - (TOP_BORDER + offset));
		
		    return v;
	    }

        public void SpawnDotCircle(Vector2 pos, float range, int n)
	    {
		    Vector2 dot_pos = Vector2.Zero;
		    // Spaces n dots evenly starting at angle 0 (up); n = 4 puts them at the top, right,
		    // bottom and left of pos.
		    float interval = DEGREES_360 / n;
		
		    for(int i=0; i<n; i++)
		    {
			    dot_pos = pos + (range * AngleToVector(i * interval));
			    item_manager.CreateItem(dot_pos, ItemType.DOT);
		    }
	    }

        public void SpawnDotArc(Vector2 pos, float range, float start_angle, float end_angle, int n)
	    {
		    Vector2 dot_pos = Vector2.Zero;
		    // Both ends get a dot, so the span is split into n - 1 gaps, and Max keeps n = 1 from
		    // dividing by zero. Start 0, end 90° and n = 4 give steps of 30°.
		    float interval = (end_angle - start_angle) / Math.Max(1, n - 1);
		    int temp;
		    for(int i=0; i<n; i++)
		    {
			    dot_pos = pos + (range * AngleToVector(start_angle + (i * interval)));
			    temp = item_manager.CreateItem(dot_pos, ItemType.DOT);
			    // Only the first and last dots created are passed to
			    // item_manager.RemoveOverlapping.
			    if(i == 0 || i == n-1)
			    {
				    item_manager.RemoveOverlapping(temp);
			    }
		    }
	    }

	    public void SpawnDotLine(Vector2 pos1, Vector2 pos2, int n)
	    {
		    Vector2 dot_pos = Vector2.Zero;
		    // Endpoints are included: (0, 0) to (300, 0) with n = 4 places dots at x 0, 100, 200
		    // and 300.
		    Vector2 interval = (pos2 - pos1) / Math.Max(1, n - 1);
		    int temp;
		    for(int i=0; i<n; i++)
		    {
			    dot_pos = pos1 + (i*interval);
			    temp = item_manager.CreateItem(dot_pos, ItemType.DOT);
			    if(i == 0 || i == n-1)
			    {
				    item_manager.RemoveOverlapping(temp);
			    }
		    }
	    }

        public Vector2 CapToArena(Vector2 pos, float buffer)
	    {
		    // Clamps into the arena shrunk by buffer on each side; with left 2275 and buffer 10, X
		    // 2000 becomes 2285. If buffer exceeds half the arena size, the left or top check wins
		    // because of the else-if.
		    Vector2 result = pos;

            if (result.X < arena_left + buffer)
            {
                result.X = arena_left + buffer;
            }
            else if (result.X > arena_right - buffer)
            {
                result.X = arena_right - buffer;
            }

            if (result.Y < arena_top + buffer)
            {
                result.Y = arena_top + buffer;
            }
            else if (result.Y > arena_bottom - buffer)
            {
                result.Y = arena_bottom - buffer;
            }

		    return result;
	    }

	    public Vector2 GetGoodRandomPosition(float h, float w, float range)// h and w are height and width of object...
	    {
		    Vector2 result = Vector2.Zero;
		
		    // w and h keep the object inside the arena bounds on each axis.
		    result.X = RandomRange(arena_left + w, arena_right - w);
		    result.Y = RandomRange(arena_top + h, arena_bottom - h);
		
		    if(ClosestPlayerDistance(result) < range)
		    {
			    // Each retry shrinks the required clearance by 5% (200, 190, 180.5 and so on), so
			    // a crowded arena still ends the recursion.
			    return GetGoodRandomPosition(h, w, range * 0.95f);
		    }
		    return result;
	    }

        public void CreateExplosion(Vector2 position, float range, float damage, float push, float stun, Color color)
	    {
		    // this is an expensive function
		    float range_squared = range*range;
		    float length, distance;
            Vector2 direction = Vector2.Zero;
		
		    for(int i=0; i<enemy_manager.num_enemies; i++)
		    {
			    direction = enemy_manager.enemy[enemy_manager.sorter[i]].position - position;
			    length = direction.LengthSquared();
			    if(length < range_squared)
			    {
				    distance = (float)Math.Sqrt(length);
				    direction /= distance;
				    // Effect falls linearly with distance: at range 100 an enemy 40 away takes 0.6
				    // of damage, push and stun, and direction points away from the blast.
				    distance = (range - distance) / range;
				    enemy_manager.enemy[enemy_manager.sorter[i]].ApplyDamage(damage * distance, direction, 
					    push * distance, stun * distance, color);
			    }
		    }
	    }

	    public void UpdateMedalCounts()
	    {
		    // Tallies stars for the first 35 levels only, so each stars value must be 0 to 5 to
		    // index medal_count.
		    for(int i=0; i<6; ++i)
		    {
			    medal_count[i] = 0;
		    }

		    for(int i=0; i<35; ++i)
		    {
			    medal_count[level_stats[i].stars]++;
		    }

		    // show_5star needs every one of the 35 levels at 4 or 5 stars, and all_5star needs all
		    // 35 at 5. Neither flag is set back to false here.
		    if(medal_count[4] + medal_count[5] == 35)
		    {
			    show_5star = true;
			    if(medal_count[5] == 35)
			    {
				    all_5star = true;
				    // Once all are five-star, every SELECT_LEVEL item is recolored C_1f0g.
				    for(int i=0; i<ItemManager.MAX_ITEMS; i++)
				    {
					    if(item_manager.item[i].type == ItemType.SELECT_LEVEL)
					    {
						    item_manager.item[i].color = C_1f0g;
					    }
				    }
			    }
		    }
	    }

	    public void SetUnlocks(bool default_state)
	    {
		    for(int i=0; i<MAX_LEVELS; i++)
		    {
			    // Sets every level to default_state first; the branch below then unlocks level 0
			    // in the full game, or the fixed set of levels in trial mode.
			    level_stats[i].locked = default_state;
		    }

		    if (trial_mode == false)
            {
                level_stats[0].locked = false;
            }
            else
            {
                level_stats[1].locked = false;
                level_stats[2].locked = false;
                level_stats[5].locked = false;
                level_stats[9].locked = false;
                level_stats[11].locked = false;
                level_stats[18].locked = false;
			    level_stats[20].locked = false;
			    level_stats[31].locked = false;
		    }
	    }

        public string LevelString(int level)
        {
            // Levels up to 30 show as plain numbers, and later ones get an X prefix counted from
            // 31: 31 shows as "X1" and 35 as "X5".
            if (level <= 30)
            {
                return level.ToString();
            }

            return "X" + (level - 30).ToString();
        }

	    public int HighUnlock(int level)
	    {
		    // A negative level returns 0 instead of indexing level_stats.
		    if(level >=0)
		    {
			    return level_stats[level].stars;
		    }
		    return 0;
	    }

	    public string GetBestTime(int level)
	    {
		    return ConvertFloatToTime(level_stats[level].best_time);
	    }

	    public string ConvertFloatToTime(float time)
	    {
		    // Negative times display as "-.--".
		    if(time < 0.0f)
		    {
			    return "-.--";
		    }
		
		    string result = ((int)time).ToString();
		
		    // Hundredths are truncated, not rounded, and single digits are zero-padded: 4.0625
		    // gives "4.06" and 12.5 gives "12.50".
		    float temp = 100.0f * (time - (int)time);
		    int temp2 = ((int)temp);
		    result = result + "." + ((temp2 < 10) ? "0" : "") + temp2;
		
		    return result;
	    }

	    public void InitializeTimes()
	    {
		    for(int i=0; i<MAX_LEVELS; i++)
		    {
			    // Slot 0 gets 1000000 seconds, far above any goal, and slots 1 to 4 take that
			    // level's four goal times, so star_times needs at least five entries.
			    level_stats[i].star_times[0] = 1000000.0f;
                for (int j = 0; j < 4; j++)
                {
				    level_stats[i].star_times[j+1] = goal_times[i, j];
			    }
		    }
	    }

	    public int NewTimeStars(int id)
	    {
            if (id > -1)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];
                // level_num is one-based, hence level_num - 1; the timer value is the element's
                // anim_state.
                return level_stats[level_num - 1].NewTimeStars(uie.anim_state);
            }
            else
            {
                return 0;
            }
	    }

        public int CompletionTime(int id)
        {
            // With one-based level_num, index level_num is the next level. The full game unlocks
            // it here only for levels below 30, and this happens even when id is negative and -1
            // is returned.
            if ((level_num < 30) && (trial_mode == false))
            {
                // unlock next level
                level_stats[level_num].locked = false;
            }

            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];
                return level_stats[level_num - 1].AddNewTime(uie.anim_state);
            }
            else
            {
                return -1;
            }
        }

        public string GetCompletionTimeString(int id)
	    {
            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];
                // Formats the running timer value held in anim_state.
                return ConvertFloatToTime(uie.anim_state);
            }
            else
            {
                return "";
            }
	    }

        public float GetCompletionTime(int id)
        {
            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];
                return uie.anim_state;
            }
            else
            {
                return 0.0f;
            }
        }

	    public float GetRequiredTime()
	    {
		    // Only the multiples of 5 from 5 to 35 have a required time; every other level returns
		    // 0.
		    switch(level_num)
		    {
		    case 5:
			    return 15.0f;
		    case 10:
			    return 20.0f;
		    case 15:
			    return 20.0f;
		    case 20:
			    return 20.0f;
		    case 25:
			    return 35.0f;
		    case 30:
			    return 45.0f;
		    case 35:
			    return 40.0f;
		    }
		
		    return 0.0f;
	    }

	    public void ToggleTimer(int id)
	    {
            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];

                // Flips between running and paused; after ResetTimer leaves it paused, one toggle
                // starts it.
                uie.timer_paused = (!uie.timer_paused);
            }
	    }

	    public void ResetTimer(int id)
	    {
            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];

                uie.anim_state = 0.0f;
			    uie.timer_paused = true;
            }
	    }

	    public void FlashTimer(int id)
	    {
            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];

                // anim_state3 set to 1 starts the flash on this element.
                uie.anim_state3 = 1.0f;
            }
	    }

	    public void FlashCounter(int id)
	    {
            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];

                // Adds 0.7 capped at 1: 0.2 becomes 0.9 and 0.5 becomes 1.0.
                uie.anim_state = Math.Min(uie.anim_state + 0.7f, 1.0f);	
            }
	    }

	    public void ResetChainTimer(int id, float time)
	    {
            if (id >= 0)
            {
                UIElement uie = ui_manager[(int)UILayerTypes.FRONT].ui_element[id];

                // anim_state takes the new chain time and anim_state2 is set to full.
                uie.anim_state = time;
                uie.anim_state2 = 1.0f;
            }
	    }

        public ParticleManager[] particle_manager;
        public UIManager[] ui_manager;

        public Texture2D[] textures;
        public Vector2[] texture_centers;

        public Camera camera;
        public AudioManager audio;
        public BloomComponent bloom;

        public SpriteBatch sprite_batch;
        public SpriteFont small_font;
        public SpriteFont large_font;

        public EvadeGame game;

        public Random random;

        public int bloom_settings;

        public Stats[] level_stats;
        
        public int level_num;
        public int next_level;
        public bool bonus_round;
        public bool super_round;
        public int dots_total;
        public int dots_collected;
        public int score_total;
        public float seconds_played;

        public int player_moved;
        public bool player_power;
        public float player_fade;

        public bool end_level;

        public float enemy_fade;
        public float item_pull;

        public bool return_to_menu;

        public bool show_5star;
        public bool all_5star;

        public bool paused;

        public bool player_hold;

        public bool half_speed;

        public bool cheats;

        public bool option_sfx;
        public bool option_music;
        public bool option_vibration;

        public bool pause_hide;

        public bool unlock_wave_11;

        public bool trial_mode;

        public int difficulty;

        /// <summary>
        /// Per-channel flip states for AlternatingBool, filled by the constructor.
        /// </summary>
        public bool[] alternating;

        //Sounds
        public string[] music_names = { "fluid_menu", "fluid_gameplay1", "fluid_gameplay2", "fluid_gameplay3", "fluid_gameplay4" };

        public Cue vortex_loop;
        public Cue power_loop;

        public float vortex_max;

        /// <summary>
        /// -1 matches no track, so the first UpdateMusicTrack sees a pending change.
        /// </summary>
        public int music_track_playing = -1;
        public float music_fade;
        public float music_volume;
        public int music_track_next;
        public int music_gameplay_track;

        public void PlayNextGameplayTrack()
        {
            if (level_num != 0)
            {
                // Cycles through the four gameplay tracks, wrapping 3 back to 0; level_num 0
                // changes nothing.
                music_gameplay_track = ((music_gameplay_track + 1) % 4);

                PlayMusicTrack((int)MusicType.GAMEPLAY1 + music_gameplay_track);
            }
        }

        public void PlayCurrentGameplayTrack()
        {
            PlayMusicTrack((int)MusicType.GAMEPLAY1 + music_gameplay_track);
        }

        public void PlayMusicTrack(int track)
        {
            // Only records the request; UpdateMusicTrack performs the fade and the switch.
            music_track_next = track;
        }

        public void UpdateMusicTrack()
        {
            if (music_track_next != music_track_playing)
            {
                // While a change is pending, the fade drops by 1/30 per call. Starting from fade 1
                // and volume 1, it reaches the 0.1 threshold after about 27 calls.
                music_fade = Math.Max(0.0f, music_fade - FRAME_TIME_30);

                if ((music_fade * music_volume) <= 0.1f)
                {
                    // fade out and change track
                    audio.PlayMusic(music_names[music_track_next]);
                    music_fade = 1.0f;
                    music_track_playing = music_track_next;
                }
            }
            else
            {
                // With no change pending, volume climbs by 1/30 per call up to 1, so a new track
                // ramps in over about 30 calls.
                music_volume = Math.Min(1.0f, music_volume + FRAME_TIME_30);
            }
            // The applied volume is the product of fade and volume, so either one at 0 mutes the
            // music.
            audio.SetMusicVolume(music_fade * music_volume);
        }
    }
}
