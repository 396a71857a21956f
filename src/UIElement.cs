/*
 * Defines one reusable on-screen interface element whose behaviour and look are chosen by its
 * UIElementType, from timers and counters to title cards, popups, menus and medal tables. An
 * element is built once with the shared Global, made live by Create (which calls Initialize), and
 * then advanced by Update and rendered by Draw. Both Update and Draw switch on type. Update fades
 * alpha in or out, and once a dying element reaches zero alpha it marks itself dead and reports to
 * its owning ui_manager entry. The per-type Draw methods read alpha and the anim_state registers
 * to size, pulse and tint shapes and text. They draw through the shared text helpers and texture
 * helpers at the bottom, which all go through global.sprite_batch and scale their alpha by the
 * element's alpha.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Evade
{
    /// <summary>
    /// Holds shared fields that every type uses (position, alpha, fade flags) plus loosely named
    /// registers (anim_state to anim_state4, display_string to display_string4, text_color, stars,
    /// button) whose meaning changes with type. Check the matching Update case and Draw method
    /// before reusing one of them.
    /// </summary>
    public class UIElement
    {
        /// <summary>
        /// Shared game state: every draw goes through its sprite_batch, fonts, textures and colors,
        /// and Update reaches back into its ui_manager array.
        /// </summary>
        Global global;
        public int element_num;
        /// <summary>
        /// Selects both the Update case and the Draw method; it must be set before Initialize runs,
        /// because Initialize switches on it to pick fade_speed.
        /// </summary>
        public UIElementType type;
        public int sort;

        /// <summary>
        /// False from construction until Create. Update sets it back to false once a fading-out
        /// element flagged to die reaches zero alpha, and a later Create can bring the same object
        /// back.
        /// </summary>
        public bool alive;

        public bool menu;
        public Vector2 position;
        public float rotation;
        /// <summary>
        /// Opacity from 0 to 1, driven by Update's fade. Every draw helper multiplies its alpha_mod
        /// by it, so at 0 the whole element is invisible even while alive.
        /// </summary>
        public float alpha;
        public int player_index;
        /// <summary>
        /// Index into global.ui_manager of the manager whose element count is lowered when this
        /// element dies.
        /// </summary>
        public int owner;
        /// <summary>
        /// Direction of the fade: true raises alpha toward 1, false lowers it toward 0; fade_die
        /// decides what happens when it reaches 0.
        /// </summary>
        public bool fade_in;
        public bool fade_die;
        public bool done_fading;
        /// <summary>
        /// Alpha change per unit of Global.FRAMETIME. It is 2 by default and 4 for the title and
        /// button popup types, so at 4 a full fade takes half as many Update calls.
        /// </summary>
        public float fade_speed;
        /// <summary>
        /// General per-type registers. For example, TIMER keeps elapsed time in anim_state and two
        /// decaying flashes in anim_state3 and anim_state4, while the pulsing types keep a phase in
        /// anim_state4 and its sine in anim_state3.
        /// </summary>
        public float anim_state, anim_state2, anim_state3, anim_state4;

        /// <summary>
        /// Main text; most draw methods render it as given, and DrawMedalTimes uses it as the panel
        /// heading.
        /// </summary>
        public string display_string; 
        /// <summary>
        /// Extra text lines used by the title types. Create clears only display_string and
        /// display_string2, so display_string3 and display_string4 keep whatever they held from an
        /// earlier use.
        /// </summary>
        public string display_string2, display_string3, display_string4;
        public bool unlocked;
        /// <summary>
        /// Read only by TIMER. Initialize sets it true, so the clock does not advance until
        /// something clears it.
        /// </summary>
        public bool timer_paused;
        /// <summary>
        /// Tint for the secondary line in the title and timer draws; neither Create nor Initialize
        /// resets it.
        /// </summary>
        public Color text_color, text_color2;
        /// <summary>
        /// Star count passed to DrawStars by the timer and completion title. A value of 5 switches
        /// the star color to C_1f0g, and the completion title draws no stars at 0.
        /// </summary>
        public int stars;

        public bool menu_show_details;
        /// <summary>
        /// In the button popups this is an offset from TextureList.BUTTON_BACK for the icon, where
        /// a negative value means no icon. DrawMedalTimes instead uses it as the index into
        /// global.level_stats.
        /// </summary>
        public int button;

        /// <summary>
        /// Angular step for DrawArc: one sprite is drawn for each step of arc.
        /// </summary>
        public static float segment_angle = 0.08726647f;

        /// <summary>
        /// Only stores the shared Global; the element stays not alive until Create gives it a type
        /// and a position.
        /// </summary>
        public UIElement(Global g)
        {
            global = g;
            alive = false;
        }

        /// <summary>
        /// Sets identity, placement and owner, and clears the first two strings before calling
        /// Initialize. Type is stored before the call because Initialize picks fade_speed from it.
        /// </summary>
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o)
        {
            position = pos;
            type = ut;
            element_num = e_num;
            sort = s;
            display_string = "";
            display_string2 = "";
            owner = o;

            Initialize();
        }

        /// <summary>
        /// Resets fade and animation state so a reused element starts again from alpha 0, fading
        /// in, with the timer paused and no stars or button offset.
        /// </summary>
        public void Initialize()
        {
            alive = true;
            menu = false;
            unlocked = true;
            alpha = 0;
            fade_in = true; fade_die = false; done_fading = false;
            fade_speed = 2.0f;
            anim_state = anim_state2 = anim_state3 = anim_state4 = 0.0f;
            rotation = 0.0f;
            player_index = 0;
            stars = 0;
            timer_paused = true;
            button = 0;

            // Only fade_speed differs by type here. The empty cases, and every type not listed,
            // keep the default of 2.
            switch (type)
            {
                case UIElementType.TIMER: break;
                case UIElementType.COUNTER: break;
                case UIElementType.LEVEL_TITLE:
                case UIElementType.COMPLETION_TITLE:
                    fade_speed = 4.0f; break;
                case UIElementType.MAIN_TITLE: break;
                case UIElementType.MULTI_BUTTON:
                case UIElementType.BUTTON_POPUP2:
                    break;
                case UIElementType.TITLE_POPUP:
                case UIElementType.BUTTON_POPUP:
                    fade_speed = 4.0f; break;
            }
        }

        /// <summary>
        /// Runs the fade first and the per-type animation step second. When a type calls FadeAndDie
        /// in the second half, the change only affects the fade on the next call.
        /// </summary>
        public void Update()
        {
            if (fade_in)
            {
                // Math.Min keeps alpha from passing 1: at 0.9 with a step of 0.2 it becomes
                // exactly 1, not 1.1.
                if (alpha < 1)
                    alpha = Math.Min(1, alpha + fade_speed * Global.FRAMETIME);
            }
            else
            {
                // Only once alpha is already at 0 can the element die, so death always comes on an
                // Update after the one that emptied alpha.
                if (alpha > 0)
                    alpha = Math.Max(0, alpha - fade_speed * Global.FRAMETIME);
                else if (fade_die && alive)
                {
                    // The alive check in the condition above makes this block run once, even
                    // though Update may keep being called on the dead element. Owner must be a
                    // valid index into global.ui_manager.
                    alive = false;
                    global.ui_manager[owner].num_elements--;
                    global.ui_manager[owner].FindNextElement();
                }
            }

            switch (type)
            {
                case UIElementType.TIMER:
                    // While running, anim_state accumulates elapsed time. Each time its
                    // whole-number part changes, anim_state4 is set to 0.7 for a flash and the
                    // tick cue plays; going from 2.98 to 3.01 ticks once.
                    if (!timer_paused)
                    {
                        int old_anim = (int)anim_state;
                        anim_state += Global.FRAMETIME;
                        // Once the time reaches 99.985 it is pinned at 99.995. The value then
                        // never changes again, so no more ticks play.
                        if (anim_state >= 99.985f)
                        {
                            anim_state = 99.995f;
                        }
                        else
                        {
                            if ((int)anim_state != old_anim)
                            {
                                anim_state4 = 0.7f;
                                global.audio.PlayCue("tick");
                            }
                        }
                    }
                    // Both flash registers fall at 2 per FRAMETIME unit and stop at 0, paused or
                    // not. The 0.7 tick flash therefore lasts 0.35 units.
                    anim_state3 = Math.Max(0, anim_state3 - 2.0f * Global.FRAMETIME);
                    anim_state4 = Math.Max(0, anim_state4 - 2.0f * Global.FRAMETIME);
                    break;
                case UIElementType.TRIAL_TIMER:
                    {
                        // Counts down: anim_state3 holds the starting amount, and the completion
                        // time for global.game.timer_id is subtracted from it. anim_state2 is the
                        // fractional part, so 30 - 12.4 gives 17.6 and 0.6. Below zero the cast
                        // truncates toward zero, so -2.3 gives -0.3.
                        anim_state = anim_state3 - global.GetCompletionTime(global.game.timer_id);
                        anim_state2 = anim_state - (int)anim_state;

                        float dist_alpha = 1.0f;
                        // Reference point on the top edge of the arena, at the arena's horizontal
                        // center.
                        Vector2 p_pos = Global.ARENA_CENTER.X * Vector2.UnitX + global.arena_top * Vector2.UnitY;
                        // The closest player's distance to that point, multiplied twice by
                        // camera.scale_out, decides how far the timer fades out.
                        float d = global.ClosestPlayerDistance(p_pos) * global.camera.scale_out * global.camera.scale_out;
                        // Within 50, opacity is (d - 30) / 50 clamped at 0: d of 40 gives 0.2, and
                        // any d up to 30 gives 0. At 50 or more it stays 1.
                        if (d < 50.0f)
                            dist_alpha = Math.Max(0.0f, (d - 30.0f) / 50.0f);


                        // The larger value wins, so as camera.zoom_in drops toward 0 the timer
                        // returns to full opacity even with a player close by.
                        anim_state4 = Math.Max(1 - global.camera.zoom_in, dist_alpha);
                    }
                    break;
                case UIElementType.COUNTER:
                    // The counter's flash falls at 3 per FRAMETIME unit and stops at 0;
                    // DrawCounter turns it into at most 60 alpha.
                    anim_state = Math.Max(0, anim_state - 3.0f * Global.FRAMETIME);
                    break;
                case UIElementType.LEVEL_TITLE:
                    // Grows by 0.1 per FRAMETIME unit, and Draw scales the whole title by 1 +
                    // anim_state. Once anim_state passes 0.2 the fade-out starts, and the title
                    // keeps growing while it fades.
                    anim_state += 0.1f * Global.FRAMETIME;
                    if (anim_state > 0.2f)
                        FadeAndDie();
                    break;
                case UIElementType.COMPLETION_TITLE:
                    // Eases toward 0.5 by adding 0.2 * FRAMETIME of the remaining gap each step,
                    // so it slows on approach. At 0.4 the gap is 0.1 and the step is 0.02 *
                    // FRAMETIME. It never passes 0.5 while 0.2 * FRAMETIME stays below 1.
                    if (anim_state < 0.5f)
                        anim_state += 0.2f * Global.FRAMETIME * (0.5f - anim_state);
                    break;
                case UIElementType.MAIN_TITLE:
                    // The phase advances 3 per unit and wraps at 2π so it stays small. anim_state
                    // becomes its sine, in -1..1, which DrawMainTitle maps to a 0..1 glow factor.
                    anim_state2 = (anim_state2 + 3.0f * Global.FRAMETIME) % MathHelper.TwoPi;
                    anim_state = (float)Math.Sin(anim_state2);
                    break;
                case UIElementType.MULTI_BUTTON:
                    // anim_state2 is a highlight that decays at 3 per unit and tints the inner
                    // circle toward C_friendly1. anim_state3 is a sine pulse that swings the inner
                    // circle's alpha between 0.8 and 1.0 of full.
                    anim_state2 = Math.Max(0.0f, anim_state2 - 3.0f * Global.FRAMETIME);
                    anim_state4 = (anim_state4 + 3.0f * Global.FRAMETIME) % MathHelper.TwoPi;
                    anim_state3 = (float)Math.Sin(anim_state4);
                    break;
                case UIElementType.MEDAL_TIMES:
                case UIElementType.MEDAL_COUNT:
                    // Same pulse as MULTI_BUTTON, but the highlight in anim_state2 decays more
                    // slowly, at 2 per unit.
                    anim_state2 = Math.Max(0.0f, anim_state2 - 2.0f * Global.FRAMETIME);
                    anim_state4 = (anim_state4 + 3.0f * Global.FRAMETIME) % MathHelper.TwoPi;
                    anim_state3 = (float)Math.Sin(anim_state4);
                    break;
                case UIElementType.BUTTON_POPUP2:
                case UIElementType.TITLE_POPUP:
                    // Pulse only; the circle size in anim_state and the text height in anim_state2
                    // are left as they are.
                    anim_state4 = (anim_state4 + 3.0f * Global.FRAMETIME) % MathHelper.TwoPi;
                    anim_state3 = (float)Math.Sin(anim_state4);
                    break;
                // Starts dying on its first Update. That first call has already raised alpha by
                // one fade step from whatever it held, so how long the text stays visible depends
                // on alpha at that moment.
                case UIElementType.BLACK_TEXT: FadeAndDie();
                    break;
                case UIElementType.QUICK_POPUP:
                case UIElementType.BONUS_LOCK_POPUP:
                    // anim_state3 counts up at 0.5 per unit as the popup's age, and once it
                    // exceeds anim_state4 the popup fades and dies. Initialize leaves anim_state4
                    // at 0, so unless it is raised after Create the popup begins dying on its
                    // first Update.
                    anim_state3 += 0.5f * Global.FRAMETIME;
                    if (anim_state3 > anim_state4)
                        FadeAndDie();
                    break;
                // No per-frame animation: these types only fade.
                case UIElementType.BUTTON_POPUP:
                case UIElementType.BLACK_POPUP:
                    break;
            }
        }

        /// <summary>
        /// Switches the fade to outward and flags death; the element stays alive and drawable until
        /// Update sees alpha at 0. Repeated calls change nothing further.
        /// </summary>
        public void FadeAndDie()
        {
            fade_die = true;
            fade_in = false;
        }

        /// <summary>
        /// Dispatches on type to one draw method; a type not listed here draws nothing.
        /// </summary>
        public void Draw()
        {
            switch (type)
            {
                case UIElementType.GAME_BORDER: 
                    DrawBorder(); break;
                case UIElementType.TIMER:
                    // The timer is drawn only when global.level_num is above 0.
                    if (global.level_num > 0) 
                        DrawTimer(); 
                    break;
                case UIElementType.COUNTER: 
                    DrawCounter(); break;
                case UIElementType.LEVEL_TITLE:
                    DrawLevelTitle(); break;
                case UIElementType.COMPLETION_TITLE: 
                    DrawCompletionTitle(); break;
                case UIElementType.BUTTON_POPUP:
                    DrawButtonPopup();
                    break;
                case UIElementType.BUTTON_POPUP2:
                    DrawButtonPopup2();
                    break;
                case UIElementType.MULTI_BUTTON:
                    DrawMultiButton();
                    break;
                case UIElementType.TITLE_POPUP:
                    DrawTitlePopup();
                    break;
                case UIElementType.MAIN_TITLE:
                    DrawMainTitle();
                    break;
                case UIElementType.BLACK_TEXT:
                    DrawBlackText();
                    break;
                case UIElementType.QUICK_POPUP:
                    DrawQuickPopup();
                    break;
                case UIElementType.TRIAL_TIMER:
                    DrawTrialTimer();
                    break;
                case UIElementType.BLACK_POPUP:
                    DrawBlackPopup();
                    break;
                case UIElementType.BONUS_LOCK_POPUP:
                    DrawBonusLockPopup();
                    break;
                case UIElementType.MEDAL_TIMES:
                    DrawMedalTimes();
                    break;
                case UIElementType.MEDAL_COUNT:
                    DrawMedalCount();
                    break;
                case UIElementType.CREDITS:
                    DrawCredits();
                    break;
                case UIElementType.HELP:
                    DrawHelp();
                    break;
            }
        }

        /// <summary>
        /// Draws a fixed help panel centered on position. It has a translucent friendly2 backdrop,
        /// a friendly0 circle of size 300 under a friendly2 one of size 295 forming the rim, three
        /// headed text groups, and a close prompt at the bottom.
        /// </summary>
        public void DrawHelp()
        {
            DrawCircle(global.C_friendly2, position, 300, 300, 224);
            DrawCircleInverted(global.C_friendly0, position, 300, 300, 255);
            DrawCircleInverted(global.C_friendly2, position, 295, 295, 255);

            DrawStringSmallShadow("HELP", position - Vector2.UnitY * 245, 2, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("GOALS", position - Vector2.UnitY * 190, 1, StringOffset.CENTER, global.C_friendly1, global.C_friendly2, 255);
            DrawStringSmallShadow("COLLECT THE DOTS", position - Vector2.UnitY * 150, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("DON'T GET HIT", position - Vector2.UnitY * 110, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);

            DrawStringSmallShadow("TIME-SAVING TIPS", position - Vector2.UnitY * 60, 1, StringOffset.CENTER, global.C_friendly1, global.C_friendly2, 255);
            DrawStringSmallShadow("STAY TIGHT ON TURNS", position - Vector2.UnitY * 20, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("POWERUPS CAN SLOW YOU DOWN", position + Vector2.UnitY * 20, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("TRY DIFFERENT PATHS", position + Vector2.UnitY * 60, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);

            DrawStringSmallShadow("IN-GAME CONTROLS", position + Vector2.UnitY * 110, 1, StringOffset.CENTER, global.C_friendly1, global.C_friendly2, 255);
            DrawStringSmallShadow("[LEFT STICK]  MOVE", position + Vector2.UnitY * 150, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("[RT/A]  ZOOM    [LT]  MUSIC", position + Vector2.UnitY * 190, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);

            // The close icon sits 30 units left of where the left-aligned CLOSE label starts: icon
            // at x - 60, label at x - 30, both 250 below center.
            Vector2 dif = Vector2.UnitX * -30;
            DrawButton(3, position + dif - Vector2.UnitX * 30 + Vector2.UnitY * 250, 0.25f, alpha);
            DrawStringSmallShadow("CLOSE", position - Vector2.UnitX * 30 + Vector2.UnitY * 250, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255);
        }

        /// <summary>
        /// Uses the same frame and close prompt as DrawHelp with credits text. The third group is
        /// laid out in two columns, 130 units left and right of center.
        /// </summary>
        public void DrawCredits()
        {
            DrawCircle(global.C_friendly2, position, 300, 300, 224);
            DrawCircleInverted(global.C_friendly0, position, 300, 300, 255);
            DrawCircleInverted(global.C_friendly2, position, 295, 295, 255);

            DrawStringSmallShadow("fluid", position - Vector2.UnitY * 245, 2, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("DEVELOPED BY", position - Vector2.UnitY * 190, 1, StringOffset.CENTER, global.C_friendly1, global.C_friendly2, 255);
            DrawStringSmallShadow("ALEX MORGAN", position - Vector2.UnitY * 150, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);

            DrawStringSmallShadow("SPECIAL THANKS", position - Vector2.UnitY * 100, 1, StringOffset.CENTER, global.C_friendly1, global.C_friendly2, 255);
            DrawStringSmallShadow("JANE, ROSE, AND MAY", position - Vector2.UnitY * 60, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("SAM MORGAN", position - Vector2.UnitY * 20, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);

            DrawStringSmallShadow("PLAYTESTERS", position + Vector2.UnitY * 30, 1, StringOffset.CENTER, global.C_friendly1, global.C_friendly2, 255);
            DrawStringSmallShadow("TOM B.", position + Vector2.UnitY * 70 - Vector2.UnitX * 130, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("PAUL R.", position + Vector2.UnitY * 110 - Vector2.UnitX * 130, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("OLIVER W.", position + Vector2.UnitY * 150 - Vector2.UnitX * 130, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("MARK T.", position + Vector2.UnitY * 70 + Vector2.UnitX * 130, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("EVAN L.", position + Vector2.UnitY * 110 + Vector2.UnitX * 130, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("HENRY F.", position + Vector2.UnitY * 150 + Vector2.UnitX * 130, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringSmallShadow("AND MANY OTHERS", position + Vector2.UnitY * 190, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);

            Vector2 dif = Vector2.UnitX * -30;
            DrawButton(3, position + dif - Vector2.UnitX * 30 + Vector2.UnitY * 250, 0.25f, alpha);
            DrawStringSmallShadow("CLOSE", position - Vector2.UnitX * 30 + Vector2.UnitY * 250, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255);
        }

        /// <summary>
        /// Draws, for the level indexed by button, one row per star rank with its star icons and
        /// time. anim_state is overwritten with 180 and used as the panel circle size, shifted 40
        /// units right of position.
        /// </summary>
        public void DrawMedalTimes()
        {
            anim_state = 180;
            DrawCircleInverted(global.C_friendly0, position + Vector2.UnitX * 40, anim_state, anim_state, 255 * global.game.ui_fade);
            DrawCircleInverted(global.C_friendly2, position + Vector2.UnitX * 40, anim_state - 5, anim_state - 5, 255 * (0.9f + 0.1f * anim_state3) * global.game.ui_fade);

            Vector2 YDIF = Vector2.UnitY * 35;
            Vector2 XDIF = Vector2.UnitX * 80;

            Color c = global.C_friendly2, c2 = global.C_1f0g;
            // Both star colors take their alpha from the element's alpha times
            // global.game.ui_fade.
            c.A = c2.A = (byte)(255 * alpha * global.game.ui_fade);

            // The heading sits three rows up when the fifth row is shown and two rows up
            // otherwise, so it stays just above the top row.
            DrawStringSmallShadow(display_string, position + Vector2.UnitX * 40 - YDIF * (global.show_5star || global.level_stats[button].stars == 5 ? 3 : 2), 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);

            // Rows are stacked 35 units apart at YDIF * (2 - i): row 0 is 70 below position and
            // row 4 is 70 above it. Times are drawn 80 to the right of the stars.
            for (int i = 0; i < 5; ++i)
            {
                // The fifth row appears only when global.show_5star is set or this level already
                // has 5 stars.
                if (i >= 4 && !global.show_5star && global.level_stats[button].stars != 5) continue;

                c2 = (i + 1 == 5 ? global.C_1f0g : global.C_1f0);
                c2.A = c.A;
                global.game.DrawStars(position + YDIF * (2 - i), 0.2f, c, c2, i + 1);

                // Row 0 passes -1 to ConvertFloatToTime instead of a stored time. Other rows read
                // star_times[i], so that array needs an entry for every row drawn.
                string time = global.ConvertFloatToTime(i == 0 ? -1 : global.level_stats[button].star_times[i]);
                DrawStringSmallShadow(time, position + YDIF * (2 - i) + XDIF, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);
            }
        }

        /// <summary>
        /// Draws one row per star level from 0 to 5, each showing i stars and
        /// global.medal_count[i]. The panel circle sits 20 units left of position.
        /// </summary>
        public void DrawMedalCount()
        {
            anim_state = 180;
            DrawCircleInverted(global.C_friendly0, position - Vector2.UnitX * 20, anim_state, anim_state, 255 * global.game.ui_fade);
            DrawCircleInverted(global.C_friendly2, position - Vector2.UnitX * 20, anim_state - 5, anim_state - 5, 255 * (0.9f + 0.1f * anim_state3) * global.game.ui_fade); 
            
            Vector2 YDIF = Vector2.UnitY * 35;
            Vector2 XDIF = Vector2.UnitX * -80;

            Color c = global.C_friendly2, c2 = global.C_1f0g;
            c.A = c2.A = (byte)(255 * alpha * global.game.ui_fade);

            DrawStringSmallShadow("COUNT", position - Vector2.UnitX * 20 - YDIF * (global.show_5star || global.medal_count[5] > 0 ? 3 : 2), 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);

            // Rows sit at YDIF * (3 - i), so row 0 is 105 below position and row 5 is 70 above it.
            // Counts are right-aligned 80 units left of the stars.
            for (int i = 0; i < 6; ++i)
            {
                // The sixth row shows only with global.show_5star set or at least one medal in
                // medal_count[5].
                if (i >= 5 && !global.show_5star && global.medal_count[5] <= 0) continue;

                c2 = (i == 5 ? global.C_1f0g : global.C_1f0);
                c2.A = c.A;
                global.game.DrawStars(position + YDIF * (3 - i), 0.2f, c, c2, i);

                string count = global.medal_count[i].ToString();
                DrawStringSmallShadow(count, position + YDIF * (3 - i) + XDIF, 1, StringOffset.RIGHT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);
            }
        }

        /// <summary>
        /// Single outlined line at 1.5 scale, centered on position.
        /// </summary>
        public void DrawBlackPopup()
        {
            DrawStringSmallOutline(display_string, position, 1.5f, StringOffset.CENTER, global.C_friendly2, global.C_friendly1, 255);
        }

        public void DrawBonusLockPopup()
        {
            DrawStringSmallOutline(display_string, position, 1.5f, StringOffset.CENTER, global.C_friendly2, global.C_friendly1, 255);
        }


        /// <summary>
        /// Like the outlined popups but in the large font, with a two-unit outline.
        /// </summary>
        public void DrawBlackText()
        {
            DrawStringLargeOutline(display_string, position, 1.5f, StringOffset.CENTER, global.C_friendly2, global.C_friendly1, 255);
        }

        /// <summary>
        /// Layers the title textures in a fixed order, each with its own tint and with alpha taken
        /// from the element's fade. Later draws sit on top of earlier ones.
        /// </summary>
        public void DrawMainTitle()
        {
            // The logo and its title text are placed 200 units above position.
            Vector2 dif = Vector2.UnitY * -200;

            Color c;
            {
                c = global.C_friendly2;
                c.A = (byte)(255 * alpha);
                global.sprite_batch.Draw(global.textures[(int)TextureList.RADIAN_LOGO1], position + dif, null, c, 0, global.texture_centers[(int)TextureList.RADIAN_LOGO1], 0.6f, SpriteEffects.None, 0);
            }
            {
                c = Color.Lerp(global.C_friendly1, global.C_friendly0, 0.9f);
                c.A = (byte)(255 * alpha);
                global.sprite_batch.Draw(global.textures[(int)TextureList.RADIAN_TITLE1], position + dif, null, c, 0, global.texture_centers[(int)TextureList.RADIAN_TITLE1], 0.8f, SpriteEffects.None, 0);
            }
            {
                // A friendly2 copy offset by 4 in both axes is drawn first, so it shows as a
                // shadow under the friendly0 copy drawn next.
                c = global.C_friendly2;
                c.A = (byte)(255 * alpha);
                global.sprite_batch.Draw(global.textures[(int)TextureList.FLUID_TITLE2], position + Vector2.One * 4, null, c, 0, global.texture_centers[(int)TextureList.FLUID_TITLE2], 1.0f, SpriteEffects.None, 0);
            }
            {
                c = global.C_friendly0;
                c.A = (byte)(255 * alpha);
                global.sprite_batch.Draw(global.textures[(int)TextureList.FLUID_TITLE2], position, null, c, 0, global.texture_centers[(int)TextureList.FLUID_TITLE2], 1.0f, SpriteEffects.None, 0);
            }
            {
                c = global.C_friendly1;
                c.A = (byte)(255 * alpha);
                global.sprite_batch.Draw(global.textures[(int)TextureList.FLUID_TITLE1], position, null, c, 0, global.texture_centers[(int)TextureList.FLUID_TITLE1], 1.0f, SpriteEffects.None, 0);
            }
            {
                // The top layer pulses: with anim_state in -1..1 from Update, its alpha factor
                // runs from 0 to 1.
                c = global.C_friendly0;
                c.A = (byte)(255 * (0.5f + 0.5f * anim_state) * alpha);
                global.sprite_batch.Draw(global.textures[(int)TextureList.FLUID_TITLE3], position, null, c, 0, global.texture_centers[(int)TextureList.FLUID_TITLE3], 1.0f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// All sizes are anim_state times 1 + anim_state3, so the popup grows as it ages:
        /// anim_state 100 with anim_state3 at 0.4 gives a circle of 140 and a 1.4 text scale. The
        /// text sits anim_state2 above position, scaled the same way.
        /// </summary>
        public void DrawQuickPopup()
        {
            DrawCircleInverted(global.C_friendly0, position, anim_state * (1 + anim_state3), anim_state * (1 + anim_state3), 255 * global.game.ui_fade);
            DrawCircleInverted(global.C_friendly2, position, anim_state * (1 + anim_state3) - 5, anim_state * (1 + anim_state3) - 5, 255 * global.game.ui_fade);
            DrawStringLargeShadow(display_string, position - Vector2.UnitY * anim_state2 * (1 + anim_state3), 1.0f * (1 + anim_state3), StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);
        }

        /// <summary>
        /// anim_state is the circle size and anim_state2 the text's height above position; Update
        /// does not change either for this type. The anim_state3 pulse dims the inner circle to no
        /// less than 0.8.
        /// </summary>
        public void DrawTitlePopup()
        {
            DrawCircle(global.C_friendly2, position, anim_state, anim_state, 128);
            DrawCircleInverted(global.C_friendly0, position, anim_state, anim_state, 255);
            DrawCircleInverted(global.C_friendly2, position, anim_state - 5, anim_state - 5, 255 * (0.9f + 0.1f * anim_state3)); 
            DrawStringLargeShadow(display_string, position - Vector2.UnitY * anim_state2, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
        }

        /// <summary>
        /// Draws three button icons with labels, 40 units apart, starting 80 left of and 80 above
        /// position, then star icons and a cycle hint below them. The panel circle size is fixed at
        /// 180 through anim_state.
        /// </summary>
        public void DrawMultiButton()
        {
            anim_state = 180;
            DrawCircleInverted(global.C_friendly0, position, anim_state, anim_state, 255 * global.game.ui_fade);
            Color c = Color.Lerp(global.C_friendly2, global.C_friendly1, anim_state2);
            DrawCircleInverted(c, position, anim_state - 5, anim_state - 5, 255 * (0.9f + 0.1f * anim_state3) * global.game.ui_fade); 
            Vector2 dif = Vector2.UnitX * -35;

            Vector2 dif2 = Vector2.UnitX * -80 + Vector2.UnitY * -80;
            DrawButton(3, position + dif + dif2, 0.25f, alpha * global.game.ui_fade);
            DrawStringSmallShadow("REPLAY", position + dif2, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);

            dif2 += Vector2.UnitY * 40;
            DrawButton(4, position + dif + dif2, 0.25f, alpha * global.game.ui_fade);
            DrawStringSmallShadow("LEVEL SELECT", position + dif2, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);

            dif2 += Vector2.UnitY * 40;
            DrawButton(2, position + dif + dif2, 0.25f, alpha * global.game.ui_fade);
            DrawStringSmallShadow("NEXT LEVEL " + global.LevelString(global.game.next_level), position + dif2, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);

            dif2 += Vector2.UnitY * 40 + Vector2.UnitX * 80;
            // Star count comes from HighUnlock(next_level - 1), and a count of 5 uses C_1f0g. The
            // byte cast is clamped at 255 with Math.Min.
            Color c2 = global.HighUnlock(global.game.next_level - 1) == 5 ? global.C_1f0g : global.C_1f0;
            c = global.C_friendly2;
            c.A = c2.A = (byte)Math.Min(255, 255 * alpha * global.game.ui_fade);
            global.game.DrawStars(position + dif2, 0.2f, c, c2, global.HighUnlock(global.game.next_level - 1));

            dif2 += Vector2.UnitY * 40;
            DrawStringSmallShadow("[LB/RB]  CYCLE", position + dif2, 1, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);
        }

        /// <summary>
        /// A button prompt on a circle whose center is 135 below position. The text starts 90 left
        /// of position, and the icon sits 30 further left.
        /// </summary>
        public void DrawButtonPopup2()
        {
            anim_state = 220;
            DrawCircleInverted(global.C_friendly0, position + Vector2.UnitY * 135, anim_state, anim_state, 255 * global.game.ui_fade);
            DrawCircleInverted(global.C_friendly2, position + Vector2.UnitY * 135, anim_state - 5, anim_state - 5, 255 * (0.9f + 0.1f * anim_state3) * global.game.ui_fade); 
            Vector2 dif = Vector2.UnitX * -30;
            // A negative button skips the icon, but the text is still drawn.
            if (button > -1)
                DrawButton(button, position + dif - Vector2.UnitX * 90, 0.25f, alpha * global.game.ui_fade);
            DrawStringSmallShadow(display_string, position- Vector2.UnitX * 90, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);

        }

        /// <summary>
        /// Same prompt with no backdrop, and its alpha is not multiplied by ui_fade.
        /// </summary>
        public void DrawButtonPopup()
        {
            Vector2 dif = Vector2.UnitX * -30;
            if (button > -1)
                DrawButton(button, position + dif, 0.25f, alpha);
            DrawStringSmallShadow(display_string, position, 1, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255);
        }

        /// <summary>
        /// b is added to TextureList.BUTTON_BACK, so each icon's texture must follow BUTTON_BACK in
        /// that list. The icon is drawn one unit above pos in white with alpha a.
        /// </summary>
        public void DrawButton(int b, Vector2 pos, float scl, float a)
        {
            Color c = global.C_white;
            c.A = (byte)(255 * a);
            global.sprite_batch.Draw(global.textures[(int)TextureList.BUTTON_BACK + b], pos - Vector2.UnitY * 1, null, c, 0, global.texture_centers[(int)TextureList.BUTTON_BACK + b], scl, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Every size and offset is multiplied by 1 + anim_state, which Update grows past 0.2, so
        /// the whole card swells while shown. display_string3 goes on top, display_string in the
        /// middle, and display_string2 below in text_color.
        /// </summary>
        public void DrawLevelTitle()
        {
            DrawCircleInverted(global.C_friendly0, position, 160 * (1 + anim_state), 160 * (1 + anim_state), 255);
            DrawCircleInverted(global.C_friendly2, position, 155 * (1 + anim_state), 155 * (1 + anim_state), 255); 
            DrawStringLargeShadow(display_string3, position - Vector2.UnitY * 45 * (1 + anim_state), 0.6f * (1 + anim_state), StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringLargeShadow(display_string, position - Vector2.UnitY * 0 * (1 + anim_state), 1 * (1 + anim_state), StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringLargeShadow(display_string2, position + Vector2.UnitY * 45 * (1 + anim_state), 0.6f * (1 + anim_state), StringOffset.CENTER, text_color, global.C_friendly2, 255);

            // Stars show HighUnlock(level_num - 1), and five uses C_1f0g. The variable names are
            // swapped compared with DrawMultiButton, but both calls pass C_friendly2 first and the
            // star color second.
            Color c = global.HighUnlock(global.level_num - 1) == 5 ? global.C_1f0g : global.C_1f0;
            Color c2 = global.C_friendly2;
            c.A = c2.A = (byte)Math.Min(255, 255 * alpha);
            global.game.DrawStars(position + Vector2.UnitY * 85 * (1 + anim_state), 0.25f * (1 + anim_state), c2, c, global.HighUnlock(global.level_num - 1));

        }

        /// <summary>
        /// Scales with 1 + anim_state, which Update eases toward 0.5, so the card settles near 1.5
        /// times its base size.
        /// </summary>
        public void DrawCompletionTitle()
        {
            DrawCircleInverted(global.C_friendly0, position, 190 * (1 + anim_state), 190 * (1 + anim_state), 255);
            DrawCircleInverted(global.C_friendly2, position, 185 * (1 + anim_state), 185 * (1 + anim_state), 255); 
            DrawStringLargeShadow(display_string, position - Vector2.UnitY * 50 * (1 + anim_state), 0.6f * (1 + anim_state), StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);
            DrawStringLargeShadow(display_string2, position + Vector2.UnitY * 0 * (1 + anim_state), 0.8f * (1 + anim_state), StringOffset.CENTER, text_color, global.C_friendly2, 255);
            DrawStringLargeShadow(display_string3, position + Vector2.UnitY * 55 * (1 + anim_state), 0.8f * (1 + anim_state), StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255);

            // No stars are drawn when the count is 0.
            if (stars > 0)
            {
                Color c = stars == 5 ? global.C_1f0g : global.C_1f0;
                Color c2 = global.C_friendly2;
                c.A = c2.A = (byte)Math.Min(255, 255 * alpha);
                global.game.DrawStars(position + Vector2.UnitY * 100 * (1 + anim_state), 0.25f * (1 + anim_state), c2, c, stars);
            }
        }

        /// <summary>
        /// Three layered sprites: a base circle in c2 at 0.7 brightness, a star ring in c2 rotated
        /// by global.game.pulse, and a gradient in c rotated the same way.
        /// </summary>
        public void DrawStarCircle(Vector2 pos, float scale, Color c, Color c2)
        {
            global.sprite_batch.Draw(global.textures[(int)TextureList.CIRCLE_HI], pos, null, global.AdjustBrightness(c2, 0.7f), 0, global.texture_centers[(int)TextureList.CIRCLE_HI], 1.0f * scale / 256, SpriteEffects.None, 0);
            global.sprite_batch.Draw(global.textures[(int)TextureList.STAR_CIRCLE], pos, null, c2, global.game.pulse, global.texture_centers[(int)TextureList.STAR_CIRCLE], 0.9f * scale / 128, SpriteEffects.None, 0);

            // The gradient's alpha is replaced by global.game.pulse_out rather than multiplied;
            // the element's own alpha plays no part in this method.
            c.A = (byte)(255 * global.game.pulse_out);

            global.sprite_batch.Draw(global.textures[(int)TextureList.STAR_GRADIENT], pos, null, c, global.game.pulse, global.texture_centers[(int)TextureList.STAR_GRADIENT], 0.7f * scale / 128, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Shows the whole seconds left, with everything faded by anim_state4 from Update. The cast
        /// truncates, so 17.6 shows as 17.
        /// </summary>
        public void DrawTrialTimer()
        {
            string t = ((int)anim_state).ToString();
            Color c;
            // At 5 or fewer seconds left the inner circle leans toward C_enemy1, otherwise toward
            // C_friendly1. The amount is the fractional part, so the tint changes within each
            // second.
            if (anim_state <= 5.0f)
                c = Color.Lerp(global.C_friendly2, global.C_enemy1, anim_state2);
            else
                c = Color.Lerp(global.C_friendly2, global.C_friendly1, anim_state2);

            DrawCircleInverted(global.C_friendly0, position, 70, 70, 255 * anim_state4);
            DrawCircleInverted(c, position, 65, 65, 255 * anim_state4);
            c = Color.Lerp(global.C_friendly1, global.C_friendly0, anim_state2);
            // The number also grows by up to 0.22 of scale with the fractional part.
            DrawStringLargeShadow(t, position + Vector2.UnitY * 8, 1.25f + 0.22f * anim_state2, StringOffset.CENTER, c, global.C_friendly2, 255 * anim_state4);
        }

        /// <summary>
        /// Draws the timer ring 70 below position.
        /// </summary>
        public void DrawTimer()
        {
            Vector2 YDIF = Vector2.UnitY * 70;
            DrawCircleInverted(global.C_friendly0, position + YDIF, 150, 150, 255 * global.game.ui_fade);
            DrawCircleInverted(global.C_friendly2, position + YDIF, 145, 145, 255 * global.game.ui_fade); 
            
            // The anim_state3 flash widens as it fades: at 1 it is drawn at 145, and at 0.5 at
            // 217.5 with half the alpha.
            if (anim_state3 > 0)
                DrawCircle(global.C_friendly0, position + YDIF, 145 * (2 - anim_state3), 145 * (2 - anim_state3), 255 * anim_state3 * global.game.ui_fade);

            if (anim_state4 > 0)
                DrawCircle(global.C_friendly0, position + YDIF, 145, 145, 255 * global.game.ui_fade * anim_state4); 

            // The formatted time is split into all but its last three characters, drawn large and
            // right-aligned, and the last three, drawn smaller to their right. Substring needs the
            // string to hold at least three characters.
            string time = global.ConvertFloatToTime(anim_state);

            string timebig = time.Substring(0, time.Length - 3);
            string timesmall = time.Substring(time.Length - 3, 3);

            DrawStringLargeShadow(timebig, position - Vector2.UnitY * 20 + Vector2.UnitX * 10, 0.9f, StringOffset.RIGHT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade);
            DrawStringLargeShadow(timesmall, position - Vector2.UnitY * 17 + Vector2.UnitX * 12, 0.65f, StringOffset.LEFT, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade); 
            DrawStringSmallShadow(display_string, position + Vector2.UnitY * 12, 0.8f, StringOffset.CENTER, text_color, global.C_friendly2, 255 * global.game.ui_fade);

            // Five stars use C_1f0g; the alpha is clamped at 255 before the byte cast.
            Color c = stars == 5 ? global.C_1f0g : global.C_1f0;
            Color c2 = global.C_friendly2;
            c.A = c2.A = (byte)Math.Min(255, 255 * alpha * global.game.ui_fade);
            global.game.DrawStars(position + Vector2.UnitY * 40, 0.2f, c2, c, stars);
        }

        /// <summary>
        /// Shows global.dots_collected large, with dots_total and TOTAL below it, on the same ring
        /// layout as the timer.
        /// </summary>
        public void DrawCounter()
        {
            Vector2 YDIF = Vector2.UnitY * 70;
            DrawCircleInverted(global.C_friendly0, position + YDIF, 150, 150, 255 * global.game.ui_fade);
            DrawCircleInverted(global.C_friendly2, position + YDIF, 145, 145, 255 * global.game.ui_fade); 
            
            if (anim_state > 0)
                DrawCircle(global.C_friendly0, position + YDIF, 145, 145, 60 * anim_state * global.game.ui_fade);

            DrawStringLargeShadow(global.dots_collected.ToString(), position - Vector2.UnitY * 4, 1.4f, StringOffset.CENTER, global.C_friendly0, global.C_friendly2, 255 * global.game.ui_fade); 
            DrawStringSmallShadow(global.dots_total.ToString() + " TOTAL", position + Vector2.UnitY * 38, 0.8f, StringOffset.CENTER, global.C_friendly1, global.C_friendly2, 255 * global.game.ui_fade); 
        }

        public void DrawBorder()
        {
        }

        /// <summary>
        /// The switch builds a SpriteBatch origin from the measured string. CENTER uses half the
        /// size, so pos is the middle; RIGHT uses the full width, so the text ends at pos; LEFT
        /// uses zero width, so it starts there. RIGHT and LEFT also center vertically, and any
        /// other value leaves the origin at the top-left.
        /// </summary>
        public void DrawStringSmallOutline(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
        {
            Vector2 dif = Vector2.Zero;
            switch (so)
            {
                case StringOffset.CENTER:
                    dif = global.small_font.MeasureString(s);
                    dif *= 0.5f;
                    break;
                case StringOffset.RIGHT:
                    dif = global.small_font.MeasureString(s);
                    dif.Y *= 0.5f;
                    break;
                case StringOffset.LEFT:
                    dif = global.small_font.MeasureString(s);
                    dif.X = 0;
                    dif.Y *= 0.5f;
                    break;
            }
            // The outline's alpha uses alpha cubed, so it fades faster than the fill. At alpha 0.5
            // and alpha_mod 255 the fill gets 127 and the outline 31.
            c1.A = (byte)(alpha * alpha_mod);
            c2.A = (byte)(alpha * alpha * alpha * alpha_mod);
            // Four copies offset one unit diagonally form the outline, and the fill is drawn last
            // on top. Scale is halved, so a scale of 1 draws the font at half size.
            global.sprite_batch.DrawString(global.small_font, s, pos + Vector2.UnitX * 1f + Vector2.UnitY * 1f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.small_font, s, pos - Vector2.UnitX * 1f + Vector2.UnitY * 1f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.small_font, s, pos + Vector2.UnitX * 1f - Vector2.UnitY * 1f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.small_font, s, pos - Vector2.UnitX * 1f - Vector2.UnitY * 1f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.small_font, s, pos, c1, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Same as DrawStringSmallOutline but with large_font and a two-unit diagonal outline.
        /// </summary>
        public void DrawStringLargeOutline(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
        {
            Vector2 dif = Vector2.Zero;
            switch (so)
            {
                case StringOffset.CENTER:
                    dif = global.large_font.MeasureString(s);
                    dif *= 0.5f;
                    break;
                case StringOffset.RIGHT:
                    dif = global.large_font.MeasureString(s);
                    dif.Y *= 0.5f;
                    break;
                case StringOffset.LEFT:
                    dif = global.large_font.MeasureString(s);
                    dif.X = 0;
                    dif.Y *= 0.5f;
                    break;
            }
            c1.A = (byte)(alpha * alpha_mod);
            c2.A = (byte)(alpha * alpha * alpha * alpha_mod);
            global.sprite_batch.DrawString(global.large_font, s, pos + Vector2.UnitX * 2f + Vector2.UnitY * 2f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.large_font, s, pos - Vector2.UnitX * 2f + Vector2.UnitY * 2f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.large_font, s, pos + Vector2.UnitX * 2f - Vector2.UnitY * 2f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.large_font, s, pos - Vector2.UnitX * 2f - Vector2.UnitY * 2f, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.large_font, s, pos, c1, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// One copy in c2 offset by (2, 2) sits under the c1 text. Both share the same alpha,
        /// unlike in the outline helpers.
        /// </summary>
        public void DrawStringLargeShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
        {
            Vector2 dif = Vector2.Zero;
            switch (so)
            {
                case StringOffset.CENTER:
                    dif = global.large_font.MeasureString(s);
                    dif *= 0.5f;
                    break;
                case StringOffset.RIGHT:
                    dif = global.large_font.MeasureString(s);
                    dif.Y *= 0.5f;
                    break;
                case StringOffset.LEFT:
                    dif = global.large_font.MeasureString(s);
                    dif.X = 0;
                    dif.Y *= 0.5f;
                    break;
            }
            c1.A = (byte)(alpha * alpha_mod);
            c2.A = (byte)(alpha * alpha_mod);
            global.sprite_batch.DrawString(global.large_font, s, pos + Vector2.One * 2, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.large_font, s, pos, c1, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Small-font version of DrawStringLargeShadow, with the same origin rules and the same
        /// two-unit shadow.
        /// </summary>
        public void DrawStringSmallShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
        {
            Vector2 dif = Vector2.Zero;
            switch (so)
            {
                case StringOffset.CENTER:
                    dif = global.small_font.MeasureString(s);
                    dif *= 0.5f;
                    break;
                case StringOffset.RIGHT:
                    dif = global.small_font.MeasureString(s);
                    dif.Y *= 0.5f;
                    break;
                case StringOffset.LEFT:
                    dif = global.small_font.MeasureString(s);
                    dif.X = 0;
                    dif.Y *= 0.5f;
                    break;
            }
            c1.A = (byte)(alpha * alpha_mod);
            c2.A = (byte)(alpha * alpha_mod);
            global.sprite_batch.DrawString(global.small_font, s, pos + Vector2.One * 2, c2, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
            global.sprite_batch.DrawString(global.small_font, s, pos, c1, 0, dif, scale * 0.5f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws a texture centered at v1 with x and y scales of sx and sy times 0.0078125, which
        /// is dividing by 128; sx of 64 gives a scale of 0.5. The shape helpers below share this
        /// pattern, differing only in texture and divisor.
        /// </summary>
        public void DrawRingGradient(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_RING], pos, null, c, 0, global.texture_centers[(int)TextureList.GRADIENT_RING], scale * 0.0078125f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Same as DrawRingGradient, using the INVERTED_RING texture.
        /// </summary>
        public void DrawRingInverted(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.INVERTED_RING], pos, null, c, 0, global.texture_centers[(int)TextureList.INVERTED_RING], scale * 0.0078125f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// The size is divided by 256: a size of 300 gives a scale of about 1.17.
        /// </summary>
        public void DrawCircle(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.CIRCLE_HI], pos, null, c, 0, global.texture_centers[(int)TextureList.CIRCLE_HI], scale * 0.00390625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Same divisor as DrawCircle, but using GRADIENT_CIRCLE_HI2; most panels in this class are
        /// built from pairs of these.
        /// </summary>
        public void DrawCircleInverted(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_CIRCLE_HI2], pos, null, c, 0, global.texture_centers[(int)TextureList.GRADIENT_CIRCLE_HI2], scale * 0.00390625f, SpriteEffects.None, 0); 
            }
        }

        /// <summary>
        /// The size is divided by 64 here, so the same numbers give four times the scale of
        /// DrawCircle.
        /// </summary>
        public void DrawCircleGradient(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_CIRCLE], pos, null, c, 0, global.texture_centers[(int)TextureList.GRADIENT_CIRCLE], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Corner form: scale becomes half the extent and pos the center. Corners (0,0) and
        /// (128,64) give center (64,32) and, after dividing by 64, a texture scale of (1, 0.5).
        /// </summary>
        public void DrawBox(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            {
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.BOX], pos, null, c, 0, global.texture_centers[(int)TextureList.BOX], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Center form: v1 is the center, and sx, sy match the halved extent that the corner form
        /// computes.
        /// </summary>
        public void DrawBox(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.BOX], pos, null, c, 0, global.texture_centers[(int)TextureList.BOX], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Corner form using GRADIENT_BOX2, unrotated.
        /// </summary>
        public void DrawBoxGradientUpDown(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            {
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX2], pos, null, c, 0, global.texture_centers[(int)TextureList.GRADIENT_BOX2], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        public void DrawBoxGradientUpDown(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX2], pos, null, c, 0, global.texture_centers[(int)TextureList.GRADIENT_BOX2], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Swaps the x and y half extents before a quarter-turn rotation. The rotated texture then
        /// still covers the requested box, but its gradient runs along x.
        /// </summary>
        public void DrawBoxGradientLeftRight(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            float t = scale.X;
            scale.X = scale.Y;
            scale.Y = t;
            {
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX2], pos, null, c, (float)Math.PI / 2, global.texture_centers[(int)TextureList.GRADIENT_BOX2], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Center form of the same swap and quarter-turn rotation.
        /// </summary>
        public void DrawBoxGradientLeftRight(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.UnitX * sx + Vector2.UnitY * sy;
            Vector2 pos;
            {
                pos = v1;
                float t = scale.X;
                scale.X = scale.Y;
                scale.Y = t;
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX2], pos, null, c, (float)Math.PI / 2, global.texture_centers[(int)TextureList.GRADIENT_BOX2], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Flipped vertically, so the gradient runs opposite to DrawBoxGradientUp.
        /// </summary>
        public void DrawBoxGradientDown(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            {
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX1], pos, null, c, 0, global.texture_centers[(int)TextureList.GRADIENT_BOX1], scale * 0.015625f, SpriteEffects.FlipVertically, 0);
            }
        }

        public void DrawBoxGradientUp(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            {
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX1], pos, null, c, 0, global.texture_centers[(int)TextureList.GRADIENT_BOX1], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// A quarter turn with the axes swapped, as in DrawBoxGradientLeftRight.
        /// </summary>
        public void DrawBoxGradientLeft(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            float t = scale.X;
            scale.X = scale.Y;
            scale.Y = t;
            {
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX1], pos, null, c, (float)Math.PI / 2, global.texture_centers[(int)TextureList.GRADIENT_BOX1], scale * 0.015625f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// The same rotation as DrawBoxGradientLeft plus a vertical flip, so the gradient runs the
        /// other way.
        /// </summary>
        public void DrawBoxGradientRight(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            float t = scale.X;
            scale.X = scale.Y;
            scale.Y = t;
            {
                c.A = (byte)(alpha * alpha_mod);
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_BOX1], pos, null, c, (float)Math.PI / 2, global.texture_centers[(int)TextureList.GRADIENT_BOX1], scale * 0.015625f, SpriteEffects.FlipVertically, 0);
            }
        }

        /// <summary>
        /// Stretches LINE_BAR between two points: centered on their midpoint and rotated by the
        /// angle of v1 - v2 from global.VectorToAngle.
        /// </summary>
        public void DrawLine(Vector2 v1, Vector2 v2, Color c, float thickness, float alpha_mod)
        {
            Vector2 V = v1 - v2;
            Vector2 pos = (v1 + v2) * 0.5f;
            float length = V.Length();
            float angle = global.VectorToAngle(V);

            V.X = thickness * 0.5f;
            V.Y = (length + thickness) / 128;

            c.A = (byte)(alpha * alpha_mod);
            global.sprite_batch.Draw(global.textures[(int)TextureList.LINE_BAR], pos, null, c, angle, global.texture_centers[(int)TextureList.LINE_BAR], V, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Splits the arc into round((end_angle - start_angle) / segment_angle) pieces and draws
        /// one GRADIENT_CIRCLE sprite per piece on a circle of the given radius. When end_angle is
        /// not at least half a step above start_angle, the count is 0 or negative and nothing is
        /// drawn.
        /// </summary>
        public void DrawArc(Vector2 pos, float radius, float start_angle, float end_angle, Color c, float thickness, float alpha_mod)
        {
            int segments = (int)Math.Round((end_angle - start_angle) / segment_angle);
            Vector2 V = Vector2.Zero;
            // Sprite scale is thickness / 32 in both axes.
            Vector2 scale = Vector2.One * (thickness / 32);
            c.A = (byte)(alpha * alpha_mod);
            for (int i = 0; i < segments; ++i)
            {
                // Half a step is added so each sprite sits at the middle of its piece; a quarter
                // turn is then added to its rotation relative to the radius direction.
                float angle = i * segment_angle + start_angle + segment_angle * 0.5f;
                V = pos + global.AngleToVector(angle) * radius;
                angle += (float)Math.PI / 2;
                global.sprite_batch.Draw(global.textures[(int)TextureList.GRADIENT_CIRCLE], V, null, c, angle, global.texture_centers[(int)TextureList.GRADIENT_CIRCLE], scale, SpriteEffects.None, 0);
            }
        }
    }
}
