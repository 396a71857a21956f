/*
 * Computes each frame the scale and screen offset used to draw the arena, blending a
 * player-following view with a whole-arena view. Update sums the active shakes into shake and
 * derives the fitted zoom_scale and zoom_center. CalculateCenter then follows the player's center,
 * pulled in from the world edges, and zoom_in eases between the two views to give scale_out and
 * center_out. Shakes live in a ten-slot ring filled by PlayShake; each follows a strength curve
 * from camera_shake times its own strength, with a random direction from ProcessShake.
 */
using System;
using Microsoft.Xna.Framework;

namespace Evade
{
    public class Camera
    {
        public const int MAX_ACTIVE_SHAKES = 10;
        public int next_shake;
        public CameraShakeType[] shake_type;
        public float[] shake_time;
        public float[] shake_strength;
        public bool[] shake_active;
        /// <summary>
        /// Strength curves, one row per shake type, indexed by casting the type to int. Each row
        /// holds time and strength pairs, and a negative time ends the curve; e.g. the second row
        /// falls from 1 at time 0 to 0.25 at 0.5 and to 0 at 1.
        /// </summary>
        public float[,] camera_shake = new float[,] {
            {0, 0.5f,
            0.3f,0,
            -1,0,
            -1,0,
            -1},
            {0, 1,
            0.5f, 0.25f,
            1,0,
            -1,0,
            -1},
            {0, 1,
            0.15f, 0.2f,
            0.5f,0,
            -1,0,
            -1},
            {0, 1,
            0.15f, 0.2f,
            0.5f,0,
            -1,0,
            -1}
        };
        public bool zoom_level;

        public Vector2 focus;
        public Vector2 edge_buffer; //this is effectively the zoom level.
        /// <summary>
        /// edge_buffer divided by the scale given to InitializeCamera, e.g. (100, 50) at scale 2
        /// gives (50, 25).
        /// </summary>
        public Vector2 edge_buffer_scaled;
        public Vector2 world_topleft; //top left=-1,-1, bottom right=1,1
        public Vector2 world_bottomright;

        //These are the actual values used for drawing/zooming
        public Vector2 shake;
        public Vector2 screen_center;
        public Vector2 center;
        public float scale, scale_mod;

        //These are for zooming.
        public float zoom_scale;
        public Vector2 zoom_center;

        //On exit, this is what the scale will be.
        public float scale_out;
        public Vector2 center_out;
        public Global global;

        /// <summary>
        /// Blend weight from 0, the pure follow view, to 1, the pure whole-arena view.
        /// </summary>
        public float zoom_in;

        public Camera(Global g)
        {
            global = g;
            shake_type = new CameraShakeType[MAX_ACTIVE_SHAKES];
            shake_strength = new float[MAX_ACTIVE_SHAKES];
            shake_time = new float[MAX_ACTIVE_SHAKES];
            shake_active = new bool[MAX_ACTIVE_SHAKES];
            next_shake = 0;
        }

        public void ZoomLevel(bool z)
        {
            zoom_level = z;
        }

        public void InitializeCamera(Vector2 f, Vector2 eb, Vector2 w1, Vector2 w2, Vector2 sc, float s)
        {
            focus = f;
            edge_buffer = eb;
            world_topleft = w1;
            world_bottomright = w2;
            screen_center = sc;
            scale = s;
            edge_buffer_scaled = (edge_buffer / s);
            scale_mod = 1;
        }

        public void Update()
        {
            CalculateShakes();

            focus = Global.ARENA_CENTER;
            // Largest scale that fits the whole arena in the viewport, with a 10 percent margin:
            // the smaller of the height and width ratios, times 0.9.
            zoom_scale = Math.Min(Global.VIEWPORT_HEIGHT / global.arena_height, Global.VIEWPORT_WIDTH / global.arena_width)*0.9f;
            // Uses the arena center set just above, so it must run before CalculateCenter replaces
            // focus with the player's center.
            zoom_center = screen_center - focus * zoom_scale +shake*zoom_scale;

            float temp = scale;
            // scale_mod applies only to this frame's computation; scale is restored from temp at
            // the end so the factor does not compound.
            scale *= scale_mod;

            CalculateCenter();

            // Eases in by 0.075 per update and out by 0.05, clamped to 0 to 1, so a full zoom-in
            // takes about 14 updates and a full zoom-out about 20.
            if (zoom_level == true)
                zoom_in = Math.Min(1, zoom_in + 0.025f*3.0f);
            else
                zoom_in = Math.Max(0, zoom_in - 0.025f*2.0f);

            scale_out = scale * (1 - zoom_in) + zoom_scale * zoom_in;
            center_out = center*(1-zoom_in) + zoom_center * zoom_in;
            scale = temp;
        }

        public void CalculateCenter()
        {
            focus = global.player_manager.GetCenter();
            Vector2 new_center = focus * scale;

            // The arguments give the world span at this scale as the input range, and that span
            // pulled in by edge_buffer_scaled at both ends as the output range.
            new_center.X = global.MapRange(world_bottomright.X*scale, world_topleft.X*scale, new_center.X, (world_bottomright.X - edge_buffer_scaled.X) * scale, (world_topleft.X + edge_buffer_scaled.X) * scale);
            new_center.Y = global.MapRange(world_bottomright.Y*scale, world_topleft.Y*scale, new_center.Y, (world_bottomright.Y - edge_buffer_scaled.Y) * scale, (world_topleft.Y + edge_buffer_scaled.Y) * scale);

            // Turning the mapped point into an offset from screen_center places it at the middle
            // of the screen; shake is added at the same scale.
            new_center.X = screen_center.X - new_center.X;
            new_center.Y = screen_center.Y - new_center.Y;
            new_center += shake*scale;
            center = new_center;
        }

        /// <summary>
        /// Same computation as CalculateCenter at scale times morph, using the stored focus and
        /// changing no state.
        /// </summary>
        public Vector2 ScaledCenter(float morph)
        {
            float s = scale*morph;
            Vector2 temp = focus * s;

            temp.X = global.MapRange(world_bottomright.X * s, world_topleft.X * s, temp.X, (world_bottomright.X - edge_buffer_scaled.X) * s, (world_topleft.X + edge_buffer_scaled.X) * s);
            temp.Y = global.MapRange(world_bottomright.Y * s, world_topleft.Y * s, temp.Y, (world_bottomright.Y - edge_buffer_scaled.Y) * s, (world_topleft.Y + edge_buffer_scaled.Y) * s);

            temp = screen_center - temp;
            temp += shake*s;
            return temp;
        }

        public void PlayShake(CameraShakeType cst, float s, bool replace)
        {
            // With replace, an active shake of the same type is restarted with the new strength
            // instead of taking a slot.
            if (replace)
            {
                for (int i = 0; i < MAX_ACTIVE_SHAKES;i++ )
                {
                    if (cst == shake_type[i] && shake_active[i])
                    {
                        shake_time[i] = 0;
                        shake_strength[i] = s;
                        return;
                    }
                }
            }

            // Writes the next ring slot whether or not it is still active, so an eleventh
            // concurrent shake overwrites the oldest; the index wraps from 9 back to 0.
            shake_type[next_shake] = cst;
            shake_time[next_shake] = 0;
            shake_strength[next_shake] = s;
            shake_active[next_shake] = true;

            next_shake = (next_shake + 1) % MAX_ACTIVE_SHAKES;

        }

        public void CalculateShakes()
        {
            shake = Vector2.Zero;
            for (int i = 0; i < MAX_ACTIVE_SHAKES; i++)
            {
                if (shake_active[i])
                {
                    int st = (int)shake_type[i];
                    float t = shake_time[i];
                    float strength = GetCameraShakeStrength(st, t);
                    // A zero strength retires the slot, e.g. the second curve at time 1 or later;
                    // its contribution this frame is then zero.
                    if (strength == 0)
                        shake_active[i] = false;
                    strength *= shake_strength[i];
                    shake += ProcessShake(shake_type[i], t, strength);

                    shake_time[i] += Global.FRAMETIME;
                }
            }
        }

        /// <summary>
        /// Walks the row two entries at a time. An exact time match returns its strength, a time
        /// earlier than the key passes the surrounding pair to global.MapRange, and reaching the
        /// negative terminator returns 0. For the second row and t 0.25 the call is MapRange(0,
        /// 0.5, 0.25, 1, 0.25); for t 1.2 the terminator at index 6 yields 0.
        /// </summary>
        public float GetCameraShakeStrength(int st, float t)
        {
            bool fl = false;
            int n = 0;
            while (!fl)
            {
                if (t == camera_shake[st, n])
                    return camera_shake[st, n + 1];
                else if (t < camera_shake[st, n])
                    return global.MapRange(camera_shake[st, n - 2], camera_shake[st, n], t, camera_shake[st, n - 1], camera_shake[st, n + 1]);
                else if (camera_shake[st, n] < 0)
                    return 0;
                n += 2;
            }
            return 0;
        }

        /// <summary>
        /// Scales a random direction by the curve strength: player hits by 8, big explosions by 15,
        /// and the warp kinds by a random amount within plus or minus 15 times the strength on a
        /// single axis.
        /// </summary>
        public Vector2 ProcessShake(CameraShakeType st, float time, float current_strength)
        {
            switch (st)
            {
                case CameraShakeType.PLAYER_HIT:
                    return global.RandomUnitVector() * current_strength * 8;
                case CameraShakeType.BIG_EXPLOSION:
                    return global.RandomUnitVector() * current_strength * 15;
                case CameraShakeType.WARP_LR:
                    return Vector2.UnitX*(global.RandomRange(-current_strength,current_strength) * 15);
                case CameraShakeType.WARP_UD:
                    return Vector2.UnitY * (global.RandomRange(-current_strength,current_strength) * 15);
                default:
                    return Vector2.Zero;
            }
        }
    }
}
