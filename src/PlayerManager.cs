/*
 * Owns a fixed array of MAX_PLAYERS players, built once in the constructor. Most loops cover only
 * the first num_players, while UpdateVibration and DestroyAll cover every slot. Update advances
 * living players, skips blocker collisions while a player warps, then refreshes controller rumble.
 * CreatePlayers spawns only slot 0. The shake helpers scale rumble by strength and, for
 * explosions, by distance.
 */
using System;
using Microsoft.Xna.Framework;

namespace Evade
{

  public class PlayerManager
  {
    // General variables
    public static int MAX_PLAYERS = 1;

    public Player[] player;
    public Global global;

    /// <summary>
    /// The number of slots most loops visit. DestroyAll resets it to 1.
    /// </summary>
    public int num_players = 1;


    // Constructor
    public PlayerManager(Global g)
    {
      global = g;
      player = new Player[MAX_PLAYERS];
      for (int i = 0; i < MAX_PLAYERS; ++i)
      {
        player[i] = new Player(global);
      }
    }

    // Destroy all players
    public void DestroyAll()
    {
      for (int i = 0; i < MAX_PLAYERS; ++i)
      {
        player[i].alive = false;
      }
      num_players = 1;
    }

    // Create all the players
    public void CreatePlayers(Vector2 p)
    {
      player[0].Create(p, 0);

      // Play a player respawn sound effect
      global.audio.PlayCue("player_spawn");
    }

    // Gets the center of the screen (used for overlays)
    public Vector2 GetCenter()
    {
      return player[0].position;
    }

    // Updates all player information
    public void Update()
    {
      for (int i = 0; i < num_players; ++i)
      {
        if (player[i].alive)
        {
          player[i].Update();
          // Warping players skip blockers, and Enemy.CollideWithPlayers ignores them too.
          if (!player[i].warping)
          {
            player[i].CollideWithBlockers();
          }
        }
      }
      UpdateVibration();
    }

    // Update controller vibration
    public void UpdateVibration()
    {
      // Every slot is visited whether alive or not, so rumble keeps updating after a death.
      for (int i = 0; i < MAX_PLAYERS; ++i)
      {
        player[i].UpdateShakes(false);
        player[i].input.SetControllerVibration(i, player[i].vibr_left, player[i].vibr_right);
      }
    }

    // Update only the controller vibration during a pause
    public void PauseVibrationOnly()
    {
      for (int i = 0; i < num_players; ++i)
      {
        player[i].UpdateShakes(true);
        player[i].input.SetControllerVibration(i, player[i].vibr_left, player[i].vibr_right);
      }
    }

    // Checks if all players are dead
    public bool Killed()
    {
      int dead_num = 0;
      for (int i = 0; i < num_players; ++i)
      {
        if (!player[i].alive) ++dead_num;
      }

      // True when every counted player is dead, and also when num_players is 0.
      if (dead_num == num_players)
      {
        return true;
      }
      return false;
    }

    // Destroys all alive players
    public void Destroy()
    {
      for (int i = 0; i < num_players; ++i)
      {
        if (player[i].alive)
        {
          player[i].Destroy();
        }
      }
    }

    // Checks if it is time to unpause the game
    public bool Unpause()
    {
      for (int i = 0; i < num_players; ++i)
      {
        // A request from any one player unpauses.
        if (player[i].Unpause())
        {
          return true;
        }
      }
      return false;
    }

    public void ExplosionShake(Vector2 pos, float s)
    {
      // Shake radius scales with strength. Destroy passes 0.8, giving r = 1200, and a player 600
      // units away gets intensity 0.8 * 600 / 1200 = 0.4.
      float r = s * 1500.0f;
      for (int i = 0; i < num_players; ++i)
      {
        if (player[i].alive)
        {
          float dist = (pos - player[i].position).Length();
          if (dist < r)
          {
            player[i].PlayShake(VibrationType.ENEMY_EXPLODE, Math.Min(s * (r - dist) / r, 1.0f), false);
          }
        }
      }
    }

    public void AllShake(VibrationType vt, float s)
    {
      for (int i = 0; i < num_players; ++i)
      {
        if (player[i].alive)
        {
          player[i].PlayShake(vt, Math.Min(s, 1.0f), false);
        }
      }
    }

  }

}
