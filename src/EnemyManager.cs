using System;
using Microsoft.Xna.Framework;

namespace Evade
{

  // Used to manage enemies
  public class EnemyManager
  {
    // Maximum number of enemies allowed in the game
    public static int MAX_ENEMIES = 500;

    // Number of current enemies active in the game
    public int num_enemies;
    public int next_enemy;

    // Number of enemy explosions this frame
    public int exp_count;

    // Array of the enemies in the game
    public Enemy[] enemy;

    // A sort array to speed processing for massive amounts of enemies
    public int[] sorter;

    public Global global;

    // General purpose counter for determining how many enemies were destroyed at once
    public int destroy_count;

    public EnemyManager(Global g)
    {
      global = g;

      // Holds indices of live enemies, packed at the front; only the first num_enemies entries are
      // meaningful after SortEnemies runs.
      sorter = new int[MAX_ENEMIES];
      enemy = new Enemy[MAX_ENEMIES];
      for (int i=0; i<MAX_ENEMIES; ++i)
      {
        enemy[i] = new Enemy(global);
      }
    }

    // Sorts the enemies in the sorter for faster collision processing
    public void SortEnemies()
    {
      int j = 0;
      for (int i = 0; i < MAX_ENEMIES; ++i)
      {
        if (enemy[i].alive)
        {
          // Entries past j keep stale indices from earlier sorts, so readers must stop at
          // num_enemies.
          sorter[j] = i;
          ++j;
        }
      }
    }

    // Destroys all enemies
    public void DestroyAll()
    {
      for (int i = 0; i < MAX_ENEMIES; ++i)
      {
        enemy[i].alive = false;
      }
      num_enemies = 0;
      next_enemy = 0;
    }

    // Create an enemy at a specified location
    public int CreateEnemy(Vector2 p, EnemyType et)
    {
      // One slot is always held back, so at most MAX_ENEMIES - 1 (499) enemies live at once;
      // returns -1 when full.
      if (num_enemies < MAX_ENEMIES - 1)
      {
        enemy[next_enemy].Create(p, next_enemy, et);
        ++num_enemies;
        int tmp_num = next_enemy;
        // A full scan for the next dead slot on every create; next_enemy must point at a dead
        // enemy before the next Create.
        FindNextEnemy();
        return tmp_num;
      }
      return -1;
    }

    // Find the next inactive enemy to use as a new enemy
    public void FindNextEnemy()
    {
      if (num_enemies < MAX_ENEMIES)
      {
        // Find a dead enemy
        for (int i = 0; i < MAX_ENEMIES; ++i)
        {
          if (!enemy[i].alive)
          {
            next_enemy = i;
            return;
          }
        }
      }
      else
      {
        next_enemy = -1;
      }
    }

    // Destroy all enemies in the game
    public void KillAll()
    {
      for (int i = 0; i < MAX_ENEMIES; ++i)
      {
        if (enemy[i].alive)
        {
          enemy[i].Destroy(true);
        }
      }
    }

    // Update enemies
    public void Update()
    {
      for (int i = 0; i < MAX_ENEMIES; ++i)
      {
        if (enemy[i].alive)
        {
          enemy[i].Update();
          enemy[i].PushEnemies();
          enemy[i].CollideWithPlayers();
          enemy[i].CollideWithBlockers();
        }
      }

      // Fades toward the friendly colours over about 30 frames while power has more than 1 left or
      // the level is ending, and back over about 60 frames otherwise.
      if ( (global.player_power && global.player_manager.player[0].power_time > 1.0f) || global.end_level )
      {
        global.enemy_fade = Math.Min(1.0f, global.enemy_fade + Global.FRAME_TIME_30);
      }
      else
      {
        global.enemy_fade = Math.Max(0.0f, global.enemy_fade - Global.FRAMETIME);
      }

      // Reset explosion counter
      exp_count = 0;
    }


    // Finds the closest enemy vec to a position
    public Vector2 FindClosestEnemyVec(Vector2 pos)
    {
      Vector2 best = Vector2.Zero;
      Vector2 diff = Vector2.Zero;

      // Give it a big starting distance
      float min_dist = 1e+6f;
      float running_dist;

      for (int i=0; i<num_enemies; ++i)
      {

        diff = enemy[sorter[i]].position - pos;

        running_dist = diff.LengthSquared();
        if (running_dist < min_dist)
        {
          min_dist = running_dist;
          best = diff;
        }
        
      }

      // Normalize the distance
      if (min_dist < 1e+6f)
      {
        best.Normalize();
      }

      return best;
    }

    // Kills a certain number of nearby ships to a position
    public void KillCloseEnemy(Vector2 pos, float radius)
    {
      // Reset the destroy count
      destroy_count = 0;

      Vector2 diff;
      float running_dist;
      for (int i = 0; i < num_enemies; ++i)
      {
        // Destroy lowers num_enemies while this loop reads it, so the loop bound shrinks as
        // enemies die.
        diff = enemy[sorter[i]].position - pos;

        // Check if it is close enoulgh
        running_dist = diff.LengthSquared();
        if (running_dist < radius * radius)
        {
          enemy[sorter[i]].Destroy(true);
          ++destroy_count;
          // At most 10 enemies are destroyed per call.
          if (destroy_count >= 10)
          {
            return;
          }
        }
      }
    }

    // Swirls enemies around a center with pushing and spinning forces depending on distance from the center
    public void SwirlEnemies(Vector2 pos, float size, float spin, float pull)
    {
      Vector2 dir = Vector2.Zero;
      Vector2 push = Vector2.Zero;
      float osc1;
      float cap;
      float rs;

      for (int i = 0; i < num_enemies; ++i)
      {
        dir.X = enemy[sorter[i]].position.X - pos.X;
        dir.Y = enemy[sorter[i]].position.Y - pos.Y;
        cap = dir.Length();

        // Only attract if close enough
        if (cap < size)
        {
          // Clamped to 1 so an enemy sitting on the centre does not divide by zero.
          cap = Math.Max(1.0f, cap);
          dir.X = dir.X / cap;
          dir.Y = dir.Y / cap;

          // 1 at the centre, falling to 0 at the edge of size.
          osc1 = (size - cap) / size;
          
          // Apply spin
          rs = -spin * osc1;
          // Perpendicular to dir, giving the tangential spin component.
          push.X = dir.Y * rs;
          push.Y = -dir.X * rs;

          // Apply pull;
          rs = -pull * osc1;
          push.X = push.X + dir.X * rs;
          push.Y = push.Y + dir.Y * rs;
          
          enemy[sorter[i]].AddMotion(push);
        }
      }
    }

  }
}
