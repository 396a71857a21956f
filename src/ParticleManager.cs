/*
 * Owns one fixed array of particles of a single type and spawns them into it as a ring buffer.
 * Every Create method writes to slot next_particle and advances it modulo MAX_PARTICLES, so once
 * the buffer wraps, new particles overwrite the oldest slots whether or not they are still alive.
 * The constructor sizes the array from its argument, marks every slot dead and picks the texture
 * index for the type. The Create overloads differ only in how they randomise position, direction,
 * speed, size, colour, alpha and decay before passing them to ParticleStruct.Create or
 * CreateMorph. Update advances live particles, and DestroyAll clears them and rewinds the write
 * index.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Evade
{
    public class ParticleManager
    {        
        /// <summary>
        /// Slot the next spawned particle will take; it cycles through 0 to MAX_PARTICLES - 1.
        /// </summary>
        public int next_particle;
        /// <summary>
        /// The 2000 here is replaced by the constructor's max_p argument before the array is
        /// allocated.
        /// </summary>
        public int MAX_PARTICLES = 2000;
        /// <summary>
        /// Eleven capacity values, the same count as the particle types handled by the
        /// constructor's switch.
        /// </summary>
        public static int[] max_pt = new int[] { 4500, 2000, 2000, 1000, 500, 500, 500, 1, 500, 1000, 500 };
        /// <summary>
        /// Array of structs, so particle[i].Create and particle[i].Update change the stored element
        /// in place; copying an element into a local and changing that would leave the array
        /// untouched.
        /// </summary>
        public ParticleStruct[] particle;        
        public ParticleType type;
        public int texture_index;
        public Global global;

        public ParticleManager(ParticleType pt, Global g, int max_p)
        {
            type = pt;
            MAX_PARTICLES = max_p;            
            particle = new ParticleStruct[MAX_PARTICLES];
            global = g;
            for (int a = 0; a < MAX_PARTICLES; a++)
            {
                // Marks each slot dead and stamps it with this manager's type and the shared
                // Global.
                particle[a].Initialize(this.type, global);
            }

            // A type not listed here leaves texture_index at 0.
            switch (type)
            {
                case ParticleType.fleck:
                    texture_index = (int)TextureList.CIRCLE;
                    break;
                case ParticleType.light:
                    texture_index = (int)TextureList.GRADIENT_CIRCLE;
                    break;
                case ParticleType.spark:
                    texture_index = (int)TextureList.GRADIENT_RING;
                    break;
                case ParticleType.edge_particle:
                    texture_index = (int)TextureList.INVERTED_RING;
                    break;
                case ParticleType.pickup:
                    texture_index = (int)TextureList.GRADIENT_CIRCLE;
                    break;
                case ParticleType.upper_dust:
                    texture_index = (int)TextureList.ARC_FADED;
                    break;
                case ParticleType.rising_dust:
                    texture_index = (int)TextureList.SWIRL;
                    break;
                case ParticleType.damage_dot:
                    texture_index = (int)TextureList.ARROW;
                    break;
                case ParticleType.glow_dot:
                    texture_index = (int)TextureList.LIGHT_SHAFTS;
                    break;
                case ParticleType.normal_render:
                    texture_index = (int)TextureList.NORMAL_CIRCLE2;
                    break;
                case ParticleType.normal_render2:
                    texture_index = (int)TextureList.NORMAL_RINGS2;
                    break;
            }
        }

        public void CreateParticlesHorizontalLine(Vector2 pos1, Vector2 pos2, int cnt, float spd_min, float spd_max, 
            float sz_min, float sz_max, float dcy, float grw, Color clr, float a)
        {
            Vector2 p = Vector2.Zero;
            Vector2 dir = Vector2.Zero;
            float spd;
            for (int i = 0; i < cnt; i++)
            {
                // The spawn point is drawn within the box spanned by the two corners, so with
                // equal Y values the particles lie on a horizontal line.
                p.X = global.RandomRange(pos1.X, pos2.X);
                p.Y = global.RandomRange(pos1.Y, pos2.Y);
                // Each particle heads straight left or straight right, with equal chance.
                dir = global.RandomBool() ? Vector2.UnitX : Vector2.UnitX * -1;
                spd = global.RandomRange(spd_min, spd_max);
                // Size is (spd_max - spd) * sz_max + sz_min, so slower particles are larger: with
                // speeds 1 to 3, sz_max 0.5 and sz_min 0.1, a particle at speed 2 gets 1 * 0.5 +
                // 0.1 = 0.6, and one at full speed gets 0.1. The rotation adds pi to the heading's
                // angle, turning the sprite half a turn from its direction of travel.
                particle[next_particle].Create(p, dir, spd, dcy, 0.008f, global.VectorToAngle(dir) + (float)Math.PI,
                    0, Vector2.One * ((spd_max - spd) * sz_max + sz_min), Vector2.One * grw, clr, a);
                // Pre-incrementing and then taking the remainder wraps the index: with 2000 slots,
                // 1999 becomes 2000 % 2000 = 0.
                next_particle = ++next_particle % MAX_PARTICLES;                      
            }
        }
        /// <summary>
        /// Particles move left or right with a random speed, decay and size, each starting at the
        /// spawn point p.
        /// </summary>
        public void CreateSpreadHParticles(Vector2 pos, float range, int cnt, float spd_min, float spd_max, float sz_min,
            float sz_max, float grw, float dcy_min, float dcy_max, Color c, float a)
        {
            Vector2 p = Vector2.Zero;
            Vector2 dir = Vector2.Zero;
            float spd;
            for (int i = 0; i < cnt; i++)
            {
                // The start point is pos offset by RandomUnitVector scaled by range, so particles
                // spread around pos rather than sharing one point.
                p = pos + (global.RandomUnitVector() * range);
                dir = global.RandomBool() ? Vector2.UnitX : Vector2.UnitX * -1;
                spd = global.RandomRange(spd_min, spd_max);
                // Decay is drawn per particle between dcy_min and dcy_max, so particles in one
                // burst fade at different rates. Size is drawn independently of speed, unlike the
                // speed-linked sizing in CreateParticlesHorizontalLine.
                particle[next_particle].Create(p, dir, spd, global.RandomRange(dcy_min, dcy_max), 0.008f, global.VectorToAngle(dir) + (float)Math.PI,
                    0, Vector2.One * global.RandomRange(sz_min, sz_max), Vector2.One * grw, c, a);
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }
        /// <summary>
        /// Vertical counterpart of CreateSpreadHParticles: up or down instead of left or right.
        /// </summary>
        public void CreateSpreadVParticles(Vector2 pos, float range, int cnt, float spd_min, float spd_max, float sz_min,
            float sz_max, float grw, float dcy_min, float dcy_max, Color c, float a)
        {
            Vector2 p = Vector2.Zero;
            Vector2 dir = Vector2.Zero;
            float spd;
            for (int i = 0; i < cnt; i++)
            {
                p = pos + (global.RandomUnitVector() * range);
                // Only the heading differs from the horizontal version: UnitY or its negation.
                dir = global.RandomBool() ? Vector2.UnitY : Vector2.UnitY * -1;
                spd = global.RandomRange(spd_min, spd_max);
                particle[next_particle].Create(p, dir, spd, global.RandomRange(dcy_min, dcy_max), 0.008f, global.VectorToAngle(dir) + (float)Math.PI,
                    0, Vector2.One * global.RandomRange(sz_min, sz_max), Vector2.One * grw, c, a);
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }

        public void CreateParticles(Vector2 pos, int cnt, float spd_min, float spd_max, float sz_min, float sz_max, float grw, Color clr)
        {
            Vector2 dir;
            float spd;
            for (int i = 0; i < cnt; i++)
            {
                // Every particle starts at pos with a random heading.
                dir = global.RandomUnitVector();
                spd = global.RandomRange(spd_min, spd_max);                
				// Decay is 0, so alpha never falls; the particle ends only when growth drives its
				// scale below zero or its slot is reused.
				particle[next_particle].Create(pos, dir, spd, 0, 0.005f, global.VectorToAngle(dir) + (float)Math.PI, 0, 
                                               Vector2.One * ((spd_max - spd) * sz_max + sz_min), Vector2.One * grw, clr, 1);
                next_particle = ++next_particle % MAX_PARTICLES;                              
            }
        }
        public void CreateArrowParticles(Vector2 pos, int cnt, Vector2 dir, float rot, float spd, Vector2 scl, float dcy, Color clr)
        {            
            for (int i = 0; i < cnt; i++)
            {                      
                // All cnt particles get identical values, so they stack on the same spot. Alpha
                // starts at 2, and because ParticleStruct caps the colour alpha at 255, the
                // particle stays fully opaque until decay brings alpha under 1.
                particle[next_particle].Create(pos, dir, spd, dcy, 0, rot, 0, scl, Vector2.Zero, clr, 2);
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }
        public void CreateBlobParticles(Vector2 v1, Vector2 v2, int cnt, Vector2 scl, 
            Vector2 grw, float a1, float a2, float dcy1, float dcy2, Color clr)
        {            
            Vector2 pos;            
            for (int i = 0; i < cnt; i++)
            {   
                // Each position is drawn within the box between v1 and v2; speed is 0, so these
                // particles only grow and fade in place.
                pos = global.RandomRange(v1.X, v2.X) * Vector2.UnitX + global.RandomRange(v1.Y, v2.Y) * Vector2.UnitY;
                particle[next_particle].Create(pos, Vector2.Zero, 0, global.RandomRange(dcy1, dcy2), 0, 0, 0, scl, Vector2.One * grw, 
                                                clr, global.RandomRange(a1, a2));
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }
        public void CreateWaterParticles(int cnt, float spd1, float spd2, float scl1, float scl2, float dcy1, float dcy2,
            Color clr1, Color clr2)
        {
            Vector2 pos = Vector2.Zero;
            float spd;
            for (int i = 0; i < cnt; i++)
            {
                // The spawn area spans 0 to 6050 by 0 to 4050 regardless of the arguments.
                pos.X = global.RandomRange(0, 6050f);
                pos.Y = global.RandomRange(0, 4050f);
                spd = global.RandomRange(spd1, spd2);
                // Uses CreateMorph with a starting alpha of 0.01 and a morph factor drawn between
                // 0.9 and 1; the colour is a random blend of clr1 and clr2.
                particle[next_particle].CreateMorph(pos, global.RandomUnitVector(), spd, global.RandomRange(dcy1, dcy2), 0, 0,
                    0, Vector2.One * global.RandomRange(scl1, scl2), Vector2.Zero, Color.Lerp(clr1,clr2,global.RandomRange(0,1f)), 0.01f, global.RandomRange(0.9f,1));
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }
        public void CreateParticles(Vector2 pos, int cnt, float spd_min, float spd_max, float sz_min, 
            float sz_max, Vector2 stretch, Vector2 grw, float dcy, float frc, Color clr_1, Color clr_2)
        {
            Vector2 dir;
            float spd;            
            for (int i = 0; i < cnt; i++)
            {
                dir = global.RandomUnitVector();
                spd = global.RandomRange(spd_min, spd_max);                
                // The stretch vector scales the speed-linked size separately along each axis, and
                // friction comes from frc instead of a fixed value.
                particle[next_particle].Create(pos, dir, spd, dcy, frc, global.VectorToAngle(dir) + (float)Math.PI, 0, 
                                               stretch * ((spd_max - spd) * sz_max + sz_min), grw, Color.Lerp(clr_1, clr_2, global.RandomRange(0,1f)), 1);
                next_particle = ++next_particle % MAX_PARTICLES;                                              
            }
        }
        public void CreateParticles(Vector2 pos, int cnt, float spd_min, float spd_max, float sz_min, float sz_max, float dcy, 
                                    float grw, Color clr_1, Color clr_2)
        {
            Vector2 dir;
            float spd;            
            for (int i = 0; i < cnt; i++)
            {
                dir = global.RandomUnitVector();
                spd = global.RandomRange(spd_min, spd_max);                
                // The fixed friction of 0.018 slows these particles faster than the 0.005 or 0.008
                // used by the other overloads.
                particle[next_particle].Create(pos, dir, spd, dcy, 0.018f, global.VectorToAngle(dir) + (float)Math.PI, 0, 
                                               Vector2.One * ((spd_max - spd) * sz_max + sz_min), Vector2.One * grw, 
                                               Color.Lerp(clr_1, clr_2, global.RandomRange(0, 1f)), 1);
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }
        public void CreateParticles(Vector2 pos, int cnt, float sz_min, float sz_max, float gw_min, float gw_max, 
                    float dcy_min, float dcy_max, Color clr_1, Color clr_2, float a_min, float a_max)
        {   
            for (int i = 0; i < cnt; i++)
            {   
                // Stationary particles whose size, growth, decay, colour blend and alpha are each
                // drawn from their own range.
                particle[next_particle].Create(pos, Vector2.Zero, 0, global.RandomRange(dcy_min, dcy_max), 0, 0, 0, 
                                                Vector2.One * global.RandomRange(sz_min, sz_max), Vector2.One * global.RandomRange(gw_min,gw_max), 
                                                Color.Lerp(clr_1, clr_2, global.RandomRange(0, 1f)), global.RandomRange(a_min,a_max));
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }
        public void CreateLightParticles(Vector2 pos, int cnt, float dcy1, float dcy2, float rot_spd1, float rot_spd2,
                                            Vector2 scl, Color clr)
        {
            for (int i = 0; i < cnt; i++)
            {
                // The start angle is random over a full turn, the spin speed is drawn between
                // rot_spd1 and rot_spd2, and the starting alpha is 0.
                particle[next_particle].Create(pos, Vector2.Zero, 0, global.RandomRange(dcy1,dcy2), 0, global.RandomRange(0,(float)Math.PI*2), 
                    global.RandomRange(rot_spd1,rot_spd2), scl, Vector2.Zero, clr, 0);
                next_particle = ++next_particle % MAX_PARTICLES;                
            }
        }
        public void CreateParticles(Vector2 pos, int cnt, Vector2 dir, float spd, float dcy, float frc, float rot, 
            float rot_spd, Vector2 scl, Vector2 grw, Color clr, float a)
        {                                    
            for (int i = 0; i < cnt; i++)
            {
                // Every value is passed through unchanged, so all cnt particles are identical.
                particle[next_particle].Create(pos, dir, spd, dcy, frc, rot, rot_spd, scl, grw, clr, a);
                next_particle = ++next_particle % MAX_PARTICLES;                
            }
        }
        public void CreateParticles(Vector2 pos, int cnt, Vector2 dir, float spd, float dcy, float frc, float rot,
            float rot_spd, Vector2 scl, Vector2 grw, Color clr_1, Color clr_2, float a)
        {
            for (int i = 0; i < cnt; i++)
            {
                // Only the colour varies from one particle to the next.
                particle[next_particle].Create(pos, dir, spd, dcy, frc, rot, rot_spd, scl, grw, 
                    Color.Lerp(clr_1,clr_2, global.RandomRange(0,1f)), a);
                next_particle = ++next_particle % MAX_PARTICLES;
            }
        }        
        public void Update()
        {
            for (int a = 0; a < MAX_PARTICLES; a++)
            {
                // Dead slots are skipped; ParticleStruct.Update marks a particle dead itself once
                // it fades or shrinks below zero.
                if(particle[a].alive)
                    particle[a].Update();
            }
        }
        public void DestroyAll()
        {
            for (int a = 0; a < MAX_PARTICLES; a++)
            {
                particle[a].alive = false;
            }
            // Rewinding to 0 makes the next spawns refill from the start of the array.
            next_particle = 0;
        }
    }
}
