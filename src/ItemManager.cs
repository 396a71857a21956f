/*
 * Keeps a fixed pool of Item objects that are allocated once and reused, and tracks how many are
 * alive and which slot the next creation fills. CreateItem fills that slot and FindNextItem then
 * searches for the lowest dead slot. RemoveOverlapping kills a dot and repeats that search, so
 * num_items and next_item must stay in step with the alive flags. Update steps and collides only
 * live items, and the warp helpers pair warp items by their level value to find a destination.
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
    public class ItemManager
    {
        public static int MAX_ITEMS = 1000;
                
        /// <summary>
        /// Count of live items; CreateItem refuses new items once it reaches MAX_ITEMS.
        /// </summary>
        public int num_items = 0;
        /// <summary>
        /// Slot that CreateItem fills next; FindNextItem sets it to -1 when the pool is full.
        /// </summary>
        public int next_item = 0;
        public Item[] item;
        public Global global;

        public ItemManager(Global g)
        {            
            global = g;
            // Every slot gets an Item instance up front, so later code can index any slot without
            // null checks.
            item = new Item[MAX_ITEMS];
            for(int a = 0; a < MAX_ITEMS; a++)
            {
                item[a] = new Item(global);
            }
        }
        public void DestroyAll()
        {
            for (int a = 0; a < MAX_ITEMS; a++)
            {
                item[a].alive = false;
            }
            // Resetting both counters makes slot 0 the next one filled.
            num_items = 0;
            next_item = 0;
        }
        /// <summary>
        /// Returns the slot index used, or -1 when all MAX_ITEMS slots are counted as alive.
        /// </summary>
        public int CreateItem(Vector2 pos, ItemType pt)
        {
            if (this.num_items < MAX_ITEMS)
            {
                item[next_item].Create(pos, next_item, pt);
                this.num_items++;
                // The index is saved before FindNextItem moves next_item on.
                int p = next_item; 
                FindNextItem();
                return p;                
            }
            return -1;
        }
        public void FindNextItem()
        {
            if(this.num_items < MAX_ITEMS)
            {
                // Scans from slot 0, so freed low slots are reused before higher ones.
                for (int b = 0; b < MAX_ITEMS; b++)
                {
                    if (item[b].alive == false)
                    {
                        this.next_item = b;
                        break;
                    }
                }
            }
            else
            {
                next_item = -1;
            }                        
        }         
        public void Update()
        {
            for (int a = 0; a < MAX_ITEMS; a++)
            {
                if (item[a].alive)
                {
                    item[a].Update();
                    item[a].CollideWithPlayers();
                }
            }
        }
        public void ActivateFarItems(Vector2 pos, float radius)
        {
            Vector2 dist;
            float dist_m;
            for (int a = 0; a < MAX_ITEMS; a++)
            {
                if (item[a].alive)
                {
                    // Compares squared lengths with radius squared to avoid a square root; with
                    // radius 100 the cut-off is 10000, so an item exactly 100 away (offset 60,80)
                    // is not activated.
                    dist = item[a].position - pos;
                    dist_m = dist.LengthSquared();
                    if (dist_m > radius * radius)
                    {
                        item[a].Activate();
                    }
                }
            }
        }


        /// <summary>
        /// Returns 1 as soon as one live item of the type is found and 0 otherwise; it stops at the
        /// first match and does not count.
        /// </summary>
        public int CurrentPowerups(ItemType it)
        {
            for (int a = 0; a < MAX_ITEMS; a++)
            {
                if (item[a].alive && item[a].type == it)
                {
                    return 1;
                }
            }
            return 0;
        }
        public void RemoveOverlapping(int i_num)
        {
            for (int a = 0; a < MAX_ITEMS; a++)
            {
                if (item[a].alive && a != i_num && item[a].type == ItemType.DOT)
                {
                    // Positions within 0.1 on both axes count as overlapping; the break means at
                    // most one such dot is removed per call.
                    if (Math.Abs(item[a].position.X - item[i_num].position.X) < 0.1 &&
                        Math.Abs(item[a].position.Y - item[i_num].position.Y) < 0.1)
                    {
                        item[a].alive = false;
                        this.num_items--;
                        FindNextItem();
                        // The global dot total is lowered as well, so it keeps matching the live
                        // dots.
                        global.dots_total--;
                        break;
                    }
                }
            }
        }
        public int NextWarp(int id)
        {
            // Pairs warp ids 0 with 1 and 2 with 3; any other id maps to itself.
            switch(id)
            {
                case 0:
                    return 1;
                case 1:
                    return 0;
                case 2:
                    return 3;
                case 3:
                    return 2;
            }
            return id;
        }
        public void NeutralizeWarps()
        {
            for (int a = 0; a < MAX_ITEMS; a++)
            {
                if (item[a].alive && item[a].type == ItemType.WARP)
                {
                    item[a].timer = 1.5f;
                }
            }
        }
        /// <summary>
        /// Returns the position of the first live warp whose level equals the partner of id; if
        /// none is alive it falls back to the arena centre.
        /// </summary>
        public Vector2 WarpPosition(int id)
        {
            int nxt = NextWarp(id);
            for (int a = 0; a < MAX_ITEMS; a++)
            {
                if (item[a].alive && item[a].type == ItemType.WARP && item[a].level == nxt)
                {                    
                    return item[a].position;
                }
            }
            return Global.ARENA_CENTER;
        }
    }
}
