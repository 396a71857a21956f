/*
 * Holds the state of one particle and advances it one frame per Update call: alpha falls by decay
 * scaled by the frame time, speed falls by friction, position moves along direction, scale grows
 * and rotation spins. Create and CreateMorph both overwrite every motion and appearance field and
 * mark the particle alive; they differ only in the morph value they store. Update kills the
 * particle once alpha or either scale axis goes negative.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Evade
{
    public struct ParticleStruct
    {
        public Vector2 position;
        public Vector2 direction;
        public float speed;
        public float friction;
        public float decay;

        public Vector2 growth;
        public float alpha;
        public Color color;
        public Vector2 scale;

        public float rotation;
        public float rot_speed;
        public float morph;

        public ParticleType type;
        public bool alive;

        public Global global;
        
        public void Initialize(ParticleType pt, Global g)
        {
            global = g;
            alive = false;
            type = pt;
        }
        public void Create(Vector2 pos, Vector2 dir, float spd, float dcy, float frc, float rot, float rot_spd, Vector2 scl, Vector2 grw, Color clr, float a)
        {
            if (alive) alive = true;
            this.position = pos;
            this.alpha = a;
            this.color = clr;            
            this.decay = dcy;
            this.speed = spd;
            this.friction = frc;
            this.direction = dir;
            this.rotation = rot;
            this.rot_speed = rot_spd;
            this.scale.X = scl.X;
            this.scale.Y = scl.Y;
            this.growth = grw;
            alive = true;
            morph = 1;
        }
        public void CreateMorph(Vector2 pos, Vector2 dir, float spd, float dcy, float frc, float rot, float rot_spd, Vector2 scl,
                                Vector2 grw, Color clr, float a, float m)
        {
            if (alive) alive = true;
            this.position = pos;
            this.alpha = a;
            this.color = clr;
            this.decay = dcy;
            this.speed = spd;
            this.friction = frc;
            this.direction = dir;
            this.rotation = rot;
            this.rot_speed = rot_spd;
            this.scale.X = scl.X;
            this.scale.Y = scl.Y;
            this.growth = grw;
            alive = true;
            morph = m;
        }
        public void Destroy()
        {
            alive = false;
        }
        public void Update()
        {
            alpha -= Global.FRAMETIME * decay; 
            // Alpha above 1 is capped at full opacity, so a starting value such as 2 keeps the
            // particle opaque while it decays.
            color.A = (byte)Math.Min(255, alpha * 255);
            // Friction removes a fixed part plus a part proportional to speed: at speed 10 with
            // friction 0.008 the new speed is 10 - (0.008 + 0.08) = 9.912. Speed never goes below
            // 0.
            speed = Math.Max(speed - (friction + friction*speed), 0);

            position.X += direction.X * speed;
            position.Y += direction.Y * speed; 

            scale.X += growth.X;
            scale.Y += growth.Y;

            if (rot_speed != 0)
                rotation = (rotation + rot_speed) % MathHelper.TwoPi;

            // Negative growth eventually kills a particle through its scale, even when its decay
            // is 0.
            if (alpha < 0 || scale.X < 0 || scale.Y < 0)
                Destroy();
        }
    }
}
