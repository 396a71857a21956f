using System;
using Microsoft.Xna.Framework;

namespace Evade
{
  // Used for the basic physical properties of the entity
  public class EntityBase
  {
    public Vector2 position;
    public int cell;
    public EntityType entity_type;
    public int entity_num;
    public Vector2 direction;
    public float speed;
    public Vector2 movement;
    public float rotation;
    public float min_speed;
    public float size;

    public bool alive;

    public Global global;

    /// <summary>
    /// X is a constant drag, Y scales with speed and Z with speed squared; see UpdateMotionComplex.
    /// </summary>
    public Vector3 friction = Vector3.Zero;
    public float max_speed = -1;   // -1 means no max speed

    public float bounce = 0.8f;

    public EntityBase()
    {
      alive = false;
    }

    public virtual void Create(Vector2 pos, Vector2 dir, float spd, float rot, float sz, EntityType e_type)
    {
      // Setting the initial position
      position.X = pos.X;
      position.Y = pos.Y;
      entity_type = e_type;
      // Entity_num must already be set, since the cell is keyed by it.
      AddToCell();

      // Set up initial values
      direction.X = dir.X;
      direction.Y = dir.Y;
      speed = spd;
      movement = speed * direction;
      rotation = rot;
      size = sz;
      alive = true;
    }

    // Add to a cell
    public void AddToCell()
    {
      cell = global.cell_manager.GetCellFromPosition(position);
      global.cell_manager.AddEntity(cell, entity_num, entity_type);
    }

    // Remove from cell
    public void RemoveFromCell()
    {
      global.cell_manager.RemoveEntity(cell, entity_num, entity_type);
    }

    // Adds a new motion vector to the unit
    public void AddMotion(Vector2 motion)
    {
      movement.X += motion.X;
      movement.Y += motion.Y;
      speed = movement.Length();
      if (speed > 0)
      {
        direction.X = movement.X / speed;
        direction.Y = movement.Y / speed;
      }
    }

    // Compute new properties for the unit
    public void UpdateMotionComplex()
    {
      // Update speed
      speed = movement.Length();
      // Recovers from a NaN movement by stopping the entity rather than spreading NaN into
      // position.
      if (Single.IsNaN(speed))
      {
        movement = Vector2.Zero;
        speed = 0;
      }

      // Update direction
      direction = movement;
      if (speed > 0)
      {
        direction.X = movement.X / speed;
        direction.Y = movement.Y / speed;
      }
      else
      {
        direction.X = 0;
        direction.Y = 0;
      }

      // Example with Enemy friction at speed 10: 10 - 0.03 - 0.1 - 0.08 = 9.79.
      speed = Math.Max(0.0f, speed - friction.X - friction.Y * speed - friction.Z * speed * speed);
      if (max_speed > 0.0f)
      {
        if (speed > max_speed)
        {
          speed = max_speed;
        }
      }

      // Min_speed is applied after max_speed, so it wins if the two conflict.
      if (speed < min_speed)
      {
        speed = min_speed;
      }

      // Calculate new movement
      movement.X = direction.X * speed;
      movement.Y = direction.Y * speed;

      // Update position
      position.X += movement.X;
      position.Y += movement.Y;

      // Update entity manager cell location;
      UpdateCells();
    }

    // Simplifieid process for updating entity motion that achieves same result
    public void UpdateMotionSimple()
    {
      position.X += movement.X;
      position.Y += movement.Y;

      // Update entity manager cell location;
      UpdateCells();
    }

    // Update entity manager cell location;
    public void UpdateCells()
    {
      // Check current cell
      int nc = global.cell_manager.GetCellFromPosition(position);

      // Cells are only touched when the entity moves into a new one; cell must always match the
      // one it was added to.
      if (nc != cell)
      {
        // Update cell
        global.cell_manager.RemoveEntity(cell, entity_num, entity_type);
        global.cell_manager.AddEntity(nc, entity_num, entity_type);
        cell = nc;
      }
    }

    // Do bounds checking against game borders
    public bool CollideWithBorders()
    {
      bool loc_collided = false;
      bool collided = false;
      // Each edge clamps to 0.25 inside the wall so the next frame does not collide again.
      float new_pos = 0;

      // Horizontal
      if (position.X < global.arena_left + size + global.arena_corner)
      {
        // Check for top-left
        if (position.Y < global.arena_top + size + global.arena_corner)
        {
          CollideWithCorner(global.arena_left + size + global.arena_corner, global.arena_top + size + global.arena_corner, global.arena_corner);                       
        }
        else
        {
          // Check for bottom-left
          if (position.Y > global.arena_bottom - size - global.arena_corner)
          {
            CollideWithCorner(global.arena_left + size + global.arena_corner, global.arena_bottom - size - global.arena_corner, global.arena_corner);                           
          }
          else
          {
            // Not Colliding with corner
            if (position.X < global.arena_left + size)
            {
              loc_collided = true;
              new_pos = global.arena_left + size + 0.25f;
            }
          }
        }
      }
      else
      {
        if (position.X > global.arena_right - size - global.arena_corner)
        {
          // Check for top-right
          if (position.Y < global.arena_top + size + global.arena_corner)
          {
            CollideWithCorner(global.arena_right - size - global.arena_corner, global.arena_top + size + global.arena_corner, global.arena_corner); 
          }
          else
          {
            // Check for bottom-right
            if (position.Y > global.arena_bottom - size - global.arena_corner)
            {
              CollideWithCorner(global.arena_right - size - global.arena_corner, global.arena_bottom - size - global.arena_corner, global.arena_corner); 
            }
            else
            {
              // Not Colliding with corner
              if (position.X > global.arena_right - size)
              {
                loc_collided = true;
                new_pos = global.arena_right - size - 0.25f;
              }
            }
          }
        }
      }

      if (loc_collided)
      {
        // Bounce 0.75 keeps 0.5 of the reflected speed; bounce 0.5 or less stops the axis dead.
        movement.X = movement.X * (-1) * Math.Max(0.0f, bounce * 2.0f - 1.0f);
        position.X = new_pos;
      }

      collided = loc_collided;
      loc_collided = false;

      // Vertical
      if (position.Y < global.arena_top + size)
      {
        loc_collided = true;
        new_pos = global.arena_top + size + 0.25f;
      }
      else
      {
        if (position.Y > global.arena_bottom - size)
        {
          loc_collided = true;
          new_pos = global.arena_bottom - size - 0.25f;
        }
      }

      if (loc_collided)
      {
        movement.Y = movement.Y * (-1) * Math.Max(0.0f, bounce * 2.0f - 1.0f);
        position.Y = new_pos;
      }

      collided = loc_collided ? true : collided;

      // Update entity manager cell location;
      if (collided)
      {
        // Position may have been moved across a cell boundary by the clamp.
        UpdateCells();
      }

      return collided;
    }

       
    // Do bounds checking against blockers
    public void CollideWithBlockers()
    {
      Vector2 diff = Vector2.Zero;
      
      for (int i=0; i<global.blocker_manager.num_blockers; ++i)
      {
        Blocker block = global.blocker_manager.blocker[i];

        switch (block.type)
        {

          case BlockerType.CIRCLE:

            diff = position - block.position;
            float dist = diff.LengthSquared();

            // Relax the bounding size if a player touches an enemy blocker
            float bonus = (block.enemy && entity_type == EntityType.PLAYER) ? 0.65f : 1.0f;

            if (dist < ((block.size + size * bonus) * (block.size + size * bonus)))
            {
              // Normalize the distance
              diff.Normalize();

              // Set the position at an appropriate distance
              position = block.position + diff * (size + block.size);

              // Apply bounce to direction
              float mag = Vector2.Dot(diff, direction);
              // Reflects the velocity about the normal; bounce 1 gives a full mirror bounce,
              // smaller values keep part of the inward motion.
              AddMotion(diff * (speed * -2.0f * mag * bounce));

              // If it is an enemy blocker and the object is a player, check for player death
              if (entity_type == EntityType.PLAYER && block.enemy && !global.player_power)
              {
                global.player_manager.player[0].Destroy();
              }

            }

            break;

          case BlockerType.CORNER:

            // Calculate if close
            Vector2 split = block.position + block.GetCornerOffset(block.corner) * block.box.X;
            if (position.X + size > split.X - block.box.X && position.X - size < split.X + block.box.X && position.Y + size > split.Y - block.box.Y && position.Y - size < split.Y + block.box.Y)
            {

              // Get the center corner and pass it to the collision detection
              Vector2 pos = block.position;
              
              // Corner blockers keep the entity inside a radius of block.size minus its own size
              // around the centre.
              CollideWithCorner(pos.X, pos.Y, block.size - size);

            }

            break;

          case BlockerType.BOX:
              
            // Bounding Box Collision is pretty simple
            if (position.X + size > block.position.X - block.box.X && position.X - size < block.position.X + block.box.X && position.Y + size > block.position.Y - block.box.Y && position.Y - size < block.position.Y + block.box.Y)
            {
              // Find the direction to push the player based on how the blocker is oriented.
              if (block.horizontal)
              {
                // Determine whether to push the player to the north or the south
                if (position.Y > block.position.Y)
                {
                  position.Y = block.position.Y + block.box.Y + size;
                }
                else
                {
                  position.Y = block.position.Y - block.box.Y - size;
                }

                // Invert y lateral movement and scale with bounce back constant
                movement.Y = movement.Y * (-1) * Math.Max(0.0f, bounce * 2.0f - 1.0f);
              }
              else
              {
                // Determine whether to push the player to the east or west
                if (position.X > block.position.X)
                {
                  position.X = block.position.X + block.box.X + size;
                }
                else
                {
                  position.X = block.position.X - block.box.X - size;
                }

                // Invert x lateral movement and scale with bounce back constant.
                movement.X = movement.X * (-1) * Math.Max(0.0f, bounce * 2.0f - 1.0f);
              }
            }

            break;
          }
        }
    }

    public void CollideWithCorner(float x, float y, float corner_size)
    {
      // Get the center corner and pass it to the collision detection
      Vector2 pos = Vector2.UnitX * x + Vector2.UnitY * y;

      // Calculate distance from the corner
      float dist;
      Vector2 diff = position - pos; 
      dist = diff.LengthSquared();
      // Pulls back only when outside the radius: the entity is kept within the arc, unlike circle
      // blockers which keep it out.
      if (dist > corner_size * corner_size)
      {
        // Normalize the distance
        diff.Normalize();

        // Set the position at an appropriate distance
        position = pos + diff * corner_size;

        // Apply bounce to direction
        float mag = Vector2.Dot(diff, direction);
        AddMotion(diff * (speed * -2.0f * mag * bounce));
      }
    }


  }

}
