/*
 * Runs one pooled enemy. The constructor leaves it dead, and Create resets every field and
 * registers it in the spatial cell grid. EnemyManager.Update then calls Update, PushEnemies,
 * CollideWithPlayers and CollideWithBlockers on it each frame. Update fades the enemy in, recovers
 * awareness, advances the pulse and lets MaybeMove add steering. Every steering helper only adds
 * to movement through AddMotion, so several can stack in one frame before UpdateMotionComplex
 * moves the enemy once. Destroy unregisters it, updates the manager's count and score, and spawns
 * effects.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Evade
{
  public class Enemy : EntityBase
  {
    /// <summary>
    /// Slot index in EnemyManager.enemy. It doubles as entity_num for the cell grid and orders the
    /// pairs in PushEnemies.
    /// </summary>
    public int enemy_num;

    /// <summary>
    /// Fade-in from 0 to 1. Player collisions only count once it passes 0.99, so a spawning enemy
    /// is harmless for about 50 frames.
    /// </summary>
    public float alpha;
    public Color color;
    public Color color2;
    public Vector2 scale;
    public float flash;
    public float bright;
    /// <summary>
    /// Squared contact distance for PushEnemies. With size 24 it is 2304, so centres closer than 48
    /// units push apart.
    /// </summary>
    public float collider_size;
    public bool spawn_effects;

    public EnemyType type;

    /// <summary>
    /// Ranges from 0 to 1 and scales chasing, wandering and pushing. ApplyDamage lowers it by the
    /// stun amount, and at 0.01 per frame it refills from zero in 100 frames.
    /// </summary>
    public float aware;
    public float aware_recover;

    public int score_value;

    public float avoidance;
    /// <summary>
    /// Grows by 0.005 for each overlapping pair in PushEnemies. Update decays it by 0.03 per frame
    /// and caps it at 0.5.
    /// </summary>
    public float avoid_bonus;

    public float behavior_timer;
    public float behavior_timer2;
    public float randomizer;
    public Vector2 move_target;

    /// <summary>
    /// Multiplies scale.X and swings between 0.9 and 1.1 with the sine of pulse_offset.
    /// </summary>
    public float pulse_out;
    public float pulse_offset;

    /// <summary>
    /// Counts down by (speed + 0.5) * player_puff each frame. Below zero it emits one trail puff
    /// and is reset.
    /// </summary>
    public float puff_timer = 10.0f;
    /// <summary>
    /// Set by MoveTowardsPlayer from the player's distance, from 0 to 1. At 0 puff_timer stops
    /// falling, so no puffs appear.
    /// </summary>
    public float player_puff;

    public Enemy(Global g)
    {
      global = g;
      // The slot stays free until Create marks it alive. The manager picks free slots by scanning
      // alive flags.
      alive = false;
      entity_type = EntityType.ENEMY;
    }

    public void Create(Vector2 p, int e_num, EnemyType t)
    {
      enemy_num = e_num;
      entity_num = enemy_num;
      position = p;
      // AddToCell reads position and entity_num, so both must be set before it.
      AddToCell();

      alpha = 0;
      aware = 0;
      type = t;
      direction = Vector2.Zero;
      movement = Vector2.Zero;
      speed = 0.0f;
      rotation = 0.0f;
      flash = 0.0f;
      scale.X = 0.24f;
      scale.Y = 0.24f;
      max_speed = 10.0f;
      size = 24.0f;
      collider_size = 4.0f * (size * size); // Size squared times 4
      avoidance = 0.35f;
      avoid_bonus = 0;
      bounce = 0.75f;
      aware_recover = 0.01f;
      randomizer = global.RandomRange(0.0f, Global.DEGREES_30);
      behavior_timer = global.RandomRange(0.0f, MathHelper.PiOver4);
      behavior_timer2 = global.RandomRange(0.1f, 0.2f);
      pulse_out = 1.0f;
      pulse_offset = global.RandomRange(0.0f, MathHelper.TwoPi);

      // UpdateMotionComplex subtracts X + Y*speed + Z*speed² from speed each frame. At max speed
      // 10 that is 0.03 + 0.1 + 0.08 = 0.21.
      friction.X = 0.03f;
      friction.Y = 0.01f;
      friction.Z = 0.0008f;

      score_value = 100;

      puff_timer = global.RandomRange(20.0f, 30.0f);

      SetColor();

      alive = true;

      // Cleared so that Update emits the spawn particles once, when alpha first exceeds 0.5.
      spawn_effects = false;
    }

    public void SetColor()
    {
      // global.enemy_fade blends the enemy toward the friendly colours. EnemyManager.Update raises
      // it during player power or level end and lowers it otherwise. MaybeMove calls this every
      // frame.
      color = Color.Lerp(global.C_enemy1, global.C_friendly1, global.enemy_fade);
      color2 = Color.Lerp(global.C_enemy2, global.C_friendly3, global.enemy_fade);
    }

    public void Destroy(bool quick)
    {
      // Each call decrements the manager's live count and removes the enemy from its cell, so it
      // is meant to be called once on a live enemy.
      alive = false;
      RemoveFromCell();
      global.enemy_manager.num_enemies--;

      // Add to score if killed normally
      if (!quick)
      {
        // Quick kills, as in KillAll and KillCloseEnemy, give no score. They get a small explosion
        // and sound instead of a shake.
        global.score_total += score_value;
      }

      // Explosion lingering
      global.particle_manager[(int)ParticleType.pickup].CreateParticles(position, 1, 0.01f, 0.02f, 0.035f, 0.04f, 1.5f, 2.0f, global.C_enemy2, global.C_enemy2, 1.5f, 2.0f);
      global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 1, 0.01f, 0.02f, 0.025f, 0.030f, 3.0f, 3.2f, global.C_enemy1, global.C_enemy2, 2.5f, 3.0f);
      global.particle_manager[(int)ParticleType.edge_particle].CreateParticles(position, 1, 0.03f, 0.04f, 0.027f, 0.030f, 3.0f, 3.2f, global.C_enemy2, global.C_enemy2, 2.0f, 2.5f);
      
      // White lines exploding out
      global.particle_manager[(int)ParticleType.normal_render].CreateParticles(position, 1, 0.1f, 0.15f, 0.02f, 0.025f, 3.0f, 3.2f, Color.White, Color.White, 1.5f, 2.0f);

      if (!quick)
      {
        global.player_manager.ExplosionShake(position, 0.8f);

        // Limits destroy sounds to two per frame. EnemyManager.Update resets exp_count after each
        // update pass.
        if (global.enemy_manager.exp_count < 2)
        {
          ++global.enemy_manager.exp_count;
          global.audio.PlayCue("enemy_destroy");
        }

        // Screen shake
        global.camera.PlayShake(CameraShakeType.PLAYER_HIT, 1.0f, false);
      }
      else
      {
        global.CreateExplosion(position, 200.0f, 0.0f, 4.0f, 0.0f, color);
        if (global.enemy_manager.exp_count < 2)
        {
          ++global.enemy_manager.exp_count;
          global.audio.PlayCue("enemy_destroy_small");
        }
      }
    }

    public void Update()
    {
      // Increase alpha to 1 over time
      if (alpha < 1.0f)
      {
        // Rises 0.02 per frame and reaches 1 after 50 frames. The spawn burst below fires on the
        // frame alpha first exceeds 0.5, the 26th.
        alpha = Math.Min(alpha + 0.02f, 1.0f);

        // When ship is visible, create spawn particles
        if (alpha > 0.5f && !spawn_effects)
        {
          spawn_effects = true;
          global.particle_manager[(int)ParticleType.spark].CreateParticles(position, 2, 1.0f, 1.3f, -0.04f, -0.03f, -3.0f, -2.0f, color, color2, 0.0f, 0.0f);
          global.particle_manager[(int)ParticleType.normal_render2].CreateParticles(position, 1, 1.0f, 1.3f, -0.04f, -0.03f, -3.0f, -2.5f, Color.White, Color.White, 0.0f, 0.0f);
        }
      }

      // Slowly recover awareness
      aware = Math.Min(aware + aware_recover, 1.0f);

      // The pulse runs faster with speed. At speed 10 the phase gains 0.305 rad per frame, against
      // 0.005 at rest.
      pulse_offset = (pulse_offset + 0.005f + 0.03f * speed) % MathHelper.TwoPi;
      pulse_out = 1.0f + 0.1f * (float)Math.Sin(pulse_offset);

      avoid_bonus = Math.Min(Math.Max(0, avoid_bonus - 0.03f), 0.5f);

      // Handle movement/behavior
      MaybeMove();

      // Steering has only changed movement so far. This call applies friction, moves the position
      // and updates the cell. Border collision runs last so that it can correct the new position.
      UpdateMotionComplex();
      CollideWithBorders();     
    }

    public void MaybeMove()
    {
      // With player power the enemy flees at full strength within 350 units, fading out by 800,
      // and circles by an amount scaled by awareness. Otherwise it chases within 600, fading by
      // 1400.
      if (global.player_power)
      {
        MoveTowardsPlayer(-0.03f, 350.0f, 800.0f);
        MoveCircular(0.06f * aware, 0.02f);
      }
      else
      {
        MoveTowardsPlayer(0.11f * aware, 600.0f, 1400.0f);
      }
      SetColor();
      UpdateRotation(0.35f, 0.07f );
      // Stretches the sprite with speed. At speed 10 scale.Y is 0.23 and scale.X is 0.16 times the
      // pulse, while at rest X is 0.18 times the pulse.
      scale.Y = 0.18f + speed * 0.005f;

      scale.X = (0.16f + Math.Max(0.0f, 5.0f - speed) * 0.004f) * pulse_out;

      puff_timer -= (speed + 0.5f) * player_puff;
      if (puff_timer < 0)
      {
        Vector2 puffpos = Vector2.Zero;

        // Offsets the puff along the perpendicular (direction.Y, -direction.X) by up to 10 units,
        // so the trail sways with the pulse.
        float swag = 10.0f * (float)Math.Sin(pulse_offset);
        puffpos.X = position.X + direction.Y * swag;
        puffpos.Y = position.Y - direction.X * swag;
        global.particle_manager[(int)ParticleType.pickup].CreateParticles(puffpos, 1, 0.275f, 0.325f, -0.0008f, -0.001f, 0.9f, 1.0f, color2, color2, 0.5f, 0.55f);

        puff_timer = speed * 1.3f + global.RandomRange(6.0f, 7.0f);
      }
    }

    /// <summary>
    /// Turns rotation toward the movement heading plus pi by a fraction accel of the angle gap,
    /// clamped to ±cap per call. For example, a 2 rad gap with accel 0.07 turns 0.14 rad, under the
    /// 0.35 cap.
    /// </summary>
    public void UpdateRotation(float cap, float accel)
    {
      // direction is either a unit vector or zero, so this skips only a stationary enemy.
      if (direction.LengthSquared() > 0.01f)
      {
        // Get target angle
        // Subtract angle by Atan2 to get correct orientation for enemies pointing left
        // New Angle
        float na = global.VectorToAngle(direction) + MathHelper.Pi;
        
        // Get the angle difference
        float da = global.AngleDiff(na, rotation);
        // Multiply by acceleration
        da = accel * da;

        // Handle max cap
        if (da < -cap)
        {
          da = -cap;
        }
        else if (da > cap)
        {
          da = cap;
        }

        // Update rotation
        rotation = (rotation - da) % MathHelper.TwoPi;
      }
    }

    public void FaceClosestPlayer()
    {
      FacePosition(global.ClosestPlayerPosition(position));
    }

    /// <summary>
    /// Uses the angle of the vector from the target to the enemy. That is the toward angle plus pi,
    /// matching the heading offset in UpdateRotation.
    /// </summary>
    public void FacePosition(Vector2 pos)
    {
      Vector2 diff = position - pos;
      float d = global.VectorToAngle(diff);
      rotation = d;
    }

    /// <summary>
    /// The push away falls off linearly with distance: strength * (dist - d) / dist. With dist 100
    /// and d 25 it is 0.75 * strength.
    /// </summary>
    public void AvoidPosition(Vector2 pos, float strength, float dist)
    {
      Vector2 diff = pos - position;
      float d = diff.Length();
      // Don't calculate close proximity because it is already handled by collision force
      if (d > 0.01 && d < dist)
      {
        diff = diff / d;
        AddMotion(diff * (-strength * ((dist - d) / dist)));
      }
    }

    public void MoveTowardsPos(float strength, Vector2 pos)
    {
      Vector2 diff = pos - position;
      float d = diff.Length();
      if (d > 0.01f)
      {
        diff = diff / d;
        AddMotion(diff * strength);
      }
    }

    /// <summary>
    /// Picks a random point with x from 250 to 1030 and y from 150 to 570. If it lands too close to
    /// a player, it retries with the required distance cut by 2.5% per attempt.
    /// </summary>
    public Vector2 WarpLocation(float dist)
    {
      Vector2 pos = Vector2.Zero;
      
      pos.Y = global.RandomRange( 150.0f, 570.0f );
      pos.X = global.RandomRange(250.0f, 1030.0f);


      // See if far enough away from player
      Vector2 diff = pos - global.ClosestPlayerPosition(pos);
      float d = diff.Length();
      if (d < dist)
      {
        return WarpLocation(dist * 0.975f);
      }

      return pos;
    }


    /// <summary>
    /// Targets the point dist ahead of the closest player's facing. It pushes away and returns true
    /// only when the enemy is within tolerance of that point.
    /// </summary>
    public bool AvoidPlayerFront(float strength, float dist, float tolerance)
    {
      Player player = global.ClosestPlayer(position);
      Vector2 pos = player.position + global.AngleToVector(player.rotation) * dist;
      Vector2 diff = pos - position;
      float d = diff.Length();
      if (d > 0.01f && d < tolerance)
      {
        diff = diff / d;
        AddMotion(diff * -strength);
        return true;
      }
      return false;
    }

    // Moves in direction to either the left or right of the player
    public void MoveTowardsPlayerSide(float strength, float dist)
    {
      // Of the two points dist to either side of the player, it moves toward the nearer one, the
      // one with the smaller squared difference.
      Player player = global.ClosestPlayer(position);
      Vector2 pos1 = player.position + global.AngleToVector(player.rotation + MathHelper.PiOver2) * dist;
      Vector2 pos2 = player.position + global.AngleToVector(player.rotation - MathHelper.PiOver2) * dist;

      // Calc difference
      Vector2 diff1 = pos1 - position;
      Vector2 diff2 = pos2 - position;

      // Find largest difference
      if (diff1.LengthSquared() > diff2.LengthSquared())
      {
        diff2.Normalize();
        AddMotion(diff2 * strength);
      }
      else
      {
        diff1.Normalize();
        AddMotion(diff1 * strength);
      }
    }

    // Moves in direction behind the player
    public void MoveTowardsPlayerRear(float strength, float dist)
    {
      Player player = global.ClosestPlayer(position);
      Vector2 pos = player.position + global.AngleToVector(player.rotation) * -dist;

      // Calc difference
      Vector2 diff = pos - position;

      // Normalizing a zero vector yields NaN. UpdateMotionComplex resets movement to zero when
      // speed is NaN.
      diff.Normalize();
      AddMotion(diff * strength);
    }

    /// <summary>
    /// Pushes along a heading that rotates by rot each call. With rot 0.02 it sweeps a full circle
    /// in about 314 frames.
    /// </summary>
    public void MoveCircular(float speed, float rot)
    {
      randomizer = (randomizer + rot) % MathHelper.TwoPi;
      Vector2 diff = global.AngleToVector(randomizer);
      AddMotion(diff * speed);
    }

    /// <summary>
    /// When behavior_timer runs out, it picks a new target with x from 100 to 1180 and y from 50 to
    /// 670, and a new timer from min_time to max_time.
    /// </summary>
    public void MoveDirectionRandom(float speed, float min_time, float max_time)
    {
      // Check for new target:
      behavior_timer -= Global.FRAMETIME;
      if (behavior_timer < 0)
      {
        move_target.X = global.RandomRange(100.0f, 1180.0f);
        move_target.Y = global.RandomRange(50.0f, 670.0f);
        behavior_timer = global.RandomRange(min_time, max_time);
      }


      Vector2 diff = move_target - position;
      float d = diff.Length();

      if (d > 0.01f)
      {
        diff = diff / d;
        AddMotion(diff * speed);
      }

      // Adjust timer just to make sure they change positions after reaching target
      if (d < 50.0f)
      {
        // Drains the timer faster the closer the enemy gets. At 10 units an extra 40 frame-times
        // are subtracted, so it moves on soon after arriving.
        behavior_timer -= ((50.0f - d) * Global.FRAMETIME);
      }
    }

    /// <summary>
    /// Works the same way as UpdateRotation, except the target angle comes from the vector pointing
    /// from the closest player to the enemy.
    /// </summary>
    public void SmoothTurnTowardsPlayer(float cap, float accel )
    {
      Vector2 diff = position - global.ClosestPlayerPosition(position);
      
      // Get target angle
      // Subtract angle by Atan2 to get correct orientation for enemies pointing left
      // New Angle
      float na = global.VectorToAngle(diff);
      
      // Get the angle difference
      float da = global.AngleDiff(na, rotation);

      // Multiply by acceleration
      da = accel * da;

      // Handle max cap
      if (da < -cap)
      {
        da = -cap;
      }
      else if (da > cap)
      {
        da = cap;
      }

      // Update rotation
      rotation = (rotation - da) % MathHelper.TwoPi;
    }

    /// <summary>
    /// Thrusts along the current facing rather than toward the player, and only while the player is
    /// farther than dist.
    /// </summary>
    public void MoveForwardRange(float strength, float dist)
    {
      Vector2 diff = global.ClosestPlayerPosition(position) - position;
      float d = diff.Length();
      if (d > dist)
      {
        diff = global.AngleToVector(rotation);
        AddMotion(diff * strength);
      }
    }

    // Moves the enemy in the forward-left or forward-right direction.
    public void MoveSideways(bool left, float strength, float randomness)
    {
      float rot = rotation;
      if (left)
      {
        rot += MathHelper.PiOver2 + global.RandomRange(randomness, -randomness);
      }
      else
      {
        rot -= MathHelper.PiOver2 + global.RandomRange(randomness, -randomness);
      }

      Vector2 vec = global.AngleToVector(rot);
      AddMotion(vec * strength);
    }

    // Adds to the rotation
    public void AddRotation(float rot)
    {
      rotation = (rotation + rot) % MathHelper.TwoPi;
    }

    // Move player within a specified range template
    public void MoveRangePlayer(float strength, float dist, float far_strength, float far_dist, bool face_player)
    {
      // Uses three bands. Inside dist the enemy is pushed away, between dist and far_dist nothing
      // happens, and beyond far_dist it is pulled in.
      Vector2 pos = global.ClosestPlayerPosition(position);

      Vector2 diff = pos - position;
      float d = diff.Length();
      if (d > 0.01f)
      {
        diff = diff / d;
        if (d < dist)
        {
          AddMotion(diff * -strength);
        }
        else
        {
          if (d > far_dist)
          {
            AddMotion(diff * far_strength);
          }
        }
      }

      if (face_player)
      {
        // Clamps max_speed / 10 to the range 0.75 to 1.5. With max_speed 10 the turn uses cap 0.35
        // and accel 0.15.
        float fp_strength = Math.Max(0.75f, Math.Min(1.5f, max_speed / 10.0f));
        SmoothTurnTowardsPlayer(0.35f * fp_strength, 0.15f * fp_strength);
      }
    }


    // MOve towards the player
    public void MoveTowardsPlayer(float strength, float dist1, float dist2)
    {
      Vector2 pos = global.ClosestPlayerPosition(position);

      Vector2 diff = pos - position;
      // Squared comparisons avoid a square root in the near and far cases. Only the middle band
      // computes the length.
      if (diff.LengthSquared() < dist1 * dist1)
      {
        diff.Normalize();
        AddMotion(diff * strength);
        player_puff = 1.0f;
      }
      else
      {
        if (diff.LengthSquared() > dist2 * dist2)
        {
          player_puff = 0.0f;
        }
        else
        {
          float d = diff.Length();
          // The strength between dist1 and dist2 is scaled by a factor from global.MapRange, and
          // player_puff takes the same factor.
          float mult = 1.0f - global.MapRange(dist2, dist1, d, 1.0f, 0.0f);
          strength *= mult;
          diff = diff / d;
          AddMotion(diff * strength);
          player_puff = mult;
        }
      }
    }

    // Called by Player when a weapon hits the Enemy
    public void ApplyDamage(float dmg, Vector2 push_dir, float push_strength, float stun, Color c)
    {
      AddMotion(push_dir * push_strength);
      aware = Math.Max(0, aware - stun);
      // Each hit adds dmg / 20 to the flash, capped at 0.85. For example, dmg 10 adds 0.5.
      flash = Math.Min(flash + dmg / 20.0f, 0.85f);
    }

    /// <summary>
    /// Scans the enemy's own cell and its neighbours through cell_offset. Each pair is handled
    /// once, by the lower-numbered enemy, which applies equal and opposite pushes scaled by each
    /// enemy's own awareness.
    /// </summary>
    public void PushEnemies()
    {
      int a1;
      int obj_num;

      int num_objs;
      float running_dist;
      float temp;
      Vector2 diff;

      for (int i=0; i<9; ++i)
      {
        a1 = cell + global.cell_manager.cell_offset[i];
        num_objs = global.cell_manager.cells[a1].num_objs;
        for (int j = 0; j < num_objs; ++j)
        {

          // Type and Active checking should not be necessary
          if (global.cell_manager.cells[a1].object_types[j] == EntityType.ENEMY)
          {
            obj_num = global.cell_manager.cells[a1].object_nums[j];

            // Don't test against lower numbered enemies, because that would result in duplicate calculations
            if (obj_num > enemy_num)
            {
              diff = global.enemy_manager.enemy[obj_num].position - position;
              running_dist = diff.LengthSquared();
              if (running_dist < collider_size)
              {

                // Runs from 0.1 at the contact edge to 1.1 at full overlap. At half of
                // collider_size, 1152 with size 24, it gives 0.6.
                temp = 0.1f + ((collider_size - running_dist) / collider_size);
                diff.Normalize();
                AddMotion(diff * ((-avoidance - avoid_bonus) * temp * aware));
                global.enemy_manager.enemy[obj_num].AddMotion(diff * ((avoidance + avoid_bonus) * temp * global.enemy_manager.enemy[obj_num].aware));

                avoid_bonus += 0.005f;
                global.enemy_manager.enemy[obj_num].avoid_bonus += 0.005f;
              }
            }
          }
        }
      }
    }

    public void CollideWithPlayers()
    {
      // The loop stops as soon as Destroy clears alive.
      for (int j = 0; j < PlayerManager.MAX_PLAYERS && alive; ++j)
      {
        if (global.player_manager.player[j].alive && !global.player_manager.player[j].warping)
        {
          // Checking to see if colliding with a player
          Vector2 diff = global.player_manager.player[j].position - position;

          // May need to adjust by player bomb divisor that reduces size
          if (diff.LengthSquared() < size * size + global.player_manager.player[j].size * global.player_manager.player[j].size * (global.player_power ? 4 : 0.5f) && alpha > 0.99f)
          {
            // In power or at level end the enemy dies and scores. Otherwise the touched player is
            // destroyed.
            if ( global.player_power || global.end_level )
            {
              Destroy( false );
            }
            else
            {
              global.player_manager.player[j].Destroy();              
            }
          }
        }
      }
    }

  }
}
