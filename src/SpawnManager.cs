/*
 * Builds each level of the game by writing arena bounds to the shared Global object and placing
 * blockers, dots, items, warps and the player through its managers. SpawnLevel picks a per-level
 * method from global.level_num and afterwards sets the bonus and super round flags. Every level
 * method first calls SetLevelSize, which fixes the arena rectangle and reinitialises the camera,
 * then calls the small Add helpers. Each Add helper and PlayerStart takes an offset from
 * Global.ARENA_CENTER, with negative y toward arena_top, and forwards the world position to the
 * blocker manager, item manager, player manager or Global's dot spawners. Level 0 is a menu that
 * lays out level-select tiles instead of a playfield.
 */
using Microsoft.Xna.Framework;


namespace Evade
{
    public class SpawnManager
    {
        public static float PILL_OFFSET = 75.0f;

        /// <summary>
        /// Shared game state: all spawning goes through its managers, and SetLevelSize, SpawnLevel
        /// and LevelSelect also write its fields directly.
        /// </summary>
        public Global global;

        /// <summary>
        /// Only stores the Global; nothing is spawned until SpawnLevel is called.
        /// </summary>
        public SpawnManager(Global g)
        {
            global = g;
        }

        /// <summary>
        /// Builds the level numbered global.level_num, then sets the round flags. 0 opens
        /// LevelSelect and 1 to 35 call Level01 to Level35; any other value matches no case and
        /// spawns nothing, though the two flags below are still assigned.
        /// </summary>
        public void SpawnLevel()
        {
            switch (global.level_num)
            {
                case (0):
                    LevelSelect(); break;
                case (1):
                    Level01(); break;
                case (2):
                    Level02(); break;
                case (3):
                    Level03(); break;
                case (4):
                    Level04(); break;
                case (5):
                    Level05(); break;
                case (6):
                    Level06(); break;
                case (7):
                    Level07(); break;
                case (8):
                    Level08(); break;
                case (9): 
                    Level09(); break;
                case (10):
                    Level10(); break;
                case (11):
                    Level11(); break;
                case (12):
                    Level12(); break;
                case (13):
                    Level13(); break;
                case (14):
                    Level14(); break;
                case (15):
                    Level15(); break;
                case (16):
                    Level16(); break;
                case (17):
                    Level17(); break;
                case (18):
                    Level18(); break;
                case (19):
                    Level19(); break;
                case (20):
                    Level20(); break;
                case (21):
                    Level21(); break;
                case (22):
                    Level22(); break;
                case (23):
                    Level23(); break;
                case (24):
                    Level24(); break;
                case (25):
                    Level25(); break;
                case (26):
                    Level26(); break;
                case (27):
                    Level27(); break;
                case (28):
                    Level28(); break;
                case (29):
                    Level29(); break;
                case (30):
                    Level30(); break;
                case (31):
                    Level31(); break;
                case (32):
                    Level32(); break;
                case (33):
                    Level33(); break;
                case (34):
                    Level34(); break;
                case (35):
                    Level35(); break;
            }

            // Every fifth level number is a bonus round: 5, 10, 15 and so on up to 35, and also 0,
            // the level-select menu, since 0 % 5 is 0.
            if (global.level_num % 5 == 0){
                global.bonus_round = true;
            }
            else{
                global.bonus_round = false;    
            }

            // Only numbers above 30 set super_round, so among the dispatched levels that is 31 to
            // 35; level 30 is a bonus round but not a super round. Both flags are written after
            // the level method returns, so anything read during spawning still sees the values
            // left by the previous level.
            if (global.level_num > 30){
                global.super_round = true;
            }
            else{
                global.super_round = false;
            }
        }   

        /// <summary>
        /// Menu arena rather than a playfield: SetLevelSize(800, 1400, 200) gives a 1600 by 2800
        /// area, enough for a five-by-seven grid of level tiles plus two extra tiles toward
        /// arena_top.
        /// </summary>
        public void LevelSelect()
        {
            SetLevelSize(800f, 1400f, 200f);

            // dots_total is assigned directly here; the menu places no dots through the dot
            // helpers.
            global.dots_total = 1;

            float row_y = -600f;
            int level = 1;
            // Rows step 300 from y -600 to 1200 and columns step 300 from x -600 to 600, and level
            // counts 1 to 35 row by row. Example: row 3, column 2 gives x -600 + 600 = 0, y -600 +
            // 900 = 300 and level 3 * 5 + 2 + 1 = 18.
            for (int row = 0; row < 7; row++)
            {
                for (int col = 0; col < 5; col++)
                {
                    AddLevelSelect(-600f + 300f * col, row_y, level);
                    level++;
                }
                row_y += 300f;
            }

            // The credits and help tiles sit at y -1200, 600 beyond the first row and 200 inside
            // the -1400 bound, above the outer grid columns.
            AddLevelSelect(-600f, -1200f, Global.LEVEL_CREDITS);
            AddLevelSelect(600f, -1200f, Global.LEVEL_HELP);

            // The player starts at (0, -850), between those two tiles and the first row of level
            // tiles.
            PlayerStart(0f, -850f);
        }

        /// <summary>
        /// Two circles of radius 150 at x ±300 with a closed dot track around both. The lines at y
        /// ±225 run from x -300 to 300, and the semicircles of radius 225 (150 + 75) around each
        /// circle end exactly at (±300, ±225), so lines and arcs meet.
        /// </summary>
        public void Level01()
        {
            SetLevelSize(800f, 500f, 500f);

            AddBlockerCircle(-300f, 0f, 150f);
            AddBlockerCircle(300f, 0f, 150f);

            AddDotLineWide(0f, -225f, 300f, 13);
            AddDotLineWide(0f, 225f, 300f, 13);

            AddDotSemiCircleLeft(-300f, 0f, 225f, 13);
            AddDotSemiCircleRight(300f, 0f, 225f, 13);

            // The player starts in the 300-wide gap between the circles' inner edges at x ±150.
            PlayerStart(0f, 0f);
        }

        /// <summary>
        /// Arena 1600 by 1800 with a large circle toward arena_top and a capsule of two circles and
        /// a box toward arena_bottom, outlined by dots.
        /// </summary>
        public void Level02()
        {
            SetLevelSize(800f, 900f, 200f);

            // The dot ring below uses radius 325, which is this circle's 250 plus 75.
            AddBlockerCircle(0f, -325f, 250f);
            AddBlockerCircle(0f, 575f, 150f);
            AddBlockerCircle(0f, 225f, 150f);
            // The box bridges the two circles above: its centre 400 is midway between their
            // centres 225 and 575, its 175 is half that 350 gap, and its 150 matches their radius.
            AddBlockerTall(0f, 400f, 150f, 175f);
            AddBlockerWide(-725f, -325f, 125f, 175f);
            AddBlockerCornerLL(-600f, -700f, 200f);
            AddBlockerCornerUL(-600f, 50f, 200f);
            AddBlockerCornerLR(600f, -700f, 200f);
            AddBlockerCornerUR(600f, 50f, 200f);
            AddBlockerWide(725f, -325f, 125f, 175f);

            AddBlockerCircle(-600f, -325f, 175f);
            AddBlockerCircle(600f, -325f, 175f);

            AddDotCircle(0f, -325f, 325f, 32);

            // Two quarter arcs of radius 225 (150 + 75) go around each capsule circle, and the
            // tall dot lines at x ±225 run from y 225 to 575, joining the arcs into one outline.
            AddDotArc90(0f, 225f, 225f, 3f, 7);
            AddDotArc90(0f, 225f, 225f, 0f, 7);
            AddDotArc90(0f, 575f, 225f, 1f, 7);
            AddDotArc90(0f, 575f, 225f, 2f, 7);

            AddDotLineTall(-225f, 400f, 175f, 8);
            AddDotLineTall(225f, 400f, 175f, 8);

            // Player and power item sit at y -800 and 800, each 100 inside the ±900 bounds at
            // opposite ends.
            PlayerStart(0f, -800f);

            AddItem(0f, 800f, ItemType.POWER);
        }

        /// <summary>
        /// Arena 1800 by 1400 with a centre circle and box and four small circles of radius 100 at
        /// (±450, ±250).
        /// </summary>
        public void Level03()
        {
            SetLevelSize(900f, 700f, 300f);

            AddBlockerCircle(0f, 150f, 200f);
            AddBlockerCircle(-450f, -250f, 100f);
            AddBlockerCircle(450f, -250f, 100f);
            AddBlockerCircle(450f, 250f, 100f);
            AddBlockerCircle(-450f, 250f, 100f);
            AddBlockerTall(0f, -300f, 200f, 450f);
            AddBlockerCornerUL(400f, -500f, 200f);
            AddBlockerCornerUR(-400f, -500f, 200f);

            // Quarter arcs of radius 175 (100 + 75) around the small circles; the tall lines at x
            // ±625, which is 450 + 175, run y -250 to 250 and connect the arcs on each side.
            AddDotArc90(450f, 250f, 175f, 1f, 5);
            AddDotArc90(-450f, 250f, 175f, 2f, 5);
            AddDotLineTall(-625f, 0f, 250f, 11);

            AddDotArc90(-450f, -250f, 175f, 3f, 5);
            AddDotArc90(450f, -250f, 175f, 0f, 5);
            AddDotLineTall(625f, 0f, 250f, 10);

            // Line from x -400 to 400 at y 425.
            AddDotLineWide(0f, 425f, 400f, 17);
            // Three-dot stubs from x -400 to -300 and from 300 to 400 at y -425; their inner ends
            // coincide with the warp positions placed next.
            AddDotLineWide(-350f, -425f, 50f, 3);
            AddDotLineWide(350f, -425f, 50f, 3);

            // Warps with ids 0 and 1 are placed as a mirrored pair at x ±300; since each shares
            // its position with a stub's end dot, AddWarp's RemoveOverlapping call runs against
            // that dot.
            AddWarp(-300f, -425f, 0);
            AddWarp(300f, -425f, 1);

            PlayerStart(0f, 600f);
        }

        /// <summary>
        /// Arena 2000 by 1200; circles of radius 200 at (±650, 200) get full dot rings, and two
        /// small circles on the centre line get quarter arcs.
        /// </summary>
        public void Level04()
        {
            SetLevelSize(1000f, 600f, 300f);

            AddBlockerCircle(-650f, 200f, 200f);
            AddBlockerCircle(650f, 200f, 200f);
            AddBlockerCornerUL(0f, -300f, 300f);
            AddBlockerCornerUL(-700f, 100f, 300f);
            AddBlockerCornerUR(700f, 100f, 300f);
            AddBlockerCornerUR(0f, -300f, 300f);

            AddBlockerTall(-675f, -475f, 375f, 175f);
            AddBlockerTall(675f, -475f, 375f, 175f);
            AddBlockerWide(725f, -400f, 325f, 200f);
            AddBlockerWide(-725f, -400f, 325f, 200f);

            AddBlockerCircle(-400f, -300f, 100f);
            AddBlockerCircle(400f, -300f, 100f);
            AddBlockerCircle(0f, -300f, 100f);

            AddBlockerCircle(0f, 200f, 100f);

            // Dot lines at x ±175 run from y -300 to 150, that is -75 ± 225.
            AddDotLineTall(175f, -75f, 225f, 10);
            // Up and Bottom with the same centre and radius give a full ring of 15 + 15 dots at
            // radius 275, which is the circle's 200 plus 75.
            AddDotSemiCircleUp(650f, 200f, 275f, 15);
            AddDotSemiCircleBottom(650f, 200f, 275f, 15);
            AddDotSemiCircleUp(-650f, 200f, 275f, 15);
            AddDotSemiCircleBottom(-650f, 200f, 275f, 15);

            // Quarter arcs of radius 175 (100 + 75) around the circles at (0, -300) and (0, 200).
            AddDotArc90(0f, -300f, 175f, 3f, 6);
            AddDotArc90(0f, 200f, 175f, 1f, 6);
            AddDotArc90(0f, 200f, 175f, 2f, 6);
            AddDotArc90(0f, -300f, 175f, 0f, 6);

            AddDotLineTall(-175f, -75f, 225f, 10);

            // Power items at x ±275 on y 200; the warps at x ±925 sit 75 inside the ±1000 side
            // bounds.
            AddItem(275f, 200f, ItemType.POWER);
            AddWarp(925f, 200f, 1);
            AddWarp(-925f, 200f, 0);

            PlayerStart(0f, 500f);

            AddItem(-275f, 200f, ItemType.POWER);

        }

        /// <summary>
        /// Wide arena 2800 by 800 with seven circles of radius 100 spaced 350 apart along y 0, from
        /// -1050 to 1050.
        /// </summary>
        public void Level05()
        {
            SetLevelSize(1400f, 400f, 400f);

            AddBlockerCircle(0f, 0f, 100f);
            AddBlockerCircle(-350f, 0f, 100f);
            AddBlockerCircle(-700f, 0f, 100f);
            AddBlockerCircle(350f, 0f, 100f);
            AddBlockerCircle(700f, 0f, 100f);
            AddBlockerCircle(-1050f, 0f, 100f);
            AddBlockerCircle(1050f, 0f, 100f);

            // Bottom and Up halves at radius 175 (100 + 75) form full 22-dot rings around six
            // circles; the centre circle at x 0 gets none.
            AddDotSemiCircleBottom(-1050f, 0f, 175f, 11);
            AddDotSemiCircleBottom(-700f, 0f, 175f, 11);
            AddDotSemiCircleBottom(-350f, 0f, 175f, 11);
            AddDotSemiCircleBottom(350f, 0f, 175f, 11);
            AddDotSemiCircleBottom(700f, 0f, 175f, 11);
            AddDotSemiCircleBottom(1050f, 0f, 175f, 11);

            AddDotSemiCircleUp(1050f, 0f, 175f, 11);
            AddDotSemiCircleUp(700f, 0f, 175f, 11);
            AddDotSemiCircleUp(350f, 0f, 175f, 11);
            AddDotSemiCircleUp(-350f, 0f, 175f, 11);
            AddDotSemiCircleUp(-700f, 0f, 175f, 11);
            AddDotSemiCircleUp(-1050f, 0f, 175f, 11);

            // Warps at x ±175 lie midway between the centre circle and its neighbours at ±350, 75
            // past the centre circle's edge.
            AddWarp(-175f, 0f, 0);
            AddWarp(175f, 0f, 1);

            // The player starts at y 300, 100 inside the 400 bound.
            PlayerStart(0f, 300f);
        }

        /// <summary>
        /// Arena 2200 by 1200 with a wide box and circles in the middle and two dot loops on each
        /// side.
        /// </summary>
        public void Level06()
        {
            SetLevelSize(1100f, 600f, 300f);

            AddBlockerCircle(0f, 300f, 100f);
            // This box sits at y -400 on the centre line; the player later starts at the opposite
            // end, y 500.
            AddBlockerTall(0f, -400f, 500f, 250f);
            AddBlockerCornerUR(-800f, -300f, 300f);
            AddBlockerCornerUL(800f, -300f, 300f);
            AddBlockerCircle(-800f, -325f, 150f);
            AddBlockerCircle(800f, -300f, 150f);
            AddBlockerCircle(800f, 300f, 150f);
            AddBlockerCircle(-800f, 300f, 150f);
            AddBlockerCircle(-350f, -150f, 150f);
            AddBlockerCircle(350f, -150f, 150f);
            AddBlockerWide(0f, -150f, 350f, 150f);

            // Circles at x ±800 get semicircles of radius 225; the tall lines at x 575 and 1025
            // (800 ∓ 225) span y -300 to 300 and join the top and bottom halves into two loops.
            AddDotSemiCircleUp(-800f, -300f, 225f, 13);
            AddDotSemiCircleUp(800f, -300f, 225f, 13);

            AddDotSemiCircleBottom(800f, 300f, 225f, 13);
            AddDotSemiCircleBottom(-800f, 300f, 225f, 13);

            AddDotLineTall(-575f, 0f, 300f, 13);
            AddDotLineTall(-1025f, 0f, 300f, 13);

            AddDotLineTall(575f, 0f, 300f, 13);
            AddDotLineTall(1025f, 0f, 300f, 13);

            PlayerStart(0f, 500f);

            // BOOST_UP items sit on the y 300 ends of the inner lines at x ±575, BOOST_DOWN items
            // on the y -300 ends of the outer lines at x ±1025.
            AddItem(-575f, 300f, ItemType.BOOST_UP);
            AddItem(575f, 300f, ItemType.BOOST_UP);

            AddItem(-1025f, -300f, ItemType.BOOST_DOWN);
            AddItem(1025f, -300f, ItemType.BOOST_DOWN);

        }

        /// <summary>
        /// Arena 2400 by 1000; an outer dot loop like Level01 scaled up, plus two rings around a
        /// decorative centre circle.
        /// </summary>
        public void Level07()
        {
            SetLevelSize(1200f, 500f, 500f);

            AddBlockerCircle(-700f, 0f, 300f);
            AddBlockerCircle(700f, 0f, 300f);
            // Decorative circle of radius 75 at the centre, where the player also starts.
            AddBlockerDecoCircle(0, 0, 75);

            AddDotCircle(0f, 0f, 200f, 20);

            // Semicircles of radius 375 (300 + 75) and lines at y ±375 from x -700 to 700 meet at
            // (±700, ±375), closing the outer loop.
            AddDotSemiCircleLeft(-700f, 0f, 375f, 21);
            AddDotSemiCircleRight(700f, 0f, 375f, 21);
            AddDotLineWide(0f, -375f, 700f, 29);
            AddDotLineWide(0f, 375f, 700f, 29);
            AddDotCircle(0f, 0f, 150f, 16);

            // Boost items are placed on the loop lines: the right ones at y 375, the left ones at
            // y -375.
            AddItem(-700, 375f, ItemType.BOOST_RIGHT);
            AddItem(0f, 375f, ItemType.BOOST_RIGHT);
            AddItem(0f, -375f, ItemType.BOOST_LEFT);
            AddItem(700f, -375f, ItemType.BOOST_LEFT);

            PlayerStart(0f, 0f);
            // Power items at x ±300 lie between the 200-radius ring and the big circles' inner
            // edges at ±400.
            AddItem(-300f, 0f, ItemType.POWER);
            AddItem(300f, 0f, ItemType.POWER);
        }

        /// <summary>
        /// Square arena 1400 by 1400 with circles at the corners and the top and bottom centre, dot
        /// arcs around them and two side lines.
        /// </summary>
        public void Level08()
        {
            SetLevelSize(700f, 700f, 300f);

            AddBlockerCircle(-400f, -400f, 100f); 
            AddBlockerCircle(400f, -400f, 100f);
            AddBlockerCircle(0f, -400f, 150f);
            AddBlockerCircle(0f, 400f, 150f);
            AddBlockerCircle(-400f, 400f, 100f);
            AddBlockerCircle(400f, 400f, 100f);

            // Boxes at y ±625 sit 225 beyond the centre circles at ±400.
            AddBlockerTall(0f, -625f, 150f, 225f);
            AddBlockerTall(0f, 625f, 150f, 225f);

            AddBlockerCornerUR(-250f, -600f, 100f);
            AddBlockerCornerUL(250f, -600f, 100f);
            AddBlockerCornerLL(250f, 600f, 100f);
            AddBlockerCornerLR(-250f, 600f, 100f);

            AddDotSemiCircleUp(-400, -400, 175f, 11);
            AddDotSemiCircleUp(400, -400, 175f, 11);

            AddDotSemiCircleBottom(400, 400, 175f, 11);
            // Tall lines at x ±575, which is 400 + 175, span y -400 to 400 and meet the corner
            // semicircles of radius 175.
            AddDotLineTall(-575f, 0f, 400f, 17);
            AddDotLineTall(575f, 0f, 400f, 17);
            AddDotSemiCircleBottom(-400, 400, 175f, 11);

            AddDotSemiCircleUp(0, 400, 225f, 13);
            AddDotSemiCircleBottom(0, -400, 225f, 13);

            // Bubbles at (±575, 0) sit at the midpoints of those lines.
            AddItem(575f, 0f, ItemType.BUBBLE);

            PlayerStart(0f, 0f);

            AddItem(-575f, 0f, ItemType.BUBBLE);
        }

        /// <summary>
        /// Arena 2000 by 1200 whose corner value 600 equals its half-height; circles of radius 175
        /// at (±400, ±250) and small ones of radius 50 at (±775, 0).
        /// </summary>
        public void Level09()
        {
            SetLevelSize(1000f, 600f, 600f);

            AddBlockerCircle(-400, -250, 175f);
            AddBlockerCircle(400, -250, 175f);
            AddBlockerCircle(0, -250, 75f);
            AddBlockerTall(0, -450, 75f, 200f);

            AddBlockerCornerUR(-400, -275, 325f);
            AddBlockerCornerUL(400, -275, 325f);    

            AddBlockerCircle(-400, 250, 175f);
            AddBlockerCircle(400, 250, 175f);
            AddBlockerCircle(775, 0, 50f);
            AddBlockerCircle(-775, 0, 50f);
            AddBlockerCircle(0, 250, 75f);
            AddBlockerTall(0, 450, 75f, 200f);

            AddBlockerCornerLR(-400, 275, 325f);
            AddBlockerCornerLL(400, 275, 325f);

            // Dots around the large circles use radius 250 (175 + 75); those around the small
            // circles and at (±775, ±250) use radius 125 (50 + 75).
            AddDotArc90(400, 250, 250f, 3f, 8);
            AddDotArc90(775, -250, 125, 2, 5);
            AddDotSemiCircleRight(775, 0, 125, 9);
            AddDotSemiCircleUp(400, -250, 250f, 15);
            AddDotSemiCircleBottom(400, 250, 250f, 15);
            AddDotSemiCircleUp(-400, -250, 250f, 15);
            AddDotSemiCircleBottom(-400, 250, 250f, 15);
            AddDotArc90(400, -250, 250f, 2f, 8);
            AddDotArc90(775, 250, 125, 3, 5);
            AddDotArc90(-400, 250, 250f, 0f, 8);
            AddDotSemiCircleLeft(-775, 0, 125, 9);
            AddDotArc90(-775, 250, 125, 0, 5);
            AddDotArc90(-775, -250, 125, 1, 5);
            AddDotArc90(-400, -250, 250f, 1f, 8);

            // Warps with ids 0 and 1 at x ±450; the bubbles at x ±900 are 100 inside the side
            // bounds.
            AddWarp(-450, 0, 0);
            AddWarp(450, 0, 1);
            
            AddItem(900, 0, ItemType.BUBBLE);
            PlayerStart(0f, 100f);
            AddItem(-900, 0, ItemType.BUBBLE);
        }

        /// <summary>
        /// Tall arena 1200 by 2400 with four circles of radius 200 at (±275, ±850) near the ends.
        /// </summary>
        public void Level10()
        {
            SetLevelSize(600f, 1200f, 300f);

            AddBlockerCircle(-275f, -850f, 200f);
            AddBlockerCircle(275f, -850f, 200f);
            AddBlockerCircle(-275f, 850f, 200f);
            AddBlockerCircle(275f, 850f, 200f);

            // Semicircles of radius 275 (200 + 75) around the end circles.
            AddDotSemiCircleUp(-275, -850, 275, 17);
            AddDotSemiCircleUp(275, -850, 275, 17);
            AddDotSemiCircleBottom(275, 850, 275, 17);
            AddDotSemiCircleBottom(-275, 850, 275, 17);

            // Short arcs of radius 150 are centred at (±400, ±150) and longer ones of radius 300
            // at (±300, ±300); the tall lines at x 0 cover y 300 to 800 and -800 to -300.
            AddDotArc90(-400, 150, 150, 3f, 5);
            AddDotArc90(-400, -150, 150, 2f, 5);
            AddDotArc90(400, -150, 150, 1f, 5);
            AddDotArc90(400, 150, 150, 0f, 5);

            AddDotLineTall(0, 550, 250, 11);
            AddDotLineTall(0, -550, 250, 11);

            AddDotArc90(-300, -300, 300, 1f, 10);
            AddDotArc90(300, -300, 300, 2f, 10);
            AddDotArc90(-300, 300, 300, 0f, 10);
            AddDotArc90(300, 300, 300, 3f, 10);

            // Two lone dots at x ±350 on the centre line.
            AddDotSingle(-350, 0);
            AddDotSingle(350, 0);

            // The boost items at y ±800 sit on the outer ends of the centre lines; the side boosts
            // at x ±550 are 50 inside the ±600 bounds.
            AddItem(0, 800, ItemType.BOOST_UP);
            AddItem(0, -800, ItemType.BOOST_DOWN);
            AddItem(-550, 200, ItemType.BOOST_DOWN);
            AddItem(550, 200, ItemType.BOOST_DOWN);
            AddItem(-550, -200, ItemType.BOOST_UP);
            AddItem(550, -200, ItemType.BOOST_UP);

            PlayerStart(0, 0f);

        }

        /// <summary>
        /// Arena 1600 by 1200 whose lower part is shaped by two large corners of radius 800 meeting
        /// at (0, -200), with enemy circles on either side.
        /// </summary>
        public void Level11()
        {
            SetLevelSize(800f, 600f, 400f);

            AddBlockerEnemyCircle(-550, -200, 100f);
            AddBlockerEnemyCircle(550, -200, 100f);
            AddBlockerCircle(0, -200, 150f);
            AddBlockerEnemyCircle(-275, 275, 100f);
            AddBlockerEnemyCircle(275, 275, 100f);

            // LOWER_LEFT and LOWER_RIGHT share the same point and radius, so the pair is symmetric
            // about x 0.
            AddBlockerCornerLL(0, -200, 800f);
            AddBlockerCornerLR(0, -200, 800f);

            AddDotSemiCircleUp(-550, -200, 175, 11);
            AddDotSemiCircleUp(550, -200, 175, 11);
            // Bottom halves around (0, -200) at radii 375 and 725 carry 21 and 41 dots.
            AddDotSemiCircleBottom(0, -200, 375, 21);
            AddDotSemiCircleBottom(0, -200, 725, 41);

            // The player starts at y 350, midway between warp 2 at y 175 and warp 3 at y 525.
            PlayerStart(0f, 350f);
            AddWarp(0, 175, 2);
            AddWarp(0, 525, 3);
        }

        /// <summary>
        /// Arena 2200 by 1000 with enemy circles at x ±900 and plain circles of radius 100 above
        /// and below them and at (±250, ±300).
        /// </summary>
        public void Level12()
        {
            SetLevelSize(1100f, 500f, 200f);

            AddBlockerEnemyCircle(-900, 0, 100f);
            AddBlockerEnemyCircle(900, 0, 100f);

            AddBlockerCircle(-900, -300, 100f);
            AddBlockerCircle(900, -300, 100f);
            AddBlockerCircle(900, 300, 100f);
            AddBlockerCircle(-900, 300, 100f);
            AddBlockerCircle(-250, 300, 100f);
            AddBlockerCircle(250, 300, 100f);
            AddBlockerCircle(250, -300, 100f);
            AddBlockerCircle(-250, -300, 100f);

            // Lines at y ±150 run from x -900 to -300 and from 300 to 900, which is 600 ± 300.
            AddDotLineWide(-600, -150, 300, 13);
            AddDotLineWide(-600, 150, 300, 13);
            AddDotLineWide(600, 150, 300, 13);
            AddDotLineWide(600, -150, 300, 13);

            // These semicircles use radius 150, the circle's 100 plus 50.
            AddDotSemiCircleLeft(-900, -300, 150, 11);
            AddDotSemiCircleLeft(-900, 300, 150, 11);

            AddDotSemiCircleRight(900, 300, 150, 11);
            AddDotSemiCircleRight(900, -300, 150, 11);

            // Inner boosts at x ±250 sit 50 past the lines' inner ends at ±300; the outer ones at
            // (±900, ±450) are 150 beyond the circle centres, matching the semicircle radius.
            AddItem(-250, -150, ItemType.BOOST_LEFT);
            AddItem(-250, 150, ItemType.BOOST_LEFT);
            AddItem(900, 450, ItemType.BOOST_LEFT);
            AddItem(900, -450, ItemType.BOOST_LEFT);

            AddItem(-900, 450, ItemType.BOOST_RIGHT);
            AddItem(250, 150, ItemType.BOOST_RIGHT);
            AddItem(-900, -450, ItemType.BOOST_RIGHT);
            AddItem(250, -150, ItemType.BOOST_RIGHT);

            PlayerStart(0, 0);

        }

        /// <summary>
        /// Arena 2200 by 1400 with a centre capsule, four circles of radius 100 at (±350, ±400) and
        /// enemy circles at x ±750.
        /// </summary>
        public void Level13()
        {
            SetLevelSize(1100f, 700f, 600f);

            AddBlockerCircle(-350, 0, 100f);
            AddBlockerCircle(350, 0, 100f);
            // The wide box spans between the circles at x ±350, its 350 equal to their distance
            // from the centre and its 100 matching their radius.
            AddBlockerWide(0, 0, 350f, 100f);

            AddBlockerCircle(-350, -400, 100);
            AddBlockerCircle(350, -400, 100);
            AddBlockerCircle(350, 400, 100);
            AddBlockerCircle(-350, 400, 100f);

            AddBlockerEnemyCircle(750, 0, 150f);
            AddBlockerEnemyCircle(-750, 0, 150f);

            // Lines at y ±225 and ±575 (400 ∓ 175) fit the semicircles of radius 175 around the
            // corner circles; the x ±550 lines span 350 to 750 and reach the enemy semicircles'
            // ends at (±750, ±225).
            AddDotLineWide(-550, -225, 200f, 9);
            AddDotLineWide(550, -225, 200f, 9);
            AddDotSemiCircleLeft(-350, -400, 175, 11);
            AddDotSemiCircleLeft(-350, 400, 175, 11);
            AddDotSemiCircleRight(350, 400, 175, 11);
            AddDotLineWide(550, 225, 200f, 9);
            AddDotSemiCircleRight(350, -400, 175, 11);
            AddDotLineWide(0, -575, 350f, 15);
            AddDotLineWide(0, -225, 350f, 15);
            AddDotLineWide(0, 225, 350f, 15);
            AddDotLineWide(0, 575, 350f, 15);
            AddDotSemiCircleRight(750, 0, 225f, 13);
            AddDotSemiCircleLeft(-750, 0, 225f, 13);
            AddDotLineWide(-550, 225, 200f, 9);

            // The player starts on y 400, with a power item 525 to the right on the same row and
            // another mirrored through the centre.
            PlayerStart(0, 400);
            AddItem(525, 400, ItemType.POWER);
            AddItem(-525, -400, ItemType.POWER);
            AddItem(-350, -225, ItemType.BOOST_RIGHT);
            AddItem(350, 225, ItemType.BOOST_LEFT);

        }


        /// <summary>
        /// Very wide arena 3600 by 1000 with eight circles of radius 100 spaced 350 apart along y 0
        /// and a wide box bridging the centre pair at x ±200.
        /// </summary>
        public void Level14()
        {
            SetLevelSize(1800, 500, 500);

            AddBlockerCircle(-1250, 0, 100f);
            AddBlockerEnemyCircle(-900, 0, 100f);
            AddBlockerCircle(-550, 0, 100f);
            AddBlockerCircle(-200, 0, 100f);

            AddBlockerCircle(200, 0, 100f);
            AddBlockerCircle(550, 0, 100f);
            // Enemy circles replace the circles at x ±900; only the four plain outer circles get
            // dot rings.
            AddBlockerEnemyCircle(900, 0, 100f);
            AddBlockerCircle(1250, 0, 100f);

            AddBlockerWide(0, 0, 200, 100);

            // Rings of radius 175 (100 + 75) with 20 dots each.
            AddDotCircle(-1250, 0, 175, 20);
            AddDotCircle(-550, 0, 175, 20);
            AddDotCircle(550, 0, 175, 20);
            AddDotCircle(1250, 0, 175, 20);

            // Lines at y ±300 run from x -850 to -50 and from 50 to 850, which is 450 ± 400.
            AddDotLineWide(-450, 300, 400, 17);
            AddDotLineWide(-450, -300, 400, 17);
            AddDotLineWide(450, -300, 400, 17);
            AddDotLineWide(450, 300, 400, 17);


            AddItem(-900, -300, ItemType.BOOST_RIGHT);
            AddItem(0, -300, ItemType.BOOST_RIGHT);
            AddItem(900, -300, ItemType.BOOST_RIGHT);
            AddItem(900, 300, ItemType.BOOST_LEFT);
            AddItem(0, 300, ItemType.BOOST_LEFT);
            AddItem(-900, 300, ItemType.BOOST_LEFT);

            // The player starts at (1250, 400), 100 inside the bound and near the ring at x 1250;
            // power items sit at x ±1600, 200 inside the side bounds.
            PlayerStart(1250, 400);
            
            AddItem(-1600, 0, ItemType.POWER);
            AddItem(1600, 0, ItemType.POWER);

        }

        /// <summary>
        /// Arena 3800 by 1600 with four capsules at y ±500 and a row of circles and enemy circles
        /// along y 0.
        /// </summary>
        public void Level15()
        {
            SetLevelSize(1900, 800, 600);

            AddBlockerCircle(-1300, -500, 150f);
            AddBlockerCircle(-250, -500, 150f);
            // The box at x -775 bridges circles at -1300 and -250: -775 is their midpoint and 525
            // half their 1050 gap; the right side mirrors this at 250 to 1300.
            AddBlockerWide(-775, -500, 525, 150);

            AddBlockerCircle(-1300, 500, 150f);
            AddBlockerCircle(-250, 500, 150f);
            AddBlockerWide(-775, 500, 525, 150);

            AddBlockerWide(775, 500, 525, 150);
            AddBlockerWide(775, -500, 525, 150);
            AddBlockerCircle(250, -500, 150f);
            AddBlockerCircle(250, 500, 150f);
            AddBlockerCircle(1300, 500, 150f);
            AddBlockerCircle(1300, -500, 150f);

            AddBlockerCircle(-1300, 0, 200f);
            AddBlockerCircle(1300, 0, 200f);

            AddBlockerEnemyCircle(-1700, 0, 100f);
            AddBlockerEnemyCircle(-900, 0, 100f);
            AddBlockerEnemyCircle(1700, 0, 100f);
            AddBlockerEnemyCircle(900, 0, 100f);

            // Lines at y ±275 and ±725 are 500 ∓ 225, where 225 is the capsule radius 150 plus 75;
            // the longest run from x -900 to 1300.
            AddDotLineWide(200, -725, 1100, 45);
            AddDotLineWide(-575, 275, 325, 14);
            AddDotLineWide(775, 725, 525, 22);
            AddDotLineWide(-575, 725, 325, 14);
            AddDotLineWide(775, 275, 525, 22);
            AddDotLineWide(200, -275, 1100, 45);

            AddDotArc90(250, 500, 225f, 3f, 7);
            AddDotArc90(250, 500, 225f, 2f, 7);
            AddDotArc90(-250, 500, 225f, 0f, 7);
            AddDotArc90(-250, 500, 225f, 1f, 7);

            AddDotSemiCircleRight(1300, 500, 225f, 13);
            AddDotSemiCircleRight(1300, -500, 225f, 13);

            // Boost items are placed on those lines in rows, right-pointing and left-pointing ones
            // on different rows.
            AddItem(-900, -725, ItemType.BOOST_RIGHT);
            AddItem(-550, -725, ItemType.BOOST_RIGHT);
            AddItem(550, -725, ItemType.BOOST_RIGHT);
            AddItem(900, -725, ItemType.BOOST_RIGHT);

            AddItem(-550, 275, ItemType.BOOST_RIGHT);
            AddItem(-900, 275, ItemType.BOOST_RIGHT);
            AddItem(550, 725, ItemType.BOOST_RIGHT);
            AddItem(900, 725, ItemType.BOOST_RIGHT);

            AddItem(-900, 725, ItemType.BOOST_LEFT);
            AddItem(-550, 725, ItemType.BOOST_LEFT);
            AddItem(550, 275, ItemType.BOOST_LEFT);
            AddItem(900, 275, ItemType.BOOST_LEFT);
            AddItem(550, -275, ItemType.BOOST_LEFT);
            AddItem(900, -275, ItemType.BOOST_LEFT);
            AddItem(-550, -275, ItemType.BOOST_LEFT);
            AddItem(-900, -275, ItemType.BOOST_LEFT);

            // The player starts at (-1850, 0), 50 inside the left bound, with a BOOST_UP item 200
            // toward arena_top.
            AddItem(-1850, -200, ItemType.BOOST_UP);

            PlayerStart(-1850, 0);
        }

        /// <summary>
        /// Arena 2000 by 1600 with four enemy circles of radius 300 at (±600, ±400) and a
        /// circle-and-box column on the centre line at each end.
        /// </summary>
        public void Level16()
        {
            SetLevelSize(1000f, 800f, 400f);

            AddBlockerCircle(0, -250, 200);
            AddBlockerTall(0, -550, 200, 300);
            AddBlockerCornerUR(-600, -400, 400);
            AddBlockerCornerUL(600, -400, 400);

            AddBlockerEnemyCircle(-600, -400, 300);
            AddBlockerEnemyCircle(600, -400, 300);
            AddBlockerEnemyCircle(600, 400, 300);
            AddBlockerEnemyCircle(-600, 400, 300);

            AddBlockerCircle(0, 250, 200);
            AddBlockerTall(0, 550, 200, 300);
            AddBlockerCornerLR(-600, 400, 400);
            AddBlockerCornerLL(600, 400, 400);



            // The lower enemy circles get full 32-dot rings of radius 350, the upper ones Up
            // halves of 21 dots.
            AddDotCircle(600, 400, 350, 32);
            AddDotCircle(-600, 400, 350, 32);

            AddDotSemiCircleUp(-600, -400, 350, 21);
            AddDotSemiCircleUp(600, -400, 350, 21);

            // Four-dot lines span y -400 to -250; the warps at (±250, -250) share the y -250 end
            // of the inner pair.
            AddDotLineTall(-250, -325, 75, 4);
            AddDotLineTall(250, -325, 75, 4);
            AddDotLineTall(-950, -325, 75, 4);
            AddDotLineTall(950, -325, 75, 4);

            AddItem(-950, -200, ItemType.BOOST_UP);
            AddItem(950, -200, ItemType.BOOST_UP);
            AddItem(-600, -750, ItemType.BOOST_RIGHT);
            AddItem(600, -750, ItemType.BOOST_LEFT);

            PlayerStart(0, 0);
            AddWarp(-250, -250, 0);
            AddWarp(250, -250, 1);

            AddItem(-600, 750, ItemType.BUBBLE);
            AddItem(600, 750, ItemType.BUBBLE);
        }

        /// <summary>
        /// Arena 2400 by 1000 with decorative circles of radius 225 at x ±700, each inside three
        /// dot rings.
        /// </summary>
        public void Level17()
        {
            SetLevelSize(1200f, 500f, 500f);

            AddBlockerEnemyCircle(-250, -300, 100);
            AddBlockerEnemyCircle(250, -300, 100);
            AddBlockerCircle(0, 300, 200);
            AddBlockerTall(0, 425, 200, 125);

            AddBlockerDecoCircle(-700, 0, 225);
            AddBlockerCornerLL(375, 325, 175);
            AddBlockerCornerLR(-400, 300, 200);
            AddBlockerDecoCircle(700, 0, 225f);


            // The rings around each decorative circle use radii 250, 300 and 350 with 20, 24 and
            // 28 dots.
            AddDotCircle(-700, 0, 350, 28);
            
            AddDotCircle(700, 0, 350, 28);
            AddDotCircle(700, 0, 300, 24);
            AddDotCircle(700, 0, 250, 20);
            // A ring of radius 75 at (0, -300), where the bubble is placed next, midway between
            // the enemy circles at x ±250.
            AddDotCircle(0, -300, 75, 8);

            AddDotCircle(-700, 0, 250, 20);
            AddDotCircle(-700, 0, 300, 24);

            AddItem(0, -300, ItemType.BUBBLE);

            // Warps 0 and 1 sit at the centres of the decorative circles.
            AddWarp(-700, 0, 0);
            AddWarp(700, 0, 1);

            PlayerStart(0, 0);
        }

        /// <summary>
        /// Arena 2800 by 1200; a row of enemy circles along y -300 and two capsules along y 0.
        /// </summary>
        public void Level18()
        {
            SetLevelSize(1400f, 600f, 300f);

            // Eight small enemy circles of radius 50 are spaced 250 apart, with a larger one of
            // radius 175 at the centre.
            AddBlockerEnemyCircle(-1125, -300, 50);
            AddBlockerEnemyCircle(-875, -300, 50);
            AddBlockerEnemyCircle(-625, -300, 50);
            AddBlockerEnemyCircle(-375, -300, 50);
            AddBlockerEnemyCircle(0, -300, 175);
            AddBlockerEnemyCircle(375, -300, 50);
            AddBlockerEnemyCircle(625, -300, 50);
            AddBlockerEnemyCircle(875, -300, 50);
            AddBlockerEnemyCircle(1125, -300, 50);

            AddBlockerCircle(-1075, 0, 100);
            AddBlockerCircle(1075, 0, 100);
            AddBlockerCircle(-425, 0, 100);
            AddBlockerCircle(425, 0, 100);
            // The boxes at x ±750 bridge circles at ±425 and ±1075: 750 is their midpoint and 325
            // half their 650 gap.
            AddBlockerWide(-750, 0, 325, 100);
            AddBlockerWide(750, 0, 325, 100);

            AddBlockerCornerLL(-1100, 0, 300);
            AddBlockerCornerLL(0, 450, 150);
            AddBlockerCornerLR(0, 450, 150);
            AddBlockerCornerLR(1100, 0, 300);
            AddBlockerCircle(-300, 450, 150);
            AddBlockerWide(-875, 475, 575, 175);
            AddBlockerCircle(300, 450, 150);
            AddBlockerWide(875, 475, 575, 175);

            AddBlockerTall(-250, 550, 100, 100);
            AddBlockerTall(250, 550, 100, 100);


            AddDotSemiCircleUp(0, -300, 250, 15);

            // Up and Bottom halves of radius 125 (50 + 75) alternate along the enemy row, Up at
            // ±1125 and ±625, Bottom at ±875 and ±375.
            AddDotSemiCircleUp(-1125, -300, 125, 9);
            AddDotSemiCircleUp(-625, -300, 125, 9);
            AddDotSemiCircleUp(625, -300, 125, 9);
            AddDotSemiCircleUp(1125, -300, 125, 9);

            AddDotSemiCircleBottom(-875, -300, 125, 9);
            AddDotSemiCircleBottom(-375, -300, 125, 9);
            AddDotSemiCircleBottom(375, -300, 125, 9);
            AddDotSemiCircleBottom(875, -300, 125, 9);

            AddDotLineTall(-1250, -150, 150, 7);
            AddDotLineTall(1250, -150, 150, 7);

            AddDotArc90(-1075, 0, 175, 2f, 6);
            AddDotArc90(1075, 0, 175, 1f, 6);

            // Lines at y 175 (100 + 75) span x 425 to 1075 on each side, matching the capsules.
            AddDotLineWide(-750, 175, 325, 14);
            AddDotLineWide(750, 175, 325, 14);

            AddDotCircle(0, 25, 75, 8);


            AddItem(-425, 175, ItemType.BOOST_LEFT);
            AddItem(425, 175, ItemType.BOOST_RIGHT);
            // The power item sits at the centre of the 75-radius ring at (0, 25).
            AddItem(0, 25, ItemType.POWER);

            PlayerStart(0, 450);
        }

        /// <summary>
        /// Square arena 2000 by 2000 with a grid of circles of radius 175 bridged by boxes, four
        /// corners at (±700, ±700) and an enemy circle at the centre.
        /// </summary>
        public void Level19()
        {
            SetLevelSize(1000, 1000, 300);

            AddBlockerCircle( 250,  250, 175);
            AddBlockerCircle(-250,  250, 175);
            AddBlockerCircle(-250, -250, 175);
            AddBlockerCircle( 250, -250, 175);
            AddBlockerCircle(-700, -250, 175);
            AddBlockerCircle(-250,  700, 175);
            AddBlockerCircle( 250,  700, 175);
            AddBlockerCircle( 700, -250, 175);
            AddBlockerCircle(-700,  250, 175);
            AddBlockerCircle( 700,  250, 175);
            AddBlockerCircle(-250, -700, 175);
            AddBlockerCircle( 250, -700, 175);

            // Each box bridges circles at 250 and 700 on its axis: centre 475, half-gap 225, width
            // matching the 175 radius.
            AddBlockerTall(-250, -475, 175, 225);
            AddBlockerTall( 250, -475, 175, 225);
            AddBlockerTall( 250,  475, 175, 225);
            AddBlockerTall(-250,  475, 175, 225);

            AddBlockerWide(-475, 250, 225, 175);
            AddBlockerWide( 475, 250, 225, 175);
            AddBlockerWide( 475,-250, 225, 175);
            AddBlockerWide(-475,-250, 225, 175);

            AddBlockerCornerLR(-700, -700, 275);
            AddBlockerCornerLL( 700, -700, 275);
            AddBlockerCornerUL( 700,  700, 275);
            AddBlockerCornerUR(-700,  700, 275);

            AddBlockerEnemyCircle(0, 0, 100);

            // Quarter arcs use radius 250, which is 175 + 75.
            AddDotArc90(700, 250, 250, 0, 8);
            AddDotArc90(-700, -250, 250, 2, 8);
            AddDotArc90(700, -250, 250, 1, 8);
            AddDotArc90(-700, 250, 250, 3, 8);

            AddDotArc90(250, 700, 250, 2, 8);
            AddDotArc90(-250, 700, 250, 1, 8);
            AddDotArc90(-250, -700, 250, 0, 8);
            AddDotArc90(250, -700, 250, 3, 8);

            AddDotArc90(-700, 700, 250, 2, 8);
            AddDotArc90(700, 700, 250, 1, 8);

            // Lines at ±950 (50 inside the bounds) and at x ±500 on y 0 each span 300 to 700,
            // which is 500 ± 200.
            AddDotLineTall(-950, 500, 200, 9);
            AddDotLineWide(-500, 950, 200, 9);
            AddDotLineWide(500, 950, 200, 9);
            AddDotLineTall(950, 500, 200, 9);
            AddDotLineTall(950, -500, 200, 9);
            AddDotLineTall(-950, -500, 200, 9);
            AddDotLineWide(-500, -950, 200, 9);
            AddDotLineWide(500, -950, 200, 9);
            AddDotArc90(-700, -700, 250, 3, 8);
            AddDotArc90(700, -700, 250, 0, 8);
            AddDotLineWide(-500, 0, 200, 9);
            AddDotLineWide(500, 0, 200, 9);

            // The player starts at (700, 700), at a corner blocker's position.
            PlayerStart(700, 700);

            // Warps 0 and 1 sit at (±250, 0), warps 2 and 3 at (0, ±700).
            AddWarp(-250, 0, 0);
            AddWarp(250, 0, 1);
            AddWarp(0, -700, 2);
            AddWarp(0, 700, 3);

            AddItem(-950, 250, ItemType.BOOST_DOWN);
            AddItem(950, 250, ItemType.BOOST_DOWN);
            AddItem(-250, -950, ItemType.BOOST_LEFT);
            AddItem(250, -950, ItemType.BOOST_RIGHT);
            AddItem(-950, -700, ItemType.BOOST_DOWN);
            AddItem(950, -700, ItemType.BOOST_DOWN);
            AddItem(-950, -250, ItemType.POWER);
            AddItem(950, -250, ItemType.POWER);
        }

        /// <summary>
        /// Arena 3000 by 1800 with large circles at (±600, ±600), boxes between them, corner
        /// blockers at x ±1200 and enemy circles at (±600, 0).
        /// </summary>
        public void Level20()
        {
            SetLevelSize(1500, 900, 300);

            AddBlockerCircle(-600, -600, 300);
            AddBlockerCircle(600, -600, 300);
            AddBlockerCircle(600, 600, 300);
            AddBlockerCircle(-600, 600, 300);
            AddBlockerTall(0, -775, 900, 175);
            AddBlockerWide(0, -600, 600, 300);
            AddBlockerWide(0, 600, 600, 300);
            AddBlockerTall(0, 775, 900, 175);

            AddBlockerCornerUL(1200, -600, 300);
            AddBlockerCornerLL(1200, 600, 300);
            AddBlockerCornerLR(-1200, 600, 300);
            AddBlockerCornerUR(-1200, -600, 300);

            AddBlockerEnemyCircle(-600, 0, 100);
            AddBlockerEnemyCircle(600, 0, 100);

            AddBlockerCircle(1200, -600, 200);
            AddBlockerCircle(1200, 600, 200);
            AddBlockerCircle(-1200, 600, 200);
            AddBlockerCircle(-1200, -600, 200);

            // Quarter arcs use radius 350 (300 + 75); the enemy rings use 175 (100 + 75).
            AddDotArc90(-600, 600, 350, 3, 11);
            AddDotArc90(600, 600, 350, 0, 11);
            AddDotArc90(600, -600, 350, 1, 11);
            // The lines at y ±250 span x -300 to 300; boost items are placed on their ends at
            // (±300, ±250).
            AddDotLineWide(0, -250, 300, 13);
            AddDotCircle(-600, 0, 175, 20);
            AddDotCircle(600, 0, 175, 20);

            AddDotSemiCircleUp(-1200, -600, 250, 15);
            AddDotSemiCircleBottom(-1200, 600, 250, 15);
            AddDotSemiCircleBottom(1200, 600, 250, 15);
            AddDotSemiCircleUp(1200, -600, 250, 15);

            AddDotLineWide(0, 250, 300, 13);

            AddDotArc90(-600, -600, 350, 2, 11);

            // Tall lines at x ±1450, 50 inside the side bounds, run y -600 to 600, and the
            // BOOST_DOWN items sit on their ends.
            AddDotLineTall(-1450, 0, 600, 25);
            AddDotLineTall(1450, 0, 600, 25);
            AddDotLineWide(-450, -250, 150, 7);
            AddDotLineWide(-450, 250, 150, 7);
            AddDotLineWide(450, 250, 150, 7);
            AddDotLineWide(450, -250, 150, 7);

            PlayerStart(0, 0);

            AddItem(-300, -250, ItemType.BOOST_LEFT);
            AddItem(300,  250, ItemType.BOOST_LEFT);
            AddItem(300, -250, ItemType.BOOST_RIGHT);
            AddItem(-300, 250, ItemType.BOOST_RIGHT);

            AddItem(-950, -600, ItemType.BOOST_UP);
            
            // Warps 2 and 3 are placed on the centres of the y 250 and y -250 lines.
            AddWarp(0, 250, 2);
            AddItem(-1450, 600, ItemType.BOOST_DOWN);
            AddItem(1450, -600, ItemType.BOOST_DOWN);

            

            AddItem(-1450, -600, ItemType.BOOST_DOWN);
            AddItem(950, -600, ItemType.BOOST_UP);
            

            AddItem(1450, 600, ItemType.BOOST_DOWN);
            AddWarp(0, -250, 3);
        }

        /// <summary>
        /// Square arena 1800 by 1800 whose corner value equals its half-extent, filled with nested
        /// half rings around a decorative centre circle where the player also starts.
        /// </summary>
        public void Level21()
        {
            SetLevelSize(900, 900, 900);
            AddBlockerDecoCircle(0, 0, 100);

            // The two families interleave: Bottom halves about the origin use radii 150 to 850 in
            // steps of 100, Up halves about (50, 0) use 200 to 800, and one more Up half of radius
            // 850 uses the origin.
            AddDotSemiCircleBottom(0, 0, 250, 13);
            AddDotSemiCircleBottom(0, 0, 150, 9);
            AddDotSemiCircleUp(50, 0, 200, 11);
            AddDotSemiCircleUp(50, 0, 300, 13);
            AddDotSemiCircleUp(50, 0, 400, 17);
            AddDotSemiCircleUp(50, 0, 500, 21);
            AddDotSemiCircleBottom(0, 0, 350, 17);
            AddDotSemiCircleBottom(0, 0, 450, 21);
            AddDotSemiCircleBottom(0, 0, 550, 25);
            AddDotSemiCircleUp(50, 0, 600, 25);

            AddDotSemiCircleBottom(0, 0, 650, 29);
            AddDotSemiCircleBottom(0, 0, 750, 33);
            AddDotSemiCircleBottom(0, 0, 850, 37);
            AddDotSemiCircleUp(50, 0, 700, 29);
            AddDotSemiCircleUp(50, 0, 800, 33);
            AddDotSemiCircleUp(0, 0, 850, 37);

            PlayerStart(0, 0);
        }

        /// <summary>
        /// Arena 3200 by 1600 with enemy circles in the corners, two columns of circles and boxes
        /// at x ±500 to ±1100, and large circles of radius 300 at (0, ±600).
        /// </summary>
        public void Level22()
        {
            SetLevelSize(1600, 800, 200);

            AddBlockerEnemyCircle(-1400, 600, 100);
            AddBlockerEnemyCircle(-1400, -600, 100);
            AddBlockerTall(0, -725, 300, 125);
            AddBlockerTall(0, 725, 300, 125);
            AddBlockerCornerUL(500, -600, 200);
            AddBlockerCornerUR(-500, -600, 200);
            AddBlockerCornerLR(-500, 600, 200);
            AddBlockerEnemyCircle(1400, 600, 100);
            AddBlockerEnemyCircle(1400, -600, 100);
            AddBlockerCircle(-1100, 300, 100);
            AddBlockerCircle(1100, 300, 100);
            AddBlockerCircle(1100, -300, 100);
            AddBlockerCircle(-1100, -300, 100);
            AddBlockerCornerLL(500, 600, 200);
            AddBlockerCircle(-1400, 0, 100);
            AddBlockerCircle(1400, 0, 100);
            AddBlockerCircle(-500, 300, 100);
            AddBlockerCircle(0, 600, 300);
            // Boxes at x ±800 bridge circles at ±500 and ±1100: 800 is their midpoint and 300 half
            // their gap.
            AddBlockerWide(-800, 300, 300, 100);
            AddBlockerWide(800, 300, 300, 100);
            AddBlockerWide(800, -300, 300, 100);
            AddBlockerCircle(500, 300, 100);
            AddBlockerCircle(500, -300, 100);
            AddBlockerCircle(-500, -300, 100);
            AddBlockerWide(-800, -300, 300, 100);
            AddBlockerCircle(0, -600, 300);

            AddDotLineWide(-800, -450, 250, 11);
            AddDotLineWide(-800, 450, 250, 11);
            AddDotLineWide(800, 450, 250, 11);
            // Tall lines at x ±1550, 50 inside the side bounds; the warps placed later sit at
            // (±1550, 0), between each side's two lines.
            AddDotLineTall(-1550, 300, 250, 11);
            AddDotLineTall(-1550, -300, 250, 11);
            AddDotLineTall(1550, -300, 250, 11);
            AddDotLineTall(1550, 300, 250, 11);

            // Semicircles and quarter arcs around the circles use radius 150, the circle's 100
            // plus 50.
            AddDotSemiCircleBottom(1400, 600, 150, 9);
            AddDotSemiCircleUp(1400, -600, 150, 9);
            AddDotSemiCircleUp(-1400, -600, 150, 9);
            AddDotSemiCircleBottom(-1400, 600, 150, 9);
            AddDotSemiCircleRight(-500, -300, 150, 9);

            AddDotArc90(-1400, 300, 150, 3, 5);
            AddDotSemiCircleRight(1400, 0, 150, 9);
            AddDotSemiCircleRight(-500, 300, 150, 9);
            AddDotArc90(-1400, -300, 150, 2, 5);
            AddDotArc90(1400, -300, 150, 1, 5);
            AddDotArc90(1400, 300, 150, 0, 5);

            AddDotSemiCircleLeft(500, 300, 150, 9);
            AddDotSemiCircleLeft(-1400, 0, 150, 9);
            AddDotSemiCircleLeft(500, -300, 150, 9);
            AddDotLineWide(-950, -150, 400, 17);
            AddDotLineWide(-950, 150, 400, 17);
            AddDotLineWide(950, 150, 400, 17);
            AddDotLineWide(950, -150, 400, 17);
            AddDotLineWide(800, -450, 250, 11);

            PlayerStart(0, 0);
            
            AddItem(-1250, 600, ItemType.POWER);
            AddItem(1250, 600, ItemType.POWER);
            AddItem(-1100, 450, ItemType.BOOST_RIGHT);
            AddItem(-1250, -600, ItemType.POWER);
            
            // Warp 1 is placed before warp 0; the pairing uses the ids, not the call order.
            AddWarp(1550, 0, 1);
            AddWarp(-1550, 0, 0);
            
            AddItem(1250, -600, ItemType.POWER);
            AddItem(-1100, -450, ItemType.BOOST_RIGHT);

            AddItem(1100, -450, ItemType.BOOST_LEFT);
            AddItem(500, 150, ItemType.BOOST_RIGHT);
            AddItem(500, -150, ItemType.BOOST_RIGHT);
            AddItem(-500, -150, ItemType.BOOST_LEFT);
            AddItem(-500, 150, ItemType.BOOST_LEFT);
            AddItem(1100, 450, ItemType.BOOST_LEFT);
        }

        /// <summary>
        /// Arena 3000 by 1600 whose corner value equals its half-height; a large circle of radius
        /// 425 and box toward arena_top and enemy circles of radius 175 near the corners.
        /// </summary>
        public void Level23()
        {
            SetLevelSize(1500, 800, 800);

            AddBlockerEnemyCircle(-725, -525, 175);
            AddBlockerEnemyCircle(700, 525, 175);
            AddBlockerEnemyCircle(-700, 525, 175);
            AddBlockerCircle(0, -425, 425);
            AddBlockerTall(0, -650, 425, 225);
            AddBlockerCornerUR(-700, -525, 275);
            AddBlockerCornerUL(700, -525, 275);
            AddBlockerCircle(-1000, 0, 100);
            AddBlockerCircle(1000, 0, 100);
            AddBlockerCircle(-325, 525, 100);
            AddBlockerCircle(325, 525, 100);
            AddBlockerEnemyCircle(700, -525, 175);

            // The Bottom half of radius 475 is 425 + 50 around the large circle.
            AddDotSemiCircleBottom(0, -425, 475, 25);
            AddDotCircle(-1000, 0, 175, 20);
            AddDotCircle(1000, 0, 175, 20);
            // Semicircles of radius 750 centred at x ±700 carry 43 dots each, and the quarter arcs
            // at (±700, ±525) use radius 225.
            AddDotSemiCircleRight(700, 0, 750, 43);
            AddDotArc90(-700, -525, 225, 0, 7);
            AddDotArc90(700, -525, 225, 3, 7);
            AddDotArc90(700, 525, 225, 2, 7);
            AddDotSemiCircleLeft(-700, 0, 750, 43);
            AddDotArc90(-700, 525, 225, 1, 7);
            // Lone dots at (±475, -475) and bubbles at (±475, 525).
            AddDotSingle(-475, -475);
            AddDotSingle(475, -475);
            AddItem(-475, 525, ItemType.BUBBLE);
            AddItem(475, 525, ItemType.BUBBLE);

            PlayerStart(0, 200);

            AddItem(-700, -750, ItemType.BOOST_LEFT);
            AddItem(-700, 750, ItemType.BOOST_LEFT);
            // The boosts at x ±1450, 50 inside the side bounds, point toward the centre.
            AddItem(1450, 0, ItemType.BOOST_LEFT);
            AddItem(-1450, 0, ItemType.BOOST_RIGHT);
            AddItem(700, -750, ItemType.BOOST_RIGHT);
            AddItem(700, 750, ItemType.BOOST_RIGHT);

        }

        /// <summary>
        /// Square arena 1800 by 1800 whose corner value equals its half-extent, with an enemy
        /// circle of radius 300 at the centre and circles around it.
        /// </summary>
        public void Level24()
        {
            SetLevelSize(900, 900, 900);
            AddBlockerEnemyCircle(0, 0, 300);
            AddBlockerCircle(-600, 0, 150);
            AddBlockerCircle(600, 0, 150);
            AddBlockerCircle(0, -600, 150);
            AddBlockerEnemyCircle(450, -450, 100);
            AddBlockerEnemyCircle(-450, -450, 100);
            AddBlockerEnemyCircle(-450, 450, 100);
            AddBlockerCircle(0, 600, 150);
            AddBlockerEnemyCircle(450, 450, 100);

            // Rings of radius 175 (100 + 75) surround the four diagonal enemy circles, and rings
            // of radius 225 (150 + 75) three of the four axis circles.
            AddDotCircle(-450, 450, 175, 16);
            AddDotCircle(-450, -450, 175, 16);
            AddDotCircle(450, -450, 175, 16);
            AddDotCircle(450, 450, 175, 16);

            AddDotCircle(-600, 0, 225, 20);
            AddDotCircle(0, -600, 225, 20);
            AddDotCircle(600, 0, 225, 20);
            // Power items at (0, ±375) and warps at (±375, 0) all lie 375 from the centre, 75
            // outside the central enemy circle's 300 radius.
            AddItem(0, -375, ItemType.POWER);

            AddWarp(-375, 0, 0);

            // The player starts at y 825, 75 inside the 900 bound.
            PlayerStart(0, 825);

            AddItem(0, 375, ItemType.POWER);

            AddWarp(375, 0, 1);
        }

        /// <summary>
        /// Arena 3400 by 2600 split by a long wide box along y 0, with large circles, boxes and
        /// corners filling the ends.
        /// </summary>
        public void Level25()
        {
            SetLevelSize(1700, 1300, 200);

            // The box's 1100 reaches the circles at x ±1100.
            AddBlockerWide(0, 0, 1100, 100);
            AddBlockerCircle(-1100, 0, 100);
            AddBlockerCircle(1100, 0, 100);
            AddBlockerEnemyCircle(0, -325, 125);
            AddBlockerCircle(-1100, -325, 125);
            AddBlockerEnemyCircle(0, 325, 125);
            AddBlockerCircle(-1100, 325, 125);
            AddBlockerCircle(1100, 325, 125);
            AddBlockerCircle(1100, -325, 125);

            AddBlockerTall(-1075, -1200, 650, 325);
            AddBlockerTall(1075, -1200, 650, 325);
            AddBlockerTall(1075, 1200, 650, 325);
            AddBlockerTall(-1075, 1200, 650, 325);

            AddBlockerWide(-1250, -775, 500, 225);
            AddBlockerCircle(-750, -875, 325);
            AddBlockerCircle(-750, 875, 325);
            AddBlockerCircle(750, 875, 325);
            AddBlockerCircle(750, -875, 325);

            AddBlockerWide(1250, -775, 500, 225);
            AddBlockerWide(1250, 775, 500, 225);
            AddBlockerWide(-1250, 775, 500, 225);

            AddBlockerCornerUL(-1150, 0, 550);
            AddBlockerCornerLL(-1150, 0, 550);
            AddBlockerCornerUR(1150, 0, 550);
            AddBlockerCornerLR(1150, 0, 550);

            AddBlockerCornerLR(0, 875, 425);
            AddBlockerCornerLL(0, 875, 425);

            AddBlockerCornerUL(0, -875, 425);
            AddBlockerCornerUR(0, -875, 425);

            // Lines at y ±150 span 0 to ±1100 in two halves, which is ±550 ± 550; the y ±500 lines
            // cover about x 450 to 1100 on each side.
            AddDotLineWide(-550, -150, 550, 23);
            AddDotLineWide(550, -150, 550, 23);
            AddDotLineWide(550, 150, 550, 23);
            AddDotLineWide(-550, 150, 550, 23);
            AddDotLineWide(-775, 500, 325, 14);
            AddDotLineWide(-775, -500, 325, 14);
            AddDotLineWide(800, -500, 325, 14);
            AddDotLineWide(775, 500, 325, 14);



            // Semicircles of radius 500 at x ±1150, 175 around the enemy circles at (0, ±325) and
            // 375 around the corners at (0, ±875).
            AddDotSemiCircleLeft(-1150, 0, 500, 27);
            AddDotSemiCircleRight(1150, 0, 500, 27);
            AddDotSemiCircleLeft(0, 325, 175, 11);
            AddDotSemiCircleRight(0, 325, 175, 11);
            AddDotSemiCircleRight(25, -325, 175, 11);
            AddDotSemiCircleLeft(0, -325, 175, 11);


            AddDotSemiCircleLeft(0, -875, 375, 21);
            AddDotSemiCircleRight(0, -875, 375, 21);

            AddDotSemiCircleRight(0, 875, 375, 21);
            AddDotSemiCircleLeft(0, 875, 375, 21);

            AddItem(-450, -500, ItemType.BOOST_LEFT);
            AddItem(-450, 500, ItemType.BOOST_LEFT);
            AddItem(1100, 150, ItemType.BOOST_LEFT);
            AddItem(1100, -150, ItemType.BOOST_LEFT);

            AddItem(-1100, 150, ItemType.BOOST_RIGHT);
            AddItem(-1100, -150, ItemType.BOOST_RIGHT);
            AddItem(-1650, 0, ItemType.BOOST_RIGHT);
            AddItem(1650, 0, ItemType.BOOST_LEFT);
            AddItem(-450, -150, ItemType.BOOST_RIGHT);
            AddItem(-450, 150, ItemType.BOOST_RIGHT);
            AddItem(450, -150, ItemType.BOOST_LEFT);
            AddItem(450, 150, ItemType.BOOST_LEFT);

            AddItem(-1100, 500, ItemType.BOOST_LEFT);
            AddItem(-1100, -500, ItemType.BOOST_LEFT);
            AddItem(1100, 500, ItemType.BOOST_RIGHT);
            AddItem(1100, -500, ItemType.BOOST_RIGHT);

            // BOOST_UP and BOOST_DOWN at (0, ±1250) sit 50 inside the 1300 bounds.
            AddItem(0, 1250, ItemType.BOOST_UP);
            AddItem(0, -1250, ItemType.BOOST_DOWN);

            // The player starts at (0, 650).
            PlayerStart(0, 650);

            AddItem(475, -500, ItemType.BOOST_RIGHT);
            AddItem(450, 500, ItemType.BOOST_RIGHT);

            AddItem(-375, -875, ItemType.BOOST_UP);
            AddItem(375, -875, ItemType.BOOST_UP);
            AddItem(-375, 875, ItemType.BOOST_DOWN);
            AddItem(375, 875, ItemType.BOOST_DOWN);
        }

        /// <summary>
        /// Long narrow arena 5200 by 800, a chain of small circles, short boxes and corners of
        /// radius 75 repeated every 1200 units.
        /// </summary>
        public void Level26()
        {
            SetLevelSize(2600, 400, 200);

            AddBlockerCircle(0, -325, 75);
            AddBlockerCircle(-600, 150, 75);
            AddBlockerCircle(-1200, -325, 75);
            AddBlockerCircle(-600, -150, 75);
            AddBlockerCircle(600, 150, 75);
            AddBlockerCircle(600, -150, 75);
            AddBlockerCircle(-1800, -150, 75);
            AddBlockerCircle(-1200, 325, 75);
            AddBlockerCircle(-1800, 150, 75);
            AddBlockerCircle(0, 325, 75);
            // Tall boxes at y ±375 are stacked 50 beyond circles at y ±325.
            AddBlockerTall(-1200, -375, 75, 50);
            AddBlockerTall(0, -375, 75, 50);
            AddBlockerTall(1200, -375, 75, 50);
            AddBlockerTall(1200, 375, 75, 50);
            AddBlockerCircle(1200, 325, 75);
            AddBlockerCircle(1200, -325, 75);
            AddBlockerCircle(1800, -150, 75);
            AddBlockerCircle(1775, 150, 75);
            AddBlockerTall(0, 375, 75, 50);
            AddBlockerTall(-1200, 375, 75, 50);
            AddBlockerCornerUL(-1050, -325, 75);
            AddBlockerCornerUL(150, -325, 75);
            AddBlockerCornerUL(1350, -325, 75);
            AddBlockerCornerLL(1350, 325, 75);
            AddBlockerCornerLL(150, 325, 75);
            AddBlockerCornerLL(-1050, 325, 75);
            AddBlockerCornerUR(-1350, -325, 75);
            AddBlockerCornerUR(-150, -325, 75);
            AddBlockerCornerUR(1050, -325, 75);
            AddBlockerCornerLR(1050, 325, 75);
            AddBlockerCornerLR(-150, 325, 75);
            AddBlockerCornerLR(-1350, 325, 75);


            AddDotSemiCircleBottom(-1200, -325, 150, 9);
            // Lines at y ±325 run from x 1350 to 2400 on the right and -2350 to -1400 on the left;
            // the middle ones span 450 to either side of x ±600.
            AddDotLineWide(1875, -325, 525, 22);
            AddDotSemiCircleUp(-1200, 325, 150, 9);
            // Arcs of radius 125 at (±2400, ±200) and tall lines at x ±2525, 75 inside the side
            // bounds, close the dot paths at each end.
            AddDotArc90(-2400, -200, 125, 3, 4);
            AddDotArc90(-2400, 200, 125, 2, 4);
            AddDotSemiCircleUp(0, 325, 150, 9);
            AddDotSemiCircleUp(1200, 325, 150, 9);
            AddDotSemiCircleBottom(0, -325, 150, 9);
            AddDotSemiCircleBottom(1200, -325, 150, 9);
            AddDotLineWide(-1875, -325, 475, 20);
            AddDotLineWide(-1875, 325, 475, 20);
            AddDotLineWide(-600, 325, 450, 19);
            AddDotLineWide(-600, -325, 450, 19);
            AddDotLineTall(-2525, 0, 200, 9);
            AddDotLineWide(600, -325, 450, 19);
            AddDotLineWide(600, 325, 450, 19);
            AddDotLineWide(1875, 325, 525, 22);
            AddDotArc90(2400, -200, 125, 0, 4);
            AddDotArc90(2400, 200, 125, 1, 4);
            AddDotLineTall(2525, 0, 200, 9);
            AddItem(-2525, 0, ItemType.BOOST_RIGHT);
            AddItem(-1800, 0, ItemType.BOOST_RIGHT);
            // Warp 1 sits at x -1200 and warp 0 at x 1200, in the spaces between the stacked
            // circles.
            AddWarp(-1200, 0, 1);
            AddWarp(1200, 0, 0);
            AddItem(-150, -325, ItemType.BOOST_LEFT);
            AddItem(-1350, -325, ItemType.BOOST_LEFT);
            AddItem(-1350, 325, ItemType.BOOST_LEFT);
            AddItem(-150, 325, ItemType.BOOST_LEFT);
            AddItem(1800, 0, ItemType.BOOST_RIGHT);

            // The player starts at (2400, 0) near the right end.
            PlayerStart(2400, 0);

            AddItem(1050, -325, ItemType.BOOST_LEFT);
            AddItem(2400, -325, ItemType.BOOST_LEFT);
            AddItem(2400, 325, ItemType.BOOST_LEFT);
            AddItem(1050, 325, ItemType.BOOST_LEFT);

        }

        /// <summary>
        /// Arena 2800 by 2000 with circles along y 0, large circles of radius 350 at (0, ±700) and
        /// enemy circles around them.
        /// </summary>
        public void Level27()
        {
            SetLevelSize(1400, 1000, 700);

            AddBlockerCircle(550, 0, 150);
            AddBlockerCircle(-1050, 0, 200);
            AddBlockerCircle(-550, 0, 150);
            AddBlockerCircle(0, -700, 350);
            AddBlockerCircle(0, 700, 350);
            AddBlockerCircle(1050, 0, 200);

            AddBlockerEnemyCircle(-600, 700, 100);
            AddBlockerEnemyCircle(-600, -700, 100);
            AddBlockerEnemyCircle(600, -700, 100);
            AddBlockerCornerUR(-650, -700, 300);
            AddBlockerTall(0, -875, 350, 175);
            AddBlockerTall(0, 875, 350, 175);
            AddBlockerCornerUL(650, -700, 300);
            AddBlockerCornerLL(650, 700, 300);
            AddBlockerCornerLR(-650, 700, 300);
            AddBlockerEnemyCircle(600, 700, 100);

            // Semicircles around the enemy circles use 175 (100 + 75), those at x ±1050 use 275
            // (200 + 75) and those at x ±550 use 225 (150 + 75).
            AddDotSemiCircleUp(-600, -700, 175, 11);
            AddDotSemiCircleUp(600, -700, 175, 11);
            AddDotSemiCircleBottom(600, 700, 175, 11);
            AddDotSemiCircleBottom(-600, 700, 175, 11);
            AddDotSemiCircleUp(-1050, 0, 275, 15);
            AddDotSemiCircleBottom(-1050, 0, 275, 15);
            AddDotSemiCircleBottom(1050, 0, 275, 15);
            AddDotSemiCircleUp(1050, 0, 275, 15);

            AddDotSemiCircleUp(0, 700, 425, 23);
            AddDotSemiCircleBottom(0, -700, 425, 23);

            AddDotSemiCircleUp(550, 0, 225, 13);
            AddDotSemiCircleBottom(550, 0, 225, 13);

            // Tall lines at x ±775 span y 50 to 650 and -650 to -50, leaving a gap at y 0 where
            // the bubbles are placed.
            AddDotLineTall(-775, 350, 300, 13);
            AddDotLineTall(-775, -350, 300, 13);
            AddDotLineTall(775, -350, 300, 13);
            AddDotLineTall(775, 350, 300, 13);
            AddDotSemiCircleBottom(-550, 0, 225, 13);
            AddDotSemiCircleUp(-550, 0, 225, 13);

            PlayerStart(0, 0);

            // Power items at x ±1325 are 75 inside the side bounds, on the outer points of the
            // 275-radius rings around x ±1050.
            AddItem(1325, 0, ItemType.POWER);
            AddItem(-1325, 0, ItemType.POWER);

            AddItem(-775, 0, ItemType.BUBBLE);
            AddItem(775, 0, ItemType.BUBBLE);
        }

        /// <summary>
        /// Arena 2400 by 1600 with a plus-shaped blocker at the centre, circles at its arm ends and
        /// corners between the arms.
        /// </summary>
        public void Level28()
        {
            SetLevelSize(1200, 800, 200);

            // A tall and a wide box of 100 by 300 cross at the centre, and the circles of radius
            // 100 at ±300 cap their ends.
            AddBlockerTall(0, 0, 100, 300);
            AddBlockerWide(0, 0, 300, 100);
            AddBlockerCircle(-300, 0, 100);
            AddBlockerCircle(0, -300, 100);
            AddBlockerCircle(300, 0, 100);
            AddBlockerCircle(0, 300, 100);
            AddBlockerCornerUL(300, 300, 200);
            AddBlockerCornerLL(300, -300, 200);
            AddBlockerCornerLR(-300, -300, 200);
            AddBlockerCornerUR(-300, 300, 200);
            AddBlockerCircle(-900, 0, 100);
            AddBlockerCornerLL(-1000, -300, 200);
            AddBlockerCornerUL(-1000, 300, 200);
            AddBlockerCircle(950, -550, 150);
            AddBlockerCircle(950, 550, 150);
            AddBlockerWide(-1075, 0, 175, 100);
            AddBlockerEnemyCircle(1000, 0, 100);
            AddBlockerCircle(0, 600, 100);
            AddBlockerCircle(0, -600, 100);

            AddDotSemiCircleBottom(1000, 0, 150, 9);
            AddDotLineTall(-1150, -450, 100, 5);
            AddDotSemiCircleUp(1000, 0, 150, 9);
            AddDotArc90(-950, -350, 200, 2, 6);
            AddDotArc90(-950, 350, 200, 3, 6);
            // Lines at y ±750 span x -950 to 950; the tall line at x 1150 spans y -550 to 550,
            // with the power items placed on it at y ±400.
            AddDotLineWide(0, -750, 950, 39);
            AddDotLineWide(0, 750, 950, 39);
            AddDotArc90(-950, 550, 200, 2, 6);
            AddDotArc90(950, 550, 200, 1, 6);
            AddDotArc90(950, -550, 200, 0, 6);
            AddDotArc90(-950, -550, 200, 3, 6);
            AddDotLineTall(1150, 0, 550, 23);
            AddDotLineTall(-1150, 450, 100, 5);
            AddDotSemiCircleLeft(0, 600, 150, 9);
            AddDotSemiCircleRight(0, 600, 150, 9);
            AddDotSemiCircleLeft(0, -600, 150, 9);
            AddDotSemiCircleRight(0, -600, 150, 9);
            // Warp 0 at (-750, 0), warp 1 at (850, 0), and warps 2 and 3 at (0, ±450).
            AddWarp(-750, 0, 0);
            AddWarp(850, 0, 1);
            AddItem(300, -750, ItemType.BOOST_RIGHT);
            AddItem(300, 750, ItemType.BOOST_RIGHT);
            AddItem(1150, -550, ItemType.BOOST_DOWN);
            AddItem(1150, 550, ItemType.BOOST_UP);
            AddItem(-900, -150, ItemType.BOOST_LEFT);

            // The player starts at (-600, 0).
            PlayerStart(-600, 0);

            AddItem(-900, 150, ItemType.BOOST_LEFT);
            AddItem(-900, -750, ItemType.BOOST_RIGHT);
            AddItem(-900, 750, ItemType.BOOST_RIGHT);
            AddItem(1150, -400, ItemType.POWER);
            AddItem(1150, 400, ItemType.POWER);
            AddWarp(0, 450, 2);
            AddWarp(0, -450, 3);

        }

        /// <summary>
        /// Tall arena 1600 by 2600 with circles of radius 200 at (0, ±850) and at (±600, 0), and
        /// small circles and boxes near the corners.
        /// </summary>
        public void Level29()
        {
            SetLevelSize(800, 1300, 200);

            AddBlockerCircle(-600, 1100, 50);
            AddBlockerCircle(600, 1100, 50);

            AddBlockerCircle(600, -1100, 50);
            AddBlockerCircle(-600, -1100, 50);

            AddBlockerCircle(-600, -850, 50);
            AddBlockerCircle(600, -850, 50);

            AddBlockerCircle(600, 850, 50);
            AddBlockerCircle(-600, 850, 50);

            
            AddBlockerCircle(0, 850, 200);
            AddBlockerCircle(0, -850, 200);
            AddBlockerCircle(-600, 0, 200);
            AddBlockerCircle(600, 0, 200);
            AddBlockerWide(-725, 0, 125, 200);
            AddBlockerWide(725, 0, 125, 200);
            
            AddBlockerCornerUL(-600, 400, 200);
            AddBlockerCornerUR(600, 400, 200);
            AddBlockerCornerLR(600, -400, 200);
            AddBlockerCornerLL(-600, -400, 200);
            AddBlockerCircle(-200, 0, 50);
            AddBlockerCircle(200, 0, 50);

            AddBlockerTall(-600, -975, 50, 125);
            AddBlockerTall(600, -975, 50, 125);
            AddBlockerTall(600, 975, 50, 125);
            AddBlockerTall(-600, 975, 50, 125);

            // Half rings of radius 725 and 475 and full rings of radius 275 around (0, ±850).
            AddDotSemiCircleUp(0, 850, 725, 37);
            AddDotSemiCircleBottom(0, -850, 725, 37);

            AddDotSemiCircleBottom(0, -850, 475, 23);
            AddDotSemiCircleUp(0, 850, 475, 23);

            AddDotLineTall(-725, -975, 125, 6);
            AddDotLineTall(-475, -975, 125, 6);
            AddDotLineTall(475, -975, 125, 6);
            AddDotLineTall(725, -975, 125, 6);
            AddDotLineTall(725, 975, 125, 6);

            AddDotSemiCircleBottom(600, 1100, 125, 7);
            AddDotSemiCircleBottom(-600, 1100, 125, 7);
            
            AddDotLineTall(475, 975, 125, 6);
            AddDotLineTall(-475, 975, 125, 6);
            AddDotSemiCircleUp(-600, -1100, 125, 7);
            AddDotSemiCircleUp(600, -1100, 125, 7);
            AddDotLineTall(-725, 975, 125, 6);

            AddDotCircle(0, -850, 275, 28);
            AddDotCircle(0, 850, 275, 28);

            PlayerStart(0, 0);

            // Every item on the centre line sits on one of those curves: power at ±575 is 850 -
            // 275, the warps at ±375 are 850 - 475 and the bubbles at ±1125 are 850 + 275.
            AddItem(0, 575, ItemType.POWER);
            AddItem(0, -575, ItemType.POWER);

            AddItem(0, -1125, ItemType.BUBBLE);
            AddItem(0, 1125, ItemType.BUBBLE);

            AddWarp(0, 375, 2);
            AddWarp(0, -375, 3);

        }

        /// <summary>
        /// Arena 4000 by 2200, a bonus round but not a super round, with blocker columns at x ±900
        /// and ±1800 and enemy circles at (±200, ±600).
        /// </summary>
        public void Level30()
        {
            SetLevelSize(2000, 1100, 200);

            AddBlockerCircle(-900, -600, 100);
            AddBlockerCircle(-900, 0, 100);
            AddBlockerWide(-1475, 0, 575, 100);
            AddBlockerWide(1475, 0, 575, 100);
            AddBlockerCircle(900, -600, 100);
            AddBlockerCircle(900, 0, 100);

            // Corners come in stacked pairs at the same x, such as LOWER_LEFT and UPPER_LEFT both
            // at (-1800, -300).
            AddBlockerCornerUL(-1800, 300, 200);
            AddBlockerCornerLL(-1800, -300, 200);
            AddBlockerCornerUR(1800, 300, 200);
            AddBlockerCornerLR(1800, -300, 200);
            AddBlockerCornerLL(-1800, -900, 200);
            AddBlockerCornerUL(-1800, -300, 200);

            AddBlockerWide(-1925, -600, 125, 100);
            AddBlockerCircle(-1800, -600, 100);
            AddBlockerCircle(1800, -600, 100);
            AddBlockerWide(-1925, 600, 125, 100);
            AddBlockerWide(1925, 600, 125, 100);

            AddBlockerWide(1925, -600, 125, 100);
            AddBlockerCircle(1800, 600, 100);
            AddBlockerCircle(-1800, 600, 100);

            AddBlockerCornerUL(-1800, 900, 200);
            AddBlockerCornerLL(-1800, 300, 200);
            AddBlockerCornerLR(1800, 300, 200);
            AddBlockerCornerUR(1800, 900, 200);
            AddBlockerCornerUR(1800, -300, 200);
            AddBlockerCornerLR(1800, -900, 200);

            AddBlockerEnemyCircle(-200, -600, 100);
            AddBlockerCircle(-900, 600, 100);
            AddBlockerEnemyCircle(200, -600, 100);
            AddBlockerCircle(900, 600, 100);
            AddBlockerEnemyCircle(-200, 600, 100);
            AddBlockerEnemyCircle(200, 600, 100);

            // Semicircles of radius 150 (100 + 50) face each other around the enemy circles and
            // wrap the outer corner points.
            AddDotSemiCircleRight(-200, -600, 150, 9);
            AddDotSemiCircleLeft(200, -600, 150, 9);
            AddDotSemiCircleLeft(200, 600, 150, 9);
            AddDotSemiCircleRight(-200, 600, 150, 9);

            AddDotSemiCircleLeft(-1800, 300, 150, 9);
            AddDotSemiCircleLeft(-1800, -900, 150, 9);

            AddDotSemiCircleLeft(-1800, -300, 150, 9);
            AddDotSemiCircleLeft(-1800, 900, 150, 9);

            AddDotSemiCircleRight(1800, 300, 150, 9);
            AddDotSemiCircleRight(1800, 900, 150, 9);
            AddDotSemiCircleRight(1800, -300, 150, 9);
            AddDotSemiCircleRight(1800, -900, 150, 9);

            // Lines at y ±150 span x 900 to 1800 on each side; those at y ±1050 sit 50 inside the
            // vertical bounds.
            AddDotLineWide(-1350, -150, 450, 19);
            AddDotLineWide(-1350, 150, 450, 19);
            AddDotLineWide(1350, 150, 450, 19);
            AddDotLineWide(1350, -150, 450, 19);

            AddDotLineWide(550, -450, 350, 15);
            AddDotLineWide(550, -750, 350, 15);

            AddDotLineWide(-550, -750, 350, 15);
            AddDotLineWide(-550, -450, 350, 15);
            AddDotLineWide(-550, 450, 350, 15);
            AddDotLineWide(-550, 750, 350, 15);
            AddDotLineWide(550, 750, 350, 15);
            AddDotLineWide(550, 450, 350, 15);

            AddDotLineWide(500, 1050, 350, 15);
            AddDotLineWide(-500, 1050, 350, 15);
            AddDotLineWide(-500, -1050, 350, 15);
            AddDotLineWide(500, -1050, 350, 15);
            AddDotLineWide(1350, -1050, 450, 19);
            AddDotLineWide(1350, 1050, 450, 19);
            AddDotLineWide(-1350, 1050, 450, 19);
            AddDotLineWide(-1350, -1050, 450, 19);

            // The player starts at the centre between BOOST_RIGHT at x 100 and BOOST_LEFT at x
            // -100.
            PlayerStart(0, 0);

            AddItem(-900, -150, ItemType.BOOST_LEFT);
            AddItem(-900, 150, ItemType.BOOST_LEFT);
            AddItem(900, -150, ItemType.BOOST_RIGHT);
            AddItem(900, 150, ItemType.BOOST_RIGHT);
            AddItem(100, 0, ItemType.BOOST_RIGHT);
            AddItem(-100, 0, ItemType.BOOST_LEFT);
            AddItem(-1800, -150, ItemType.BOOST_LEFT);
            AddItem(-1800, 150, ItemType.BOOST_LEFT);
            AddItem(1800, -150, ItemType.BOOST_RIGHT);
            AddItem(1800, 150, ItemType.BOOST_RIGHT);
            AddItem(1800, 750, ItemType.BOOST_RIGHT);
            AddItem(900, 450, ItemType.BOOST_RIGHT);
            AddItem(-900, 750, ItemType.BOOST_RIGHT);
            AddItem(-1800, 450, ItemType.BOOST_RIGHT);
            AddItem(-1800, -450, ItemType.BOOST_RIGHT);
            AddItem(-900, -750, ItemType.BOOST_RIGHT);
            AddItem(900, -450, ItemType.BOOST_RIGHT);
            AddItem(1800, -750, ItemType.BOOST_RIGHT);
            AddItem(-1800, -1050, ItemType.BOOST_RIGHT);
            AddItem(-900, -1050, ItemType.BOOST_RIGHT);
            AddItem(-900, 1050, ItemType.BOOST_RIGHT);
            AddItem(-1800, 1050, ItemType.BOOST_RIGHT);
            AddItem(-900, 450, ItemType.BOOST_LEFT);
            AddItem(-1800, 750, ItemType.BOOST_LEFT);
            AddItem(900, 750, ItemType.BOOST_LEFT);
            AddItem(900, 1050, ItemType.BOOST_LEFT);
            AddItem(1800, 1050, ItemType.BOOST_LEFT);
            AddItem(1800, 450, ItemType.BOOST_LEFT);
            AddItem(1800, -450, ItemType.BOOST_LEFT);
            AddItem(1800, -1050, ItemType.BOOST_LEFT);
            AddItem(900, -1050, ItemType.BOOST_LEFT);
            AddItem(900, -750, ItemType.BOOST_LEFT);
            AddItem(-900, -450, ItemType.BOOST_LEFT);
            AddItem(-1800, -750, ItemType.BOOST_LEFT);
            // Four vertical boosts at x ±100 sit on the y ±1050 lines.
            AddItem(-100, -1050, ItemType.BOOST_DOWN);
            AddItem(100, -1050, ItemType.BOOST_DOWN);
            AddItem(-100, 1050, ItemType.BOOST_UP);
            AddItem(100, 1050, ItemType.BOOST_UP);
        }

        /// <summary>
        /// First super round: square arena 2000 by 2000 with large circles at x ±600, large corners
        /// and a decorative centre circle.
        /// </summary>
        public void Level31()
        {
            SetLevelSize(1000, 1000, 200);

            AddBlockerDecoCircle(0, 0, 75);

            AddBlockerCornerLL(-600, -700, 400);
            AddBlockerCornerUL(-600, 700, 400);
            AddBlockerCircle(-600, 0, 300);
            AddBlockerCornerUR(600, 700, 400);
            AddBlockerCircle(600, 0, 300);
            AddBlockerCornerLR(600, -700, 400);
            AddBlockerWide(-825, 0, 225, 300);
            AddBlockerWide(825, 0, 225, 300);

            // Arcs of radius 325 go around the corners at (±600, ±700) and arcs of radius 225
            // around (±700, ±700), where the black holes are placed.
            AddDotArc90(600, -700, 325, 1, 10);
            AddDotArc90(-700, -700, 225, 3, 7);
            AddDotArc90(700, -700, 225, 0, 7);
            AddDotArc90(700, 700, 225, 1, 7);
            AddDotArc90(-700, 700, 225, 2, 7);
            AddDotArc90(-600, 700, 325, 3, 10);
            AddDotArc90(-600, -700, 325, 2, 10);
            AddDotArc90(600, 700, 325, 0, 10);
            // Lines at y ±925 span x -650 to 650, 75 inside the bounds.
            AddDotLineWide(0, -925, 650, 27);
            AddDotLineWide(0, 925, 650, 27);
            // Semicircles of radius 375 (300 + 75) around the circles at x ±600 face the centre.
            AddDotSemiCircleLeft(600, 0, 375, 25);
            AddDotSemiCircleRight(-600, 0, 375, 25);
            PlayerStart(0, 0);

            AddItem(-700, -700, ItemType.BLACK_HOLE);
            AddItem(700, -700, ItemType.BLACK_HOLE);
            AddItem(700, 700, ItemType.BLACK_HOLE);
            AddItem(-700, 700, ItemType.BLACK_HOLE);
        }

        /// <summary>
        /// Arena 2200 by 2400 with circles of radius 175 across y 400 and y -700 and a closed
        /// arrangement of circles, boxes and corners near y 1100.
        /// </summary>
        public void Level32()
        {
            SetLevelSize(1100, 1200, 500);

            AddBlockerCircle(250, -700, 175);
            AddBlockerCircle(750, 400, 175);
            AddBlockerCircle(-250, -700, 175);
            AddBlockerCircle(-750, 400, 175);

            AddBlockerCircle(-250, 400, 175);
            AddBlockerCircle(250, 400, 175);

            AddBlockerCircle(-300, 1100, 200);
            AddBlockerCircle(300, 1100, 200);

            AddBlockerWide(-700, 1075, 400, 175);
            AddBlockerWide(700, 1075, 400, 175);

            AddBlockerTall(625, 1175, 525, 75);
            AddBlockerTall(-625, 1175, 525, 75);

            AddBlockerCornerLR(0, 1100, 100);
            AddBlockerCornerLL(0, 1100, 100);
            AddBlockerCornerLL(-600, 400, 500);
            AddBlockerCornerLR(600, 400, 500);

            // Five tall lines at x 0, ±500 and ±1000 span y -700 to 400, which is -150 ± 550.
            AddDotLineTall(0, -150, 550, 23);
            AddDotLineTall(-500, -150, 550, 23);
            AddDotLineTall(500, -150, 550, 23);
            AddDotLineTall(1000, -150, 550, 23);
            AddDotLineTall(-1000, -150, 550, 23);

            AddDotSemiCircleBottom(-250, 400, 250, 17);
            AddDotSemiCircleBottom(250, 400, 250, 17);

            // Up halves of radius 250 surround (±750, -700), the points where the black holes are
            // placed.
            AddDotSemiCircleUp(750, -700, 250, 17);
            AddDotSemiCircleUp(-750, -700, 250, 17);

            AddDotLineWide(-450, 800, 150, 7);
            AddDotLineWide(450, 800, 150, 7);

            AddDotArc90(-300, 1100, 300, 0, 9);
            AddDotArc90(300, 1100, 300, 3, 9);
            AddDotArc90(600, 400, 400, 1f, 11);
            AddDotArc90(-600, 400, 400, 2, 11);

            // The player starts at (0, -900) with a power item 100 further toward arena_top; warps
            // 2 and 3 sit at (0, ±1100).
            PlayerStart(0, -900);

            AddWarp(0, 1100, 2);
            AddWarp(0, -1100, 3);

            AddItem(-750, -700, ItemType.BLACK_HOLE);
            AddItem(750, -700, ItemType.BLACK_HOLE);

            AddItem(-500, 400, ItemType.BOOST_UP);
            AddItem(500, 400, ItemType.BOOST_UP);

            AddItem(0, -700, ItemType.BOOST_DOWN);
            AddItem(-1000, -700, ItemType.BOOST_DOWN);
            AddItem(1000, -700, ItemType.BOOST_DOWN);

            AddItem(0, -1000, ItemType.POWER);
        }

        /// <summary>
        /// Arena 4000 by 2600 with large box and circle groups toward arena_top and arena_bottom
        /// and large corners at (±1400, ±700).
        /// </summary>
        public void Level33()
        {
            SetLevelSize(2000, 1300, 600);

            AddBlockerCornerUL(1400, -700, 600);
            AddBlockerCircle(-550, 450, 250);
            AddBlockerCircle(550, 450, 250);
            AddBlockerTall(0, 950, 800, 500);
            AddBlockerCircle(-1150, 450, 250);
            AddBlockerCircle(1150, 450, 250);
            AddBlockerWide(0, 825, 550, 625);
            AddBlockerCircle(550, -450, 250);
            AddBlockerCornerLR(-1400, 700, 600);
            AddBlockerCornerLL(1400, 700, 600);
            AddBlockerWide(0, -825, 550, 625);
            AddBlockerTall(0, -950, 800, 500);
            AddBlockerCircle(-550, -450, 250);
            AddBlockerCornerUR(-1400, -700, 600);

            // Dots mostly follow the circles of radius 250 at radius 300 (250 + 50) and the
            // corners at radius 550.
            AddDotSemiCircleRight(1150, 450, 300, 17);
            
            AddDotArc90(-550, -450, 300, 2, 9);
            AddDotSemiCircleUp(1400, -700, 550, 31);
            AddDotLineWide(-1000, 750, 100, 5);
            AddDotLineTall(1950, -150, 550, 23);
            AddDotSemiCircleLeft(-1150, 450, 300, 17);
            AddDotSemiCircleUp(-1400, -700, 550, 31);
            AddDotLineWide(1000, 750, 100, 5);
            AddDotLineTall(-1950, -150, 550, 23);
            // The centre lines span x -500 to 500 at y -150 and -1100 to 1100 at y 150; a
            // BOOST_LEFT sits on each.
            AddDotLineWide(0, -150, 500, 21);
            AddDotLineWide(0, 150, 1100, 45);

            AddDotSemiCircleBottom(1700, 450, 250, 15);

            AddDotArc90(550, -450, 300, 1, 9);

            AddDotLineTall(-850, -575, 75, 4);
            AddDotLineTall(850, -575, 75, 4);

            PlayerStart(0, 0);

            AddItem(1950, 450, ItemType.BOOST_UP);
            AddItem(-1400, 1250, ItemType.BOOST_RIGHT);
            AddItem(0, 150, ItemType.BOOST_LEFT);
            AddItem(0, -150, ItemType.BOOST_LEFT);

            // Warps 0 and 1 at (±850, 750); the black holes at (±1700, 450) lie at the centre of
            // the Bottom half of radius 250 at (1700, 450) and at its mirror point.
            AddWarp(-850, 750, 0);
            AddWarp(850, 750, 1);
            
            AddItem(-850, -450, ItemType.BOOST_UP);
            AddItem(1700, 450, ItemType.BLACK_HOLE);
            AddItem(-850, 450, ItemType.POWER);
            AddItem(-1950, -700, ItemType.BOOST_DOWN);
            AddItem(-1950, 450, ItemType.BOOST_DOWN);
            AddItem(1400, -1250, ItemType.BOOST_LEFT);
            AddItem(850, 450, ItemType.POWER);
            AddItem(-1700, 450, ItemType.BLACK_HOLE);
        }

        /// <summary>
        /// Arena 3200 by 2400 with four enemy circles of radius 200 along y 0 at x ±600 and ±1200,
        /// and circles and corners along y ±800.
        /// </summary>
        public void Level34()
        {
            SetLevelSize(1600, 1200, 400);

            AddBlockerEnemyCircle(1200, 0, 200);
            AddBlockerCircle(1200, -800, 200);
            AddBlockerCornerUR(0, -800, 400);
            AddBlockerTall(600, -1025, 200, 225);
            AddBlockerCircle(600, -800, 200);
            AddBlockerCornerUL(1200, -800, 400);
            AddBlockerEnemyCircle(-1200, 0, 200);
            AddBlockerCornerLL(1200, 800, 400);
            AddBlockerCornerLL(0, 800, 400);
            AddBlockerCircle(-1200, -800, 200);
            AddBlockerCircle(1200, 800, 200);
            AddBlockerCircle(-1200, 800, 200);
            AddBlockerCircle(-600, -800, 200);
            AddBlockerCornerLR(0, 800, 400);
            AddBlockerCornerLR(-1200, 800, 400);
            AddBlockerCircle(-600, 800, 200);
            AddBlockerCircle(600, 800, 200);
            AddBlockerTall(600, 1025, 200, 225);
            AddBlockerEnemyCircle(-600, 0, 200);
            AddBlockerTall(-600, -1025, 200, 225);
            AddBlockerTall(-600, 1025, 200, 225);
            AddBlockerCornerUL(0, -800, 400);
            AddBlockerCornerUR(-1200, -800, 400);
            AddBlockerEnemyCircle(600, 0, 200);

            // Semicircles of radius 300 (200 + 100) around the circles along y ±800.
            AddDotSemiCircleBottom(0, 800, 300, 17);
            AddDotSemiCircleUp(-1200, -800, 300, 17);
            AddDotSemiCircleBottom(-1200, 800, 300, 17);
            AddDotSemiCircleBottom(1200, 800, 300, 17);
            AddDotSemiCircleUp(1200, -800, 300, 17);
            AddDotSemiCircleUp(0, -800, 300, 17);

            AddDotSemiCircleBottom(-600, -800, 300, 17);
            AddDotSemiCircleBottom(600, -800, 300, 17);
            AddDotSemiCircleUp(600, 800, 300, 17);
            AddDotSemiCircleUp(-600, 800, 300, 17);

            // Tall lines at x ±1500 span y 350 to 750 and -750 to -350.
            AddDotLineTall(-1500, 550, 200, 9);
            AddDotLineTall(-1500, -550, 200, 9);
            AddDotLineTall(1500, -550, 200, 9);
            AddDotLineTall(1500, 550, 200, 9);

            // The player starts at (0, 50), between BOOST_UP items at x ±200.
            PlayerStart(0, 50);

            // The black holes at (±1500, 0) and (0, ±800) share positions with the warps added
            // later, so each warp's RemoveOverlapping call sees the black hole already at its
            // point.
            AddItem(1500, 0, ItemType.BLACK_HOLE);
            AddItem(-1500, 0, ItemType.BLACK_HOLE);

            AddItem(200, 0, ItemType.BOOST_UP);
            AddItem(-200, 0, ItemType.BOOST_UP);

            AddItem(-1500, -300, ItemType.BOOST_DOWN);
            AddItem(0, -800, ItemType.BLACK_HOLE);
            AddItem(0, 800, ItemType.BLACK_HOLE);

            AddWarp(0, -800, 2);
            AddWarp(0, 800, 3);

            AddItem(-1500, 300, ItemType.BOOST_DOWN);
            AddItem(1500, -300, ItemType.BOOST_DOWN);
            AddItem(1500, 300, ItemType.BOOST_DOWN);

            AddItem(-900, -800, ItemType.BOOST_UP);

            AddWarp(-1500, 0, 0);
            AddWarp(1500, 0, 1);

            AddItem(0, 1100, ItemType.POWER);
            AddItem(900, -800, ItemType.BOOST_UP);
        }

        /// <summary>
        /// Largest arena, 4800 by 3000, with enemy circles of radius 300 along y 0 and smaller ones
        /// on the centre column, decorative circles at (±800, ±1000) and circles at (±1700, ±700).
        /// </summary>
        public void Level35()
        {
            SetLevelSize(2400, 1500, 800);

            AddBlockerCircle(-1700, -700, 200);

            AddBlockerEnemyCircle(-1600, 0, 300);
            AddBlockerEnemyCircle(1600, 0, 300);
            AddBlockerEnemyCircle(800, 0, 300);
            AddBlockerEnemyCircle(-800, 0, 300);

            AddBlockerEnemyCircle(-2200, 0, 100);
            AddBlockerEnemyCircle(2200, 0, 100);
            AddBlockerEnemyCircle(0, -800, 100);
            AddBlockerEnemyCircle(0, -1200, 100);
            AddBlockerEnemyCircle(0, 800, 100);
            AddBlockerEnemyCircle(0, 1200, 100);

            AddBlockerCircle(1700, -700, 200);
            AddBlockerDecoCircle(800, 1000, 300);
            AddBlockerCircle(1700, 700, 200);
            AddBlockerCircle(-1700, 700, 200);

            AddBlockerDecoCircle(800, -1000, 300);
            AddBlockerDecoCircle(-800, 1000, 300);
            AddBlockerDecoCircle(-800, -1000, 300);

            // Lines at y -600, -1000 and -1400 span about x -850 to 850; the boost items at (±850,
            // y) on those rows sit at or just past their ends.
            AddDotLineWide(0, -1000, 800, 33);
            AddDotLineWide(0, -600, 850, 35);
            AddDotLineWide(0, -1400, 800, 33);

            AddDotLineTall(-1200, 0, 300, 13);
            // A 40-dot ring of radius 400 around the centre, where a black hole is placed; the
            // other two black holes sit on the tall lines at x ±2000.
            AddDotCircle(0, 0, 400, 40);

            AddDotLineWide(0, 600, 850, 35);
            AddDotLineWide(0, 1400, 800, 33);
            AddDotLineTall(1200, 0, 300, 13);
            AddDotLineWide(-475, 1000, 325, 14);

            // Arcs of radius 300 around the circles at (±1700, ±700) and around (±900, ±300).
            AddDotArc90(-1700, 700, 300, 2, 10);
            AddDotArc90(-1700, -700, 300, 3, 10);
            AddDotArc90(1700, -700, 300, 0, 10);
            AddDotArc90(1700, 700, 300, 1, 10);
            AddDotArc90(-900, -300, 300, 3, 10);
            AddDotArc90(900, -300, 300, 0, 10);
            AddDotArc90(900, 300, 300, 1, 10);
            AddDotArc90(-900, 300, 300, 2, 10);
            AddDotLineTall(-2000, 0, 700, 29);
            AddDotLineTall(2000, 0, 700, 29);
            AddDotLineWide(-1300, 1000, 400, 17);
            AddDotLineWide(1300, -1000, 400, 17);

            // The player starts at (0, 1000) on the centre column, with a BOOST_LEFT 100 to its
            // left.
            PlayerStart(0, 1000);

            AddItem(-2000, 0, ItemType.BLACK_HOLE);
            AddItem(-850, -1000, ItemType.BOOST_RIGHT);
            AddItem(850, -1000, ItemType.BOOST_RIGHT);

            AddItem(0, 0, ItemType.BLACK_HOLE);

            AddItem(2000, 0, ItemType.BLACK_HOLE);
            AddItem(-850, -1400, ItemType.BOOST_RIGHT);
            AddItem(850, -1400, ItemType.BOOST_RIGHT);
            AddItem(-850, -600, ItemType.BOOST_RIGHT);

            AddItem(-100, 1000, ItemType.BOOST_LEFT);
            AddItem(-850, 1400, ItemType.BOOST_LEFT);
            AddItem(850, 1400, ItemType.BOOST_LEFT);
            AddItem(850, 600, ItemType.BOOST_LEFT);
            AddItem(-850, 1000, ItemType.BOOST_LEFT);
            AddItem(-1700, -1000, ItemType.BOOST_RIGHT);
            AddItem(-2000, 700, ItemType.BOOST_UP);
            AddItem(2000, -700, ItemType.BOOST_DOWN);
            AddItem(1700, 1000, ItemType.BOOST_LEFT);

        }

        public void Level36()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level37()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level38()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level39()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level40()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level41()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level42()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level43()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level44()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level45()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level46()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level47()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level48()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level49()
        {
            SetLevelSize(800f, 600f, 200f);
        }

        public void Level50()
        {
            SetLevelSize(800f, 600f, 200f);
        }
        
        /// <summary>
        /// x and y are half-extents from ARENA_CENTER, so the arena is twice each value: (800, 500,
        /// 500) gives width 1600 and height 1000, left and right at centre X ∓ 800, top and bottom
        /// at centre Y ∓ 500. Top is the centre minus y, so negative y offsets in the helpers lie
        /// toward arena_top. corner is stored unchanged in arena_corner. Every level method calls
        /// this first, so bounds and camera are set before the level's objects are created.
        /// </summary>
        public void SetLevelSize(float x, float y, float corner)
        {
            global.arena_width = x * 2.0f;
            global.arena_height = y * 2.0f;

            global.arena_left = Global.ARENA_CENTER.X - x;
            global.arena_right = Global.ARENA_CENTER.X + x;
            global.arena_top = Global.ARENA_CENTER.Y - y;
            global.arena_bottom = Global.ARENA_CENTER.Y + y;
            global.arena_corner = corner;
            // The camera's minimum and maximum come from the bounds just assigned, so these lines
            // must follow the four assignments above; moved earlier, they would read the previous
            // level's bounds.
            Vector2 arena_min = new Vector2(global.arena_left, global.arena_top);
            Vector2 arena_max = new Vector2(global.arena_right, global.arena_bottom);
            global.camera.InitializeCamera(Global.ARENA_CENTER, Global.SCREEN_CENTER * 0.5f, arena_min, arena_max, Global.SCREEN_CENTER, 0.9f);       
        
        }

        public void PlayerStart(float x, float y)
        {
            // Converts the offset like the Add helpers: (0, -850) becomes ARENA_CENTER moved 850
            // toward arena_top. Unlike items, no RemoveOverlapping call is made here.
            global.player_manager.CreatePlayers(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y);            
        }

        public void AddWarp(float x, float y, int id)
        {
            // The warp is created and run through RemoveOverlapping before its id is written, so
            // this relies on index i still naming the warp afterwards. Shown levels use ids 0 and
            // 1 or 2 and 3, each placed as a pair.
            int i = global.item_manager.CreateItem(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, ItemType.WARP);
            global.item_manager.RemoveOverlapping(i);
            global.item_manager.item[i].level = id;
        }

        public void AddItem(float x, float y, ItemType it)
        {
            // RemoveOverlapping gets the new item's index right after creation, so it can only act
            // on what already exists; the level methods add items and warps after their dots, and
            // moving an item call earlier changes what it is checked against.
            int i = global.item_manager.CreateItem(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, it);
            global.item_manager.RemoveOverlapping(i);
        }

        public void AddLevelSelect(float x, float y, int level)
        {
            // Unlike AddItem and AddWarp, a tile skips RemoveOverlapping; its level field holds 1
            // to 35, Global.LEVEL_CREDITS or Global.LEVEL_HELP as LevelSelect passes them.
            int i = global.item_manager.CreateItem(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, ItemType.SELECT_LEVEL);
            global.item_manager.item[i].level = level;
        }
        
        public void AddBlockerDecoCircle(float x, float y, float radius)
        {
            global.blocker_manager.CreateDecoBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius);
        }

        public void AddBlockerDecoBox(float x, float y, float w, float h)
        {
            global.blocker_manager.CreateDecoBoxBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, w, h);
        }

        public void AddBlockerCircle(float x, float y, float radius)
        {
            // Plain circular blocker; the trailing 0 is passed as-is. Dot paths around these
            // circles usually lie at radius + 75 or + 50, such as 225 around 150.
            global.blocker_manager.CreateBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, 0);
        }

        public void AddBlockerEnemyCircle(float x, float y, float radius)
        {
            // Same arguments as AddBlockerCircle, but the blocker comes from CreateEnemyBlocker.
            global.blocker_manager.CreateEnemyBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, 0);
        }

        /// <summary>
        /// The four corner helpers differ only in the CornerType passed. Levels often pair two
        /// types at one point, as Level11 does with LOWER_LEFT and LOWER_RIGHT at (0, -200), radius
        /// 800.
        /// </summary>
        public void AddBlockerCornerUL(float x, float y, float radius)
        {
            global.blocker_manager.CreateCornerBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, CornerType.UPPER_LEFT);
        }

        public void AddBlockerCornerUR(float x, float y, float radius)
        {
            global.blocker_manager.CreateCornerBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, CornerType.UPPER_RIGHT);
        }

        public void AddBlockerCornerLL(float x, float y, float radius)
        {
            global.blocker_manager.CreateCornerBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, CornerType.LOWER_LEFT);
        }

        public void AddBlockerCornerLR(float x, float y, float radius)
        {
            global.blocker_manager.CreateCornerBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, CornerType.LOWER_RIGHT);
        }

        public void AddBlockerWide(float x, float y, float w, float h)
        {
            // w and h go to CreateBoxBlocker unchanged; AddBlockerWide passes true and
            // AddBlockerTall false, the only difference. Levels often use a box to bridge two
            // equal circles, centring it between them with one size equal to half their gap.
            global.blocker_manager.CreateBoxBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, w, h, true);
        }

        public void AddBlockerTall(float x, float y, float w, float h)
        {
            global.blocker_manager.CreateBoxBlocker(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, w, h, false);
        }
        
        public void AddDotLineWide(float x, float y, float w, int dots)
        {
            // w is a half-length: the line runs from x - w to x + w at height y, so (0, -225, 300,
            // 13) spans -300 to 300. Most calls use dots = 2w / 50 + 1, e.g. w 300 gives 13 and w
            // 525 gives 22.
            global.SpawnDotLine(Global.ARENA_CENTER + Vector2.UnitX * (x - w) + Vector2.UnitY * y, Global.ARENA_CENTER + Vector2.UnitX * (x + w)+ Vector2.UnitY * y, dots);
        }

        public void AddDotLineTall(float x, float y, float h, int dots)
        {
            // Vertical twin of AddDotLineWide: h is the half-length, so (-625, 0, 250, 11) runs
            // from y -250 to 250.
            global.SpawnDotLine(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * (y - h), Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * (y + h), dots);
        }

        public void AddDotCircle(float x, float y, float radius, int dots)
        {
            // Full ring; counts are set per call, such as 20, 24 and 28 for radii 250, 300 and 350
            // in Level17.
            global.SpawnDotCircle(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, dots);
        }

        public void AddDotSemiCircleLeft(float x, float y, float radius, int dots)
        {
            // Each semicircle helper passes SpawnDotArc a half-turn range in radians: Left uses Pi
            // to 2Pi and Right 0 to Pi.
            global.SpawnDotArc(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, MathHelper.Pi , 2 * MathHelper.Pi, dots);
        }

        public void AddDotSemiCircleRight(float x, float y, float radius, int dots)
        {
            global.SpawnDotArc(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, 0, MathHelper.Pi, dots);
        }

        public void AddDotSemiCircleUp(float x, float y, float radius, int dots)
        {
            // 3Pi/2 to 5Pi/2 covers the half turn from 3Pi/2 through 0 to Pi/2, written past 2Pi
            // so the end angle stays above the start.
            global.SpawnDotArc(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, 3 * MathHelper.Pi / 2, 5 * MathHelper.Pi / 2, dots);
        }

        public void AddDotSemiCircleBottom(float x, float y, float radius, int dots)
        {
            // Pi/2 to 3Pi/2 is the complement of Up, so Up and Bottom with the same centre and
            // radius make a full ring, as Level04 does with 15 + 15 dots at radius 275.
            global.SpawnDotArc(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, MathHelper.Pi / 2, 3 * MathHelper.Pi / 2, dots);
        }

        public void AddDotArc90(float x, float y, float radius, float start_angle, int dots)
        {
            // start_angle is a quarter index: the arc covers Pi/2 * q to Pi/2 * (q + 1), so q = 3
            // gives 3Pi/2 to 2Pi. Levels pass 0 to 3; a fractional q would shift the arc by part
            // of a quarter.
            global.SpawnDotArc(Global.ARENA_CENTER + Vector2.UnitX * x + Vector2.UnitY * y, radius, MathHelper.Pi / 2 * start_angle, MathHelper.Pi / 2 * (start_angle + 1), dots);
        }
        
        public void AddDotSingle(float x, float y)
        {
            // A lone dot is an ordinary DOT item, so it passes through AddItem's RemoveOverlapping
            // call rather than Global's dot spawners.
            AddItem(x, y, ItemType.DOT);
        }
    }
}
