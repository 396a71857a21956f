/*
 * Declares the enemy, item and entity kinds, with members numbered from zero in declaration order,
 * so reordering them changes their values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Evade
{
    public enum EnemyType
    {
        ET_FLOATER=0,
        ET_WANDERER,
        ET_CREEPER,
        /// <summary>
        /// ET_NONE sits before the count, so ET_NUM_ENEMY_TYPES is 4 and includes it.
        /// </summary>
        ET_NONE,
        ET_NUM_ENEMY_TYPES,
    };

    public enum ItemType
    {
        DOT = 0,
        BUBBLE,
        POWER,
        BOOST,
        BOOST_UP,
        BOOST_DOWN,
        BOOST_LEFT,
        BOOST_RIGHT,
        SELECT_LEVEL,
        SELECT_QUIT,
        BLACK_HOLE,
        WARP,
        NUM_ITEM_TYPES,
    };

    // EntityType
    public enum EntityType
    {
        NONE = 0,
        PLAYER,
        ITEM,
        ENEMY,
        COLLIDER,
        NUM_ENTITY_TYPES,
    }
}
