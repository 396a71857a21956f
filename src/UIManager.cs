/*
 * Keeps a fixed pool of 200 UI elements for one screen and handles their updating, draw ordering
 * and fade-out removal. Slots are allocated up front and reused through each element's alive flag.
 * CreateUIElement fills the slot held in next_element and then searches for the next free one.
 * Update advances the elements and rebuilds the sorter index list, which Draw walks so that lower
 * sort values are drawn first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace Evade
{
    public class UIManager
    {
        /// <summary>
        /// These are draw-priority tiers passed as the sort argument, and lower values are drawn
        /// earlier. Values must stay below 10000, because SortUIElements starts its search at that
        /// bound and never selects anything at or above it.
        /// </summary>
        public const int SORT_LOW1 = 1000;
        public const int SORT_LOW2 = 1500;
        public const int SORT_LOW3 = 2000;

        public const int SORT_MEDIUM1 = 4000;
        public const int SORT_MEDIUM2 = 4500;
        public const int SORT_MEDIUM3 = 5000;

        public const int SORT_HIGH1 = 7000;
        public const int SORT_HIGH2 = 7500;
        public const int SORT_HIGH3 = 8000;

        public const int MAX_ELEMENTS = 200;
        public int num_elements;
        public int next_element;
        public int index; //index of screen this manager is for

        public UIElement[] ui_element; //will limit num of ui elements at the same time

        /// <summary>
        /// Holds slot indices in draw order and is rebuilt by SortUIElements; Draw reads only the
        /// first num_elements entries.
        /// </summary>
        public int[] sorter;
        public bool[] sort_used;
        Global global;
        public UIManager(Global g)
        {
            global = g;

            // Every slot is constructed once here, so creating an element later only reinitializes
            // an existing object.
            ui_element = new UIElement[MAX_ELEMENTS];
            for (int i = 0; i < MAX_ELEMENTS; i++)
                ui_element[i] = new UIElement(global);

            sorter = new int[MAX_ELEMENTS];
            sort_used = new bool[MAX_ELEMENTS];
        }
        public void Initialize(int idx)
        {
            index = idx;
        }
        #region Sorting
        /// <summary>
        /// Selection sort: for each of num_elements positions it scans all slots for the alive, not
        /// yet used element with the smallest sort value. Ties keep the lower slot first because
        /// the comparison is strict. Example: slots 0, 1 and 2 with sort values 4000, 1000 and 4000
        /// give sorter 1, 0, 2.
        /// </summary>
        public void SortUIElements()
        {
            int ind;
            int pri;

            for (int i = 0; i < MAX_ELEMENTS; i++)
                sort_used[i] = false;

            for (int j = 0; j < num_elements; j++)
            {
                ind = -1;
                pri = 10000;
                for (int i = 0; i < MAX_ELEMENTS; i++)
                {
                    if (ui_element[i].alive)
                        if (pri > ui_element[i].sort && !sort_used[i])
                        {
                            pri = ui_element[i].sort;
                            ind = i;
                        }
                }
                if (ind != -1)
                {
                    sorter[j] = ind;
                    sort_used[ind] = true;
                }
            }
        }
        #endregion
        #region Create, Find Next Element
        public int CreateUIElement(Vector2 pos, int sort, UIElementType ut)
        {
            if (num_elements < MAX_ELEMENTS)
            {
                // The slot number doubles as the element's id and is passed along with the screen
                // index set by Initialize.
                ui_element[next_element].Create(pos, next_element, sort, ut, index);
                num_elements++;
                // The filled slot is saved before FindNextElement moves next_element on, so the
                // caller gets this element's index; -1 means the pool is full.
                int ret = next_element;
                FindNextElement();
                return ret;
            }
            return -1;
        }
        public void FindNextElement()
        {
            if (num_elements < MAX_ELEMENTS)
            {
                for (int i = 0; i < MAX_ELEMENTS; i++)
                    if (!ui_element[i].alive)
                    {
                        next_element = i;
                        return;
                    }
            }
            else
                next_element = -1;
        }
        #endregion
        #region Update, Draw
        public void Update(bool all)
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (ui_element[i].alive)
                {
                    // Unless all is true, only elements flagged menu advance.
                    if (ui_element[i].menu || all)
                    {
                        ui_element[i].Update();
                    }
                }
            }
            // Sorting after the updates lets any changed sort values take effect on the next Draw.
            SortUIElements();
        }
        public void Draw()
        {

            for (int i = 0; i < num_elements; i++)
            {
                ui_element[sorter[i]].Draw();
            }
        }
        #endregion
        #region Destroy
        public void Destroy(int n)
        {
            // FadeAndDie leaves the element alive while it fades, so the slot is not freed at
            // once.
            if (ui_element[n].alive)
                ui_element[n].FadeAndDie();
        }
        public void DestroyAll()
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
                if (ui_element[i].alive)
                    Destroy(i);
        }
        public void DestroyType(UIElementType ut)
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
                if (ui_element[i].type == ut && ui_element[i].alive)
                {
                    ui_element[i].FadeAndDie();
                }
        }
        /// <summary>
        /// Determines if a UIElement ut exists and is actually alive and not fading out
        /// </summary>
        public bool TypeExists(UIElementType ut)
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
                if (ui_element[i].type == ut && ui_element[i].alive && !ui_element[i].fade_die)
                {
                    return true;
                }
            return false;
        }
        public int FirstOfType(UIElementType ut)
        {
            // Returns the lowest slot holding a live, non-fading element of that type, or -1 if
            // there is none.
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (ui_element[i].type == ut && ui_element[i].alive && !ui_element[i].fade_die)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion
    }
}
