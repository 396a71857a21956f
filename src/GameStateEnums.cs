/*
 * Declares the top-level game state, a finer-grained game substate and the kinds of UI element,
 * all numbered from zero in declaration order.
 */
namespace Evade
{
    public enum GameState
    {
        GS_CONTROL = 0,
        GS_GAMEPLAY,
        GS_ENDING,
    }
    /// <summary>
    /// GameState and GameSubState have no trailing count member, unlike UIElementType.
    /// </summary>
    public enum GameSubState
    {
        SPAWN = 0,
        DOTS_SPAWN,
        GAMEPLAY,
        KILL_ENEMY,
        KILL_PLAYER,
        SELECT_LEVEL,
        WARP_TO_LEVEL,
        MAYBE_REPLAY,
    }

    public enum UIElementType
    {
        GAME_BORDER=0,
        TIMER,
        TRIAL_TIMER,
        COUNTER,
        LEVEL_TITLE,
        COMPLETION_TITLE,
        BUTTON_POPUP,
        BUTTON_POPUP2,
        MULTI_BUTTON,
        TITLE_POPUP,
        QUICK_POPUP,
        MAIN_TITLE,
        BLACK_TEXT,
        BONUS_LOCK_POPUP,
        BLACK_POPUP,
        MEDAL_TIMES,
        MEDAL_COUNT,
        CREDITS,
        HELP,
        /// <summary>
        /// Equals 19, the number of UI element kinds above it.
        /// </summary>
        NUM_UIELEMENT_TYPES,
    };
}
