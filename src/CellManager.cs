/*
 * Maps world positions onto a flat grid of 25-unit square cells and records which entities sit in
 * each cell. GetCellFromPosition yields the index that AddEntity and RemoveEntity take, and
 * cell_offset holds the index steps to a cell's 3x3 neighbourhood.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Evade
{
    /* manages the grid cells that objects are in */
    public class CellManager
    {
        public const int CELL_SIZE = 25;

        public Cell[] cells;
        public int num_cells;
        public int cell_rows;
        public int cell_cols;
        public int[] cell_offset;
        public static Vector2 CELL_CENTER = new Vector2(12, 12);
        public static Vector2 CELL_OFFSET = new Vector2(37, 37);
        public Global global;

        public CellManager(Global g)
        {
            //Default values
            global = g;
            cell_rows = 242;
            cell_cols = 162;
            num_cells = cell_rows * cell_cols;
            cell_offset = new int[9];
            // Row by row, entry 4 is the cell itself and entries 3 and 5 are its left and right
            // neighbours; adding or subtracting cell_rows moves one grid row.
            cell_offset[0] = -cell_rows - 1;
            cell_offset[1] = -cell_rows;
            cell_offset[2] = -cell_rows + 1;
            cell_offset[3] = -1;
            cell_offset[4] = 0;
            cell_offset[5] = 1;
            cell_offset[6] = cell_rows - 1;
            cell_offset[7] = cell_rows;
            cell_offset[8] = cell_rows + 1;

            cells = new Cell[num_cells];

            for (int cell = 0; cell < num_cells; cell++)
            {
                cells[cell].Initialize();
            }
        }

        public void ResetCells()
        {
            for (int cell = 0; cell < num_cells; cell++)
            {
                cells[cell].Reset();
            }
        }

        /* get cell from position */
        public int GetCellFromPosition(Vector2 pos)
        {
            // Column 0 spans x from -12 to 12: x = 12 gives 49/25 - 1 = 0, and x = 13 gives 50/25
            // - 1 = 1.
            Vector2 trans = pos + CELL_OFFSET;
            int mult_x = ((int)trans.X / CELL_SIZE) - 1;
            int mult_y = ((int)trans.Y / CELL_SIZE) - 1;
            // Not range-checked; callers must keep the result within 0..num_cells-1.
            return mult_x + (mult_y * cell_rows);
        }
        /* add entity to (the objects list of) cells */
        public void AddEntity(int cell_num, int entity_num, EntityType entity_type)
        {
            cells[cell_num].Add(entity_num, entity_type);
        }
        /* remove entity from (the objects list of) a cell */
        public void RemoveEntity(int cell_num, int entity_num, EntityType entity_type)
        {
            cells[cell_num].Remove(entity_num, entity_type);
        }
    }
}
