/*
 * Loads a Tiled .tmx map from the Maps folder into a playable level and draws its tile layers. The
 * constructor calls populateLevel. populateLevel resets Game1's Show_* display flags, HUD and
 * darkness values, then hands fixed-index children of the map element to one loader each:
 * loadSpriteLayer for five tile layers, loadCollisionLayer for the collision grid, then
 * loadAnimations, loadLights, loadLevelObjects and loadEnemies for the object groups.
 * populateUsingGrid then turns marker cells and named animations into enemies, pickups, weather
 * objects, shadows, lights and emitters, and builds Coll_Anims from collidable animations.
 * Afterwards DrawTiles culls and draws the five layers, and ChangeAnimTile cycles animated tile
 * ids in place.
 */
namespace BlossomTales2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using System.Globalization;

    /// <summary>
    /// A class for loading and creating levels / maps using the Tiled map editor.
    /// </summary>
    public class Level
    {
        /// <summary>
        /// Tile layers are jagged arrays indexed [row][column][k], as filled by loadSpriteLayer.
        /// Slot k 0 holds the tile id with flip flags removed, and slots 1 to 3 hold the
        /// horizontal, vertical and diagonal flip bits as 0 or 1. DrawTiles draws Grid_1 to Grid_3
        /// at the constant depths 1, 2 and 3, sorts Grid_4 by row, and draws Grid_5 at a depth past
        /// the bottom row of the map.
        /// </summary>
        public int[][][] Grid_1;
        public int[][][] Grid_2;
        public int[][][] Grid_3;
        public int[][][] Grid_4;
        public int[][][] Grid_5;
        /// <summary>
        /// Map file name. populateLevel appends ".tmx" when it is missing. Many spawn rules below
        /// test this string with Contains, so substrings such as "jungles-", "morkla" or
        /// "overworld-" in a file name change which enemies, items and effects are generated.
        /// </summary>
        public string Name;
        /// <summary>
        /// These four lists are cleared at the start of populateLevel and filled by the loaders.
        /// populateUsingGrid then appends generated entries to them, many of which are marked
        /// SaveToMap or saveToMap false.
        /// </summary>
        public List<Enemy> Enemies = new List<Enemy>();
        public List<LevelObject> LevelObjects = new List<LevelObject>();
        public List<Light> Lights = new List<Light>();
        public List<AnimTile> Animations = new List<AnimTile>();
        /// <summary>
        /// World-space collision rectangles, one for each Animations entry whose collidable flag is
        /// set. They are rebuilt at the very end of populateUsingGrid from the position plus four
        /// times the offset, with collWidth and collHeight also scaled by 4.
        /// </summary>
        public List<Rectangle> Coll_Anims = new List<Rectangle>();
        /// <summary>
        /// Width is the column count and Height the row count of Grid_Collision. Both are set right
        /// after the collision layer loads. Each cell is 64 world units, so the map spans Width*64
        /// units on X and Height*64 units on Z.
        /// </summary>
        public int Width;
        public int Height;
        /// <summary>
        /// Collision codes indexed [row, column]. The 2 by 2 array is only a starting value;
        /// loadCollisionLayer replaces it. loadLevelObjects and populateUsingGrid later rewrite
        /// some cells. For example, swarm marker cells are cleared to 0, slope codes 11 to 14
        /// become 2 or 4, and rope ladders and break-away platforms write their own codes.
        /// </summary>
        public int[,] Grid_Collision = new int[2, 2];
        /// <summary>
        /// Declaration order matters. The ZONE map property is cast straight from an int, so 0 is
        /// overworld and 4 is labyrinth, and populateUsingGrid compares (int)Zone with 0.
        /// </summary>
        public enum Zones { overworld, jungles, canyons, darklands, labyrinth };
        /// <summary>
        /// Starts at the enum default, overworld. During loading, only the ZONE property in
        /// LevelProperties can change it. The name-based mapping at the end of populateLevel runs
        /// after populateUsingGrid, so spawn rules there see only the property value or the
        /// default.
        /// </summary>
        public Zones Zone;
        public List<Point> DigSpots = new List<Point>();
        /// <summary>
        /// Parallel lists. Entry n of FishingSpots_Positions and entry n of FishingSpots_IDs
        /// describe the same FishingSpot object; populateUsingGrid appends the two together.
        /// Positions are truncated to whole units and Y is forced to 0.
        /// </summary>
        public List<Vector3> FishingSpots_Positions = new List<Vector3>();
        public List<int> FishingSpots_IDs = new List<int>();

        /// <summary>
        /// Flipped on every ChangeAnimTile call. Tile ids at offsets 25 to 60 within each animated
        /// sheet row advance only on calls that leave this true, so they animate at half the rate
        /// of offsets 1 to 24.
        /// </summary>
        Boolean oddeven = false;

        /// <summary>
        /// Ingredient pools. A pickup draws one entry uniformly with
        /// RandomNumber.Next(array.Length) and stores it as an int IDNumber. populateUsingGrid
        /// chooses the pool by map name or Zone. For example, beachItems serves maps whose name
        /// contains "morkla", and it also serves jungle pickups whose placeholder IDNumber is 1.
        /// </summary>
        public EquipableItem.IngredientList[] overworldItems = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Mushroom, EquipableItem.IngredientList.Clover, EquipableItem.IngredientList.Tulip, EquipableItem.IngredientList.Chrysanthemum };
        public EquipableItem.IngredientList[] jungleGrassItems = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Toadstool, EquipableItem.IngredientList.Willow, EquipableItem.IngredientList.Skyblossom, EquipableItem.IngredientList.CanyonWisp };
        public EquipableItem.IngredientList[] beachItems = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Spikeshell, EquipableItem.IngredientList.Clam, EquipableItem.IngredientList.Snailshell, EquipableItem.IngredientList.Starfish, EquipableItem.IngredientList.Seaweed, EquipableItem.IngredientList.Fishbones };
        public EquipableItem.IngredientList[] canyonItems = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Sunkiss, EquipableItem.IngredientList.Jojoba, EquipableItem.IngredientList.DesertPuff, EquipableItem.IngredientList.WaterDrop, EquipableItem.IngredientList.FlameTongue, EquipableItem.IngredientList.CactusRose };
        public EquipableItem.IngredientList[] darklandsItems = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.RedMushroom, EquipableItem.IngredientList.GreenMushroom, EquipableItem.IngredientList.PurpleMushroom, EquipableItem.IngredientList.Aster, EquipableItem.IngredientList.Lily, EquipableItem.IngredientList.RootWeed };
        public EquipableItem.IngredientList[] labyrinthItems = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Poinsettia, EquipableItem.IngredientList.Bellflower, EquipableItem.IngredientList.Daisy, EquipableItem.IngredientList.Carambola };

        /// <summary>
        /// A blank level to work with.
        /// </summary>
        /// <param name="name"></param>
        public Level(string name)
        {
            // Name is stored before loading because populateLevel reads it to build the file path
            // and to choose zone and spawn rules. All loading happens inside this constructor, so
            // a new Level is fully populated as soon as it exists.
            Name = name;
            populateLevel();
        }

        #region -- -- PRIVATE FUNCTIONS -- --
        /// <summary>
        /// Internal function; does the work of actually populating the level.
        /// </summary>
        private void populateLevel()
        {
            //Initial values
            Game1.Show_Clouds = 0;
            // These Game1 statics are shared across the game and keep their values between levels.
            // They are reset here, before loadLevelObjects and loadLights read the LevelProperties
            // and DarkLevelController entries. A map that omits a key therefore gets these
            // defaults instead of the previous level's value.
            Game1.Show_Birds = 0;
            Game1.Show_Rain = 0;
            Game1.Show_Fog = 0;
            Game1.Show_Beams = 0;
            Game1.Show_Overlay = 0;
            Game1.Show_Butterflies = 0;
            Game1.Show_HUD = true;
            Game1.Gui.HideHud = false;
            Game1.Gui.HudOpacity = 1f;
            Game1.Dark_Level = 0;
            Game1.Darkness_Alpha = 0.2f;
            // The fishing lists are cleared here because populateUsingGrid only appends to them.
            DigSpots.Clear();
            FishingSpots_Positions.Clear();
            FishingSpots_IDs.Clear();

            //Initial values
            Coll_Anims.Clear(); //Clear collision animations
            // Every list is emptied before the loaders run, because every loader and
            // populateUsingGrid only append.
            Animations.Clear();
            Lights.Clear();
            LevelObjects.Clear();
            Enemies.Clear();

            // The test uses Contains, not EndsWith, so a name holding ".tmx" anywhere is used as
            // it is, while "overworld-3x4" becomes "overworld-3x4.tmx". The completed name is what
            // Game1.LevelName and the Perma_Enemies and Perma_Objects lookups compare against.
            if (Name.Contains(".tmx") == false)
            {
                Name = Name + ".tmx";
            }
            
            // The path is relative to the working directory. With XmlResolver set to null, the
            // document does not fetch external resources that the file refers to. A missing or
            // malformed file makes Load throw, and the constructor fails before any level data is
            // set.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load("Maps/" + Name);
            // Set before the loaders because loadLevelObjects and populateUsingGrid test
            // Game1.LevelName, for example for the "morkla" SwitchBasic row and the one map that
            // gets no fishing spots.
            Game1.LevelName = Name;
            
            // The map element is taken to be the document's second top-level node, and its
            // children are read by fixed position. Children 4 to 8 are the five tile layers and 9
            // is the collision layer; 10 to 13 are the animation, light, object and enemy groups.
            // Each child's OuterXml is parsed again into its own XmlDocument, so every loader
            // finds its element at ChildNodes[0]. Adding or reordering layers in the editor shifts
            // these indexes.
            XmlDocument sgrid1 = new XmlDocument();
                sgrid1.LoadXml(doc.ChildNodes[1].ChildNodes[4].OuterXml);
                Grid_1 = loadSpriteLayer(sgrid1, 1);
            XmlDocument sgrid2 = new XmlDocument();
                sgrid2.LoadXml(doc.ChildNodes[1].ChildNodes[5].OuterXml);
                Grid_2 = loadSpriteLayer(sgrid2, 2);
            XmlDocument sgrid3 = new XmlDocument();
                sgrid3.LoadXml(doc.ChildNodes[1].ChildNodes[6].OuterXml);
                Grid_3 = loadSpriteLayer(sgrid3, 3);
            XmlDocument sgrid4 = new XmlDocument();
                sgrid4.LoadXml(doc.ChildNodes[1].ChildNodes[7].OuterXml);
                Grid_4 = loadSpriteLayer(sgrid4, 4);
            XmlDocument sgrid5 = new XmlDocument();
                sgrid5.LoadXml(doc.ChildNodes[1].ChildNodes[8].OuterXml);
                Grid_5 = loadSpriteLayer(sgrid5, 6);
            XmlDocument grid = new XmlDocument();
                grid.LoadXml(doc.ChildNodes[1].ChildNodes[9].OuterXml);
                // The collision layer must load before the object group, because loadLevelObjects
                // writes codes into Grid_Collision and clamps dragged objects using Width and
                // Height.
                Grid_Collision = loadCollisionLayer(grid);
                // Dimension 0 is rows, so Height counts rows and Width counts columns. A layer 60
                // columns wide and 40 rows tall gives Width 60 and Height 40, a world area 3840
                // units wide and 2560 deep.
                Height = Grid_Collision.GetLength(0);
                Width = Grid_Collision.GetLength(1);
            XmlDocument anims = new XmlDocument();
                anims.LoadXml(doc.ChildNodes[1].ChildNodes[10].OuterXml);
                // Animations load before populateUsingGrid runs, because that method walks
                // Animations to add shadows, torch lights, emitters and bombable rocks.
                loadAnimations(anims);
            XmlDocument lights = new XmlDocument();
                lights.LoadXml(doc.ChildNodes[1].ChildNodes[11].OuterXml);
                // Lights load before populateUsingGrid because its labyrinth torch branch reads
                // Game1.Dark_Level. That value comes from a DarkLevelController entry in this
                // group.
                loadLights(lights);
            XmlDocument objects = new XmlDocument();
                objects.LoadXml(doc.ChildNodes[1].ChildNodes[12].OuterXml);
                // The object group also carries the LevelProperties entry that sets the Show_*
                // flags and Zone. populateUsingGrid reads these to decide on clouds, fog, beams,
                // butterflies, birds and zone-specific spawns.
                loadLevelObjects(objects);
            XmlDocument enemies = new XmlDocument();
                enemies.LoadXml(doc.ChildNodes[1].ChildNodes[13].OuterXml);
                // Enemies load after objects, so any ZONE property has already been applied by
                // this point.
                loadEnemies(enemies);
                // Grid_Collision is passed in as the argument, but populateUsingGrid reads and
                // writes the field directly.
                populateUsingGrid(Grid_Collision);

            // Name-based zone mapping. "jungles-", "morkla-" or "anchor-" give jungles; "canyon-"
            // or "temple-" give canyons; "darklands-" or "mansion-" give darklands. Any other name
            // keeps whatever Zone the ZONE property left. When both apply, this mapping wins, but
            // only for code that reads Zone after the constructor returns.
            if (Name.Contains("jungles-") || Name.Contains("morkla-") || Name.Contains("anchor-"))
            {
                Zone = Zones.jungles;
            }
            else if (Name.Contains("canyon-") || Name.Contains("temple-"))
            {
                Zone = Zones.canyons;
            }
            else if (Name.Contains("darklands-") || Name.Contains("mansion-"))
            {
                Zone = Zones.darklands;
            }

            // Called last, once the level is fully built and Game1.LevelName holds the completed
            // file name.
            Game1.SaveLastLevelName();
        }

        #region Populate Using Grid
        /// <summary>
        /// Once we've loaded the grids from the XmlDocument, this assigns all the variables.
        /// </summary>
        public void populateUsingGrid(int[,] grid)
        {
            // The shared particle collection is emptied before this level's generators and
            // emitters are added.
            Game1.Particles.Clear();

            
            // The default spawn point is the map's midpoint, rounded down to a cell boundary:
            // Width 30 and Height 20 give (960, 0, 640). Any cell coded 20 in the loop below
            // replaces it with that cell's centre. If several cells carry 20, the last one in
            // row-major order wins.
            Game1.player.Position = new Vector3((Width / 2) * 64, 0, (Height / 2) * 64);

            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    if (Grid_Collision[i, j] == 20) //Player start
                    {
                        // Cell centre in world units. Column j 5 and row i 3 give X 5*64+32 = 352
                        // and Z 3*64+32 = 224. Grid columns map to world X and grid rows to world
                        // Z, and Y stays 0.
                        Game1.player.Position = new Vector3((j * 64) + 32, 0, (i * 64) + 32);
                    }
                }
            }

            // One cloud is placed for each 15 by 15 block of cells, counted by integer division.
            // Width 45 and Height 30 give 3 by 2 = 6 clouds, and there are none when either side
            // is under 15. Z is drawn from the block's own 960-unit band, while X steps by 1920
            // per block. A Show_Clouds value of 2 switches every cloud to Row 1.
            if (Game1.Show_Clouds > 0)
            {
                for (int j = 0; j < Height / 15; j++)
                {
                    for (int i = 0; i < Width / 15; i++)
                    {
                        Cloud c = new Cloud(new Vector3(Game1.RandomNumber.Next(i * 30 * 64, i * 30 * 64 + 1920), 0, Game1.RandomNumber.Next(j * 15 * 64, j * 15 * 64 + 960)), true, 0f, -1);
                        if (Game1.Show_Clouds == 2)
                        {
                            c.Row = 1;
                        }
                        this.LevelObjects.Add(c);
                    }
                }
            }
            // Show_Butterflies works as a count. Each 10 by 10 block of cells gets that many
            // butterflies, so Width 40, Height 20 and a value of 2 give 4*2*2 = 16. Each starts at
            // a random point inside its 640-unit block.
            if (Game1.Show_Butterflies > 0)
            {
                for (int j = 0; j < Height / 10; j++)
                {
                    for (int i = 0; i < Width / 10; i++)
                    {
                        for (int number = 0; number < Game1.Show_Butterflies; number++)
                        {
                            Butterfly c = new Butterfly(new Vector3(Game1.RandomNumber.Next(i * 10 * 64, i * 10 * 64 + 640), 0, Game1.RandomNumber.Next(j * 10 * 64, j * 10 * 64 + 640)));
                            // Each butterfly gets four waypoints within 200 units of its start on
                            // both axes; Next(-200, 200) yields -200 to 199. changeTarget is
                            // called only after all four are set. SaveToMap false keeps these
                            // generated butterflies out of saved map data.
                            c.positions[0] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.positions[1] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.positions[2] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.positions[3] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.changeTarget();
                            c.SaveToMap = false;
                            this.LevelObjects.Add(c);
                        }
                    }
                }
            }
            // The number of fog objects per 10 by 10 block follows Show_Fog. A value of 2 gives 5,
            // 3 gives 7 and 4 gives 15. A value of 1, or any other positive value, gives 3.
            if (Game1.Show_Fog > 0)
            {
                for (int j = 0; j < Height / 10; j++)
                {
                    for (int i = 0; i < Width / 10; i++)
                    {
                        int amt = 3;
                        if (Game1.Show_Fog == 2) { amt = 5; }
                        else if (Game1.Show_Fog == 3) { amt = 7; }
                        else if (Game1.Show_Fog == 4) { amt = 15; }
                        for (int number = 0; number < amt; number++)
                        {
                            // Next's upper bound is exclusive, so block i draws X from i*960 up to
                            // (i+1)*960-1, and Z works the same way with j. Each block is 15 cells
                            // wide even though blocks are counted per 10 cells.
                            this.LevelObjects.Add(new Fog(new Vector3(Game1.RandomNumber.Next(i * 15 * 64, (i + 1) * 15 * 64), 0, Game1.RandomNumber.Next(j * 15 * 64, (j + 1) * 15 * 64))));
                        }
                    }
                }
            }
            // Beams appear when Show_Beams is positive or when the ZONE property already made Zone
            // canyons, and the number of beams equals Width. X is drawn from (-Width-80)*64 up to
            // Width*64, so Width 30 gives -7040 to 1919. Z is drawn from -1000 to -1.
            if (Game1.Show_Beams > 0 || Zone == Zones.canyons)
            {
                for (int i = 0; i < Width; i++)
                {
                    LightBeam lb = new LightBeam(new Vector3(Game1.RandomNumber.Next(((-Width - 80) * 64), (Width * 64)), 0, Game1.RandomNumber.Next(-1000, 0)));
                    this.LevelObjects.Add(lb);
                }
            }

            // Fireflies need every test to pass at once. The name must contain "overworld-" and
            // none of "cave", "combat", "farm", "mausoleum" or "Tent", and these checks are
            // case-sensitive. Zone must be darklands, which at this point can only come from the
            // ZONE property. One firefly goes into each 10 by 10 block, since the inner loop runs
            // exactly once.
            if (Name.Contains("overworld-") && !Name.Contains("cave") && !Name.Contains("combat") && !Name.Contains("farm") && !Name.Contains("mausoleum") && !Name.Contains("Tent") && Zone == Zones.darklands)
            {
                for (int j = 0; j < Height / 10; j++)
                {
                    for (int i = 0; i < Width / 10; i++)
                    {
                        for (int number = 0; number < 1; number++)
                        {
                            // Set up the same way as the butterflies: four waypoints within 200
                            // units of the start, then changeTarget, and not saved to the map.
                            Firefly c = new Firefly(new Vector3(Game1.RandomNumber.Next(i * 10 * 64, i * 10 * 64 + 640), 0, Game1.RandomNumber.Next(j * 10 * 64, j * 10 * 64 + 640)));
                            c.positions[0] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.positions[1] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.positions[2] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.positions[3] = new Vector2(c.myX + Game1.RandomNumber.Next(-200, 200), c.myZ + Game1.RandomNumber.Next(-200, 200));
                            c.changeTarget();
                            c.SaveToMap = false;
                            this.LevelObjects.Add(c);
                        }
                    }
                }
            }

            // Two bird controllers start 200 units past the right edge of the map. One starts in
            // the upper half of the Z range, from 200 to Height*32-1, and the other in the lower
            // half, from Height*32 to Height*64-101. With Height 20 those ranges are 200 to 639
            // and 640 to 1179. With fewer than 7 rows, the first Next call gets a minimum above
            // its maximum and throws.
            if (Game1.Show_Birds > 0)
            {
                BirdController c = new BirdController(new Vector3((Width * 64) + 200, 0, Game1.RandomNumber.Next(200, Height * 32)));
                this.LevelObjects.Add(c);
                c = new BirdController(new Vector3((Width * 64) + 200, 0, Game1.RandomNumber.Next(Height * 32, (Height * 64) - 100)));
                this.LevelObjects.Add(c);
            }

            // This second pass over every cell turns marker codes into generated content. Swarm
            // cells are reset to 0 whether or not anything spawns. The slope checks are a separate
            // if after the swarm branches, so a cell cleared just above cannot match them.
            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    if (Grid_Collision[i, j] == 32) //Enemy swarm
                    {
                        Grid_Collision[i, j] = 0;
                        // Next(10) > 5 accepts only 6 to 9, so each enemy marker spawns an enemy
                        // with probability 4 in 10.
                        if (Game1.RandomNumber.Next(10) > 5)
                        {
                            // The plain Enemy is a fallback. Any roll that no case below handles
                            // leaves this instance in place, and the Name check after the switches
                            // then decides whether it is added.
                            Enemy ene = new Enemy();
                            Vector3 pos = new Vector3((j * 64) + 32, 0, (i * 64) + 32);

                            // Zone 0 (overworld) is tested before the "jungles-" name check, so
                            // the jungle table is used only when the ZONE property gave a non-zero
                            // zone. Each table draws Next(n) across its cases: 8 for overworld,
                            // canyons and darklands, and 5 for labyrinth.
                            if ((int)Zone == 0)
                            {
                                int randy = Game1.RandomNumber.Next(8);
                                switch (randy)
                                {
                                    case 0: { ene = new Snake(pos); break; }
                                    case 1: { ene = new Rat(pos); break; }
                                    case 2: { ene = new Mushroom(pos); break; }
                                    case 3: { ene = new Wolf(pos, false); break; }
                                    case 4: { ene = new Armadillo(pos); break; }
                                    case 5: { ene = new Furcoon(pos, false); break; }
                                    case 6: { ene = new Snail(pos); break; }
                                    case 7: { ene = new Wasp(pos); break; }
                                    default: { break; }
                                }
                            }
                            else if (Name.Contains("jungles-"))
                            {
                                // Next(9) gives 0 to 8, but only 1 to 3 and 5 to 8 have cases.
                                // Rolls of 0 and 4 therefore keep the fallback Enemy.
                                int randy = Game1.RandomNumber.Next(9);
                                switch (randy)
                                {
                                    case 1: { ene = new Armadillo(pos); break; }
                                    case 2: { ene = new Wasp(pos); break; }
                                    case 3: { ene = new Crab(pos); break; }
                                    case 5: { ene = new Mosquito(pos); break; }
                                    case 6: { ene = new PirateKnives(pos); break; }
                                    case 7: { ene = new PirateRapier(pos); break; }
                                    case 8: { ene = new PirateSlash(pos); break; }
                                    default: { break; }
                                }
                            }
                            else if (Zone == Zones.canyons)
                            {
                                int randy = Game1.RandomNumber.Next(8);
                                switch (randy)
                                {
                                    case 0: { ene = new Cactus(pos); break; }
                                    case 1: { ene = new CactusHead(pos); break; }
                                    case 2: { ene = new CanyonArcher(pos); break; }
                                    case 3: { ene = new CanyonBat(pos); break; }
                                    case 4: { ene = new CanyonBoxer(pos); break; }
                                    case 5: { ene = new CanyonPounder(pos); break; }
                                    case 6: { ene = new CanyonSkeleton(pos); break; }
                                    case 7: { ene = new Djinn(pos); break; }

                                    default: { break; }
                                }
                            }
                            else if (Zone == Zones.darklands)
                            {
                                int randy = Game1.RandomNumber.Next(8);
                                switch (randy)
                                {
                                    case 0: { ene = new DarkAxeGuy(pos); break; }
                                    case 1: { ene = new DarkReaper(pos); break; }
                                    case 2: { ene = new DarkSwordGuy(pos); break; }
                                    case 3: { ene = new DarkZombie(pos); break; }
                                    case 4: { ene = new TerraOzzling(pos); break; }
                                    case 5: { ene = new FrogBurp(pos); break; }
                                    case 6: { ene = new DropSpider(pos); break; }
                                    case 7: { ene = new Ghost(pos); break; }
                                    default: { break; }
                                }
                            }
                            else if (Zone == Zones.labyrinth)
                            {
                                int randy = Game1.RandomNumber.Next(5);
                                switch (randy)
                                {
                                    case 0: { ene = new LabMiniMino(pos, false, false); break; }
                                    case 1: { ene = new LabSpringWorm(pos); break; }
                                    case 2: { ene = new PigSpear(pos); break; }
                                    case 3: { ene = new Wasp2(pos); break; }
                                    case 4: { ene = new LabCyclops(pos); break; }
                                    default: { break; }
                                }
                            }
                            // Generated enemies are marked as not saved to the map. An entry whose
                            // Name is empty is not added to Enemies.
                            if (ene.Name != "")
                            {
                                ene.SaveToMap = false;
                                Enemies.Add(ene);
                            }
                        }
                    }
                    else if (Grid_Collision[i, j] == 33) //Object swarm
                    {
                        Grid_Collision[i, j] = 0;
                        // Next(10) > 7 accepts only 8 and 9, a 1 in 5 chance per marker. The pool
                        // is picked by map name first ("jungles", then "morkla"), then by Zone. A
                        // cave map in the overworld zone, or any case that matches no branch,
                        // leaves IDNumber as the PickUpItem constructor set it.
                        if (Game1.RandomNumber.Next(10) > 7)
                        {
                            PickUpItem grass = new PickUpItem(new Vector3((j * 64) + 32, 0, (i * 64) + 32));
                            grass.SaveToMap = false;

                            if (Name.Contains("jungles"))
                            {
                                grass.IDNumber = (int)jungleGrassItems[Game1.RandomNumber.Next(jungleGrassItems.Length)];
                            }
                            else if (Name.Contains("morkla"))
                            {
                                grass.IDNumber = (int)beachItems[Game1.RandomNumber.Next(beachItems.Length)];
                            }
                            else if (Zone == Zones.canyons)
                            {
                                grass.IDNumber = (int)canyonItems[Game1.RandomNumber.Next(canyonItems.Length)];
                            }
                            else if (Zone == Zones.darklands)
                            {
                                grass.IDNumber = (int)darklandsItems[Game1.RandomNumber.Next(darklandsItems.Length - 1)];
                                // On the one map named here, every darklands object marker gets
                                // IDNumber 7 instead of the pool pick made just above.
                                if (Game1.LevelName == "overworld-23x16.tmx")
                                {
                                    grass.IDNumber = 7;
                                }
                            }
                            else if (Zone == Zones.labyrinth)
                            {
                                grass.IDNumber = (int)labyrinthItems[Game1.RandomNumber.Next(labyrinthItems.Length)];
                            }
                            else if ((int)Zone == 0 && !Name.Contains("cave"))
                            {
                                grass.IDNumber = (int)overworldItems[Game1.RandomNumber.Next(overworldItems.Length)];
                            }

                            LevelObjects.Add(grass);
                        }
                    }
                    /* --- SLOPE PATTERNS --- */
                    if (Grid_Collision[i, j] == 11)
                    {
                        // Slope code 11 becomes plain code 2, and a small 8 by 8 CollisionRect is
                        // placed on the cell's left edge at mid-depth: row 3, column 5 gives (320,
                        // 0, 224). Codes 11 to 14 come from loadCollisionLayer, which turns
                        // flipped copies of collision tile 11 into 12, 13 and 14.
                        Grid_Collision[i, j] = 2;
                        CollisionRect cr = new CollisionRect(new Vector3(j * 64, 0, (i * 64) + 32));
                        cr.Size = new Vector3(8, 0, 8);
                        cr.SaveToMap = false;
                        LevelObjects.Add(cr);
                    }
                    else if (Grid_Collision[i, j] == 12)
                    {
                        // Code 12 also becomes 2, with its rect at the cell centre, (j*64+32, 0,
                        // i*64+32).
                        Grid_Collision[i, j] = 2;
                        CollisionRect cr = new CollisionRect(new Vector3((j * 64) + 32, 0, (i * 64) + 32));
                        cr.Size = new Vector3(8, 0, 8);
                        cr.SaveToMap = false;
                        LevelObjects.Add(cr);
                    }
                    else if (Grid_Collision[i, j] == 13)
                    {
                        // Codes 13 and 14 both become 4. Code 13 places its rect at the middle of
                        // the cell's top edge, and code 14 places it at the cell's top-left
                        // corner.
                        Grid_Collision[i, j] = 4;
                        CollisionRect cr = new CollisionRect(new Vector3((j * 64) + 32, 0, (i * 64)));
                        cr.Size = new Vector3(8, 0, 8);
                        cr.SaveToMap = false;
                        LevelObjects.Add(cr);
                    }
                    else if (Grid_Collision[i, j] == 14)
                    {
                        Grid_Collision[i, j] = 4;
                        CollisionRect cr = new CollisionRect(new Vector3(j * 64, 0, (i * 64)));
                        cr.Size = new Vector3(8, 0, 8);
                        cr.SaveToMap = false;
                        LevelObjects.Add(cr);
                    }
                }
            }
            // This loop decorates animations by name. The loop bound re-reads Count on every pass,
            // so tiles appended inside it are visited later in the same loop. For example, an
            // appended tree shadow has "shadow" in its name, so it later enters the floor-level
            // branch, which replaces its zDepth and additionalZdepth. Names are matched exactly
            // and case-sensitively, except where ToLower or Contains is used.
            for (int i = 0; i < Animations.Count; i++)
            {
                // Flower tiles get a bouncing copy, while the flower tile itself is hidden with
                // opacity 0 and stays in the list. flowers-7x8x7 passes its current frame as the
                // variant, so frame 3 gives "Overworld/flowerBounce3-7x9x7"; the single-colour
                // flowers take a random variant from 0 to 6. This is a separate if, so these tiles
                // also go through the chain below and reach its zDepth 2 branch.
                if (Animations[i].name == "Overworld/flowers-7x8x7" || Animations[i].name == "Overworld/flowerP-7x8x1" || Animations[i].name == "Overworld/flowerW-7x8x1")
                {
                    string variant = Animations[i].name == "Overworld/flowers-7x8x7" ? Animations[i].frame.ToString() : Game1.RandomNumber.Next(7).ToString();
                    AnimTile animo = AnimationsTypes.ReturnTile("Overworld/flowerBounce" + variant + "-7x9x7");
                    animo.position = new Vector2(Animations[i].position.X, Animations[i].position.Y);
                    animo.saveToMap = false;
                    // Four in ten copies (a Next(10) roll above 5) start on a random frame from 0
                    // to 6 at 1.5 fps. The rest keep the frame and speed that
                    // AnimationsTypes.ReturnTile gave them.
                    if (Game1.RandomNumber.Next(10) > 5)
                    {
                        animo.startRandom = true;
                        animo.frame = Game1.RandomNumber.Next(7);
                        animo.fps = 1.5f;
                    }
                    animo.center = new Vector2(3, 8);
                    animo.zDepth = 2f;
                    animo.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);

                    Animations[i].opacity = 0f;
                }
                if (Animations[i].name == "Overworld/tree-60x64x1")
                {
                    // Trees get a small depth bias from their X position: X 1500 gives -8 +
                    // 1500/3000 = -7.5. The shadow is added at zDepth 4 with a random extra depth,
                    // offset (8, 180) from the tree.
                    Animations[i].additionalZdepth = -8f + (Animations[i].position.X / 3000f);
                    AnimTile animo = AnimationsTypes.ReturnTile("Overworld/treeShadow-56x30x1");
                    animo.position = new Vector2(Animations[i].position.X + 8, Animations[i].position.Y + 180);
                    animo.saveToMap = false;
                    animo.zDepth = 4f;
                    animo.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);
                }
                else if (Animations[i].name == "Overworld/bigTree-75x90x1")
                {
                    // The big tree is split in two. The base goes at zDepth 4. The top gets a
                    // depth of the tree's Y plus four times its centre Y, and an extra depth of
                    // -40 plus a random amount. The tree itself is then removed and i is stepped
                    // back, so the element that moves into slot i is still visited. Removing at i
                    // does not disturb the tiles just appended after it.
                    AnimTile animo = AnimationsTypes.ReturnTile("Overworld/bigTreeBase-56x22x1");
                    animo.position = new Vector2(Animations[i].position.X + 36, Animations[i].position.Y + 272);
                    animo.saveToMap = false;
                    animo.zDepth = 4f;
                    animo.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);
                    animo = AnimationsTypes.ReturnTile("Overworld/bigTreeTop-75x73x1");
                    animo.position = new Vector2(Animations[i].position.X, Animations[i].position.Y);
                    animo.saveToMap = false;
                    animo.zDepth = (Animations[i].position.Y + Animations[i].center.Y * 4);
                    animo.additionalZdepth = -40f + Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);
                    Animations.RemoveAt(i);
                    i--;
                }
                else if (Animations[i].name == "jungles/tree-42x42x1")
                {
                    Animations[i].additionalZdepth = -8f + (Animations[i].position.X / 3000f);
                    AnimTile animo = AnimationsTypes.ReturnTile("jungles/treeShadow-42x32x1");
                    animo.position = new Vector2(Animations[i].position.X + 0, Animations[i].position.Y + 72);
                    animo.saveToMap = false;
                    animo.zDepth = 4f;
                    animo.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);
                }
                else if (Animations[i].name == "darklands/tree-58x67x1")
                {
                    // An additionalZdepth of -100 or below, for example one set through the map's
                    // addzdepth property, is kept instead of the X-based bias.
                    if (Animations[i].additionalZdepth > -100)
                    {
                        Animations[i].additionalZdepth = -8f + (Animations[i].position.X / 3000f);
                    }
                    AnimTile animo = AnimationsTypes.ReturnTile("darklands/treeShadow-58x24x1");
                    animo.position = new Vector2(Animations[i].position.X + 0, Animations[i].position.Y + 188);
                    animo.saveToMap = false;
                    animo.zDepth = 4f;
                    animo.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);
                }
                else if (Animations[i].name == "canyonlands/canyonTree-58x64x1" || Animations[i].name == "canyonlands/canyonTree2-58x64x1")
                {
                    Animations[i].additionalZdepth = -8f + (Animations[i].position.X / 3000f);
                    AnimTile animo = AnimationsTypes.ReturnTile("canyonlands/canyonTreeShadow-54x40x1");
                    animo.position = new Vector2(Animations[i].position.X + 8, Animations[i].position.Y + 140);
                    animo.saveToMap = false;
                    animo.zDepth = 4f;
                    animo.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);
                }
                else if (Animations[i].name == "labyrinth/tree-57x56x1")
                {
                    Animations[i].additionalZdepth = -8f + (Animations[i].position.X / 3000f);
                    AnimTile animo = AnimationsTypes.ReturnTile("labyrinth/treeShadow-52x24x1");
                    animo.position = new Vector2(Animations[i].position.X + 12, Animations[i].position.Y + 168);
                    animo.saveToMap = false;
                    animo.zDepth = 4f;
                    animo.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
                    Animations.Add(animo);
                }
                else if (Animations[i].name == "HouseDecor/torch-14x24x8")
                {
                    // Torch animations get a generated light, and most torch types also get an
                    // Emitor. Each light comes from the "wasteTorch-158x158" light type and is
                    // placed by a fixed offset from the animation's position, here (-284, -285).
                    // It is not saved to the map, and opacity 100 is its starting value.
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-284, -285);
                    light.saveToMap = false;
                    light.opacity = 100;
                    Lights.Add(light);
                }
                else if (Animations[i].name == "jungles/tikiTorch-10x29x6")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-296, -272);
                    light.saveToMap = false;
                    light.opacity = 100;
                    Lights.Add(light);
                    // The Velocity values are set per torch type. Every torch emitter in this
                    // method uses X 1780, and Z is 1 everywhere except 3 for the darklands
                    // lantern.
                    Emitor emiss = new Emitor(new Vector3(Animations[i].position.X + 8, 80, Animations[i].position.Y + 90));
                    emiss.Size = new Vector3(6, 0, 4);
                    emiss.Velocity.X = 1780;
                    emiss.Velocity.Z = 1;
                    emiss.SaveToMap = false;
                    LevelObjects.Add(emiss);
                }
                else if (Animations[i].name == "darklands/lantern-25x29x4")
                {
                    Emitor emiss = new Emitor(new Vector3(Animations[i].position.X + 52, 72, Animations[i].position.Y + 124));
                    emiss.Size = new Vector3(6, 0, 4);
                    emiss.Velocity.X = 1780;
                    emiss.Velocity.Z = 3;
                    emiss.SaveToMap = false;
                    LevelObjects.Add(emiss);
                }
                else if (Animations[i].name == "canyonlands/torch-16x17x4" || Animations[i].name == "canyonLands/torch-16x17x4")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-284, -284);
                    light.saveToMap = false;
                    light.opacity = 80;
                    Lights.Add(light);
                    Emitor emiss = new Emitor(new Vector3(Animations[i].position.X + 20, 56, Animations[i].position.Y + 62));
                    emiss.Size = new Vector3(6, 0, 4);
                    emiss.Velocity.X = 1780;
                    emiss.Velocity.Z = 1;
                    emiss.SaveToMap = false;
                    LevelObjects.Add(emiss);
                }
                else if (Animations[i].name == "turtle/morklaTorch-15x20x8")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-288, -264);
                    light.saveToMap = false;
                    // These lights also set minOpacity, maxOpacity and fade speeds of 0.1, with
                    // opacity values that vary by torch type.
                    light.minOpacity = 130;
                    light.maxOpacity = 85;
                    light.fadeInSpeed = 0.1f;
                    light.fadeOutSpeed = 0.1f;
                    light.opacity = 100;
                    Lights.Add(light);
                    Emitor emiss = new Emitor(new Vector3(Animations[i].position.X + 16, 56, Animations[i].position.Y + 62));
                    emiss.Size = new Vector3(6, 0, 4);
                    emiss.Velocity.X = 1780;
                    emiss.Velocity.Z = 1;
                    emiss.SaveToMap = false;
                    LevelObjects.Add(emiss);
                }
                else if (Animations[i].name == "temple/torchPot-16x20x4")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-288, -264);
                    light.saveToMap = false;
                    light.minOpacity = 150;
                    light.maxOpacity = 100;
                    light.fadeInSpeed = 0.1f;
                    light.fadeOutSpeed = 0.1f;
                    light.opacity = 100;
                    Lights.Add(light);
                    Emitor emiss = new Emitor(new Vector3(Animations[i].position.X + 20, 56, Animations[i].position.Y + 62));
                    emiss.Size = new Vector3(6, 0, 4);
                    emiss.Velocity.X = 1780;
                    emiss.Velocity.Z = 1;
                    emiss.SaveToMap = false;
                    LevelObjects.Add(emiss);
                }
                else if (Animations[i].name == "temple/wallTorch-16x23x4")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-288, -264);
                    light.saveToMap = false;
                    light.minOpacity = 100;
                    light.maxOpacity = 55;
                    light.fadeInSpeed = 0.1f;
                    light.fadeOutSpeed = 0.1f;
                    light.opacity = 100;
                    Lights.Add(light);
                }
                else if (Animations[i].name == "darklandsDungeon/groundTorch-16x21x5")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-288, -264);
                    light.saveToMap = false;
                    light.minOpacity = 100;
                    light.maxOpacity = 55;
                    light.fadeInSpeed = 0.1f;
                    light.fadeOutSpeed = 0.1f;
                    light.opacity = 100;
                    Lights.Add(light);
                    Emitor emiss = new Emitor(new Vector3(Animations[i].position.X + 20, 56, Animations[i].position.Y + 62));
                    emiss.Size = new Vector3(6, 0, 4);
                    emiss.Velocity.X = 1780;
                    emiss.Velocity.Z = 1;
                    emiss.SaveToMap = false;
                    LevelObjects.Add(emiss);
                }
                else if (Animations[i].name == "darklandsDungeon/wallTorch-10x21x8")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-300, -264);
                    light.saveToMap = false;
                    light.minOpacity = 100;
                    light.maxOpacity = 55;
                    light.fadeInSpeed = 0.1f;
                    light.fadeOutSpeed = 0.1f;
                    light.opacity = 100;
                    Lights.Add(light);
                }
                else if (Animations[i].name == "labyrinth/torch-15x19x8")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-288, -264);
                    light.saveToMap = false;
                    // Dark_Level was set by loadLights before this method ran, so the map's
                    // DarkLevelController decides between the 200/150 and 100/55 opacity pairs.
                    if (Game1.Dark_Level > 0)
                    {
                        light.minOpacity = 200;
                        light.maxOpacity = 150;
                    }
                    else
                    {
                        light.minOpacity = 100;
                        light.maxOpacity = 55;
                    }
                    light.fadeInSpeed = 0.1f;
                    light.fadeOutSpeed = 0.1f;
                    light.opacity = 100;
                    Lights.Add(light);
                    Emitor emiss = new Emitor(new Vector3(Animations[i].position.X + 20, 56, Animations[i].position.Y + 62));
                    emiss.Size = new Vector3(6, 0, 4);
                    emiss.Velocity.X = 1780;
                    emiss.Velocity.Z = 1;
                    emiss.SaveToMap = false;
                    LevelObjects.Add(emiss);
                }
                else if (Animations[i].name == "labyrinth/wallSconce-16x24x8")
                {
                    Light light = new Light();
                    light = LightTypes.ReturnTile("wasteTorch-158x158");
                    light.position = Animations[i].position + new Vector2(-300, -264);
                    light.saveToMap = false;
                    light.minOpacity = 150;
                    light.maxOpacity = 100;
                    light.fadeInSpeed = 0.1f;
                    light.fadeOutSpeed = 0.1f;
                    light.opacity = 100;
                    Lights.Add(light);
                }
                else if (Animations[i].name == "darklandsDungeon/bookShelf-20x32x1")
                {
                    // Bookshelves spawn a BookCaseThrower at a fixed offset from the shelf sprite;
                    // the 31-wide shelf uses X offset 64 instead of 40. The shelf animation itself
                    // is left as it is.
                    LevelObjects.Add(new BookCaseThrower(new Vector3(Animations[i].position.X + 40, 0, Animations[i].position.Y + 96), false));
                }
                else if (Animations[i].name == "darklandsDungeon/bookShelf-31x32x1")
                {
                    LevelObjects.Add(new BookCaseThrower(new Vector3(Animations[i].position.X + 64, 0, Animations[i].position.Y + 96), false));
                }
                else if (Animations[i].name == "Overworld/rock-32x37x1")
                {
                    // Rock decorations become bombable objects. The animation is hidden and made
                    // non-collidable, which also keeps it out of the Coll_Anims list built at the
                    // end of this method. A BombableGeneric with its own position offset, Center,
                    // Size and, for most rock types, IDNumber takes its place. This first rock
                    // type leaves IDNumber at the BombableGeneric default.
                    Animations[i].opacity = 0f;
                    Animations[i].collidable = false;
                    BombableGeneric pe = new BombableGeneric(new Vector3(Animations[i].position.X + 64, 0, Animations[i].position.Y + 96));
                    pe.Center = new Vector2(16, 34);
                    pe.Size = new Vector3(30, 0, 18);
                    pe.SaveToMap = false;
                    LevelObjects.Add(pe);
                }
                else if (Animations[i].name == "Overworld/rock-16x16x1")
                {
                    Animations[i].opacity = 0f;
                    Animations[i].collidable = false;
                    BombableGeneric pe = new BombableGeneric(new Vector3(Animations[i].position.X + 32, 0, Animations[i].position.Y + 36));
                    pe.IDNumber = 2;
                    pe.Center = new Vector2(16, 35);
                    pe.Size = new Vector3(16, 0, 8);
                    pe.SaveToMap = false;
                    LevelObjects.Add(pe);
                }
                else if (Animations[i].name == "Overworld/rock-16x15x1")
                {
                    Animations[i].opacity = 0f;
                    Animations[i].collidable = false;
                    BombableGeneric pe = new BombableGeneric(new Vector3(Animations[i].position.X + 32, 0, Animations[i].position.Y + 36));
                    pe.IDNumber = 3;
                    pe.Center = new Vector2(16, 36);
                    pe.Size = new Vector3(16, 0, 8);
                    pe.SaveToMap = false;
                    LevelObjects.Add(pe);
                }
                else if (Animations[i].name == "Overworld/rock-32x28x1")
                {
                    Animations[i].opacity = 0f;
                    Animations[i].collidable = false;
                    BombableGeneric pe = new BombableGeneric(new Vector3(Animations[i].position.X + 64, 0, Animations[i].position.Y + 68));
                    pe.IDNumber = 1;
                    pe.Center = new Vector2(16, 33);
                    pe.Size = new Vector3(32, 0, 14);
                    pe.SaveToMap = false;
                    LevelObjects.Add(pe);
                }
                else if (Animations[i].name == "Overworld/rock-22x18x1")
                {
                    Animations[i].opacity = 0f;
                    Animations[i].collidable = false;
                    BombableGeneric pe = new BombableGeneric(new Vector3(Animations[i].position.X + 44, 0, Animations[i].position.Y + 48));
                    pe.IDNumber = 10;
                    pe.Center = new Vector2(17, 40);
                    pe.Size = new Vector3(18, 0, 8);
                    pe.SaveToMap = false;
                    LevelObjects.Add(pe);
                }
                else if (Animations[i].name == "jungles/rock-32x28x1")
                {
                    Animations[i].opacity = 0f;
                    Animations[i].collidable = false;
                    BombableGeneric pe = new BombableGeneric(new Vector3(Animations[i].position.X + 60, 0, Animations[i].position.Y + 76));
                    pe.IDNumber = 6;
                    pe.Center = new Vector2(16, 39);
                    pe.Size = new Vector3(32, 0, 14);
                    pe.SaveToMap = false;
                    LevelObjects.Add(pe);
                }
                else if (Animations[i].name == "jungles/rock-21x21x1")
                {
                    Animations[i].opacity = 0f;
                    Animations[i].collidable = false;
                    BombableGeneric pe = new BombableGeneric(new Vector3(Animations[i].position.X + 48, 0, Animations[i].position.Y + 52));
                    pe.IDNumber = 18;
                    pe.Center = new Vector2(17, 40);
                    pe.Size = new Vector3(18, 0, 8);
                    pe.SaveToMap = false;
                    LevelObjects.Add(pe);
                }
                else if (Animations[i].name == "Overworld/doorFloor-16x18x1" || Animations[i].name == "labyrinth/shackle3-26x15x1" || Animations[i].name.ToLower().Contains("shadow") || Animations[i].name.ToLower().Contains("carpet") ||
                    Animations[i].name == "labyrinth/lgBottom-60x31x1" || Animations[i].name == "labyrinth/midBottom-60x27x1" || Animations[i].name == "labyrinth/smBottom-50x25x1")
                {
                    // Floor-level decorations go to zDepth 1 with a random extra depth. This
                    // covers door floors, shackles, the labyrinth bottom pieces, and any name
                    // containing "shadow" or "carpet" in any letter case, because ToLower is
                    // applied before those two tests.
                    Animations[i].zDepth = 1f;
                    Animations[i].additionalZdepth = Game1.RandomFloat(800, 990, 1000f);
                }
                else if (Animations[i].name == "Overworld/flowerP-7x8x1" || Animations[i].name == "Overworld/flowerW-7x8x1" || Animations[i].name == "Overworld/flowers-7x8x7" ||
                    Animations[i].name == "Overworld/waterWave-5x3x13" || Animations[i].name == "jungles/steps-16x15x1" || Animations[i].name == "jungles/lilyPad-15x9x2")
                {
                    // Single flowers, flower sets, water waves, jungle steps and lily pads go to
                    // zDepth 2 with a random extra depth.
                    Animations[i].zDepth = 2f;
                    Animations[i].additionalZdepth = Game1.RandomFloat(1, 500, 1000f);
                }
                else if (Animations[i].name.Contains("vine") || Animations[i].name.Contains("waterDrip") || Animations[i].name.Contains("slimeDrip"))
                {
                    // Names containing "vine", "waterDrip" or "slimeDrip" go to zDepth 3; these
                    // tests are case-sensitive. This RandomFloat call passes 5000f as its third
                    // argument, where the others pass 1000f.
                    Animations[i].zDepth = 3f;
                    Animations[i].additionalZdepth = Game1.RandomFloat(1, 900, 5000f);
                }
            }


            // Three index lists record where fruit overlays, fishing spots and random-pickup
            // placeholders sit in LevelObjects. The indexes stay valid because the later steps
            // only append to LevelObjects.
            List<int> fruitOverlays = new List<int>();
            List<int> fishingSpots = new List<int>();
            List<int> pickups = new List<int>();
            for (int i = 0; i < LevelObjects.Count; i++)
            {
                if (LevelObjects[i] is FruitOverlay)
                {
                    fruitOverlays.Add(i);
                    // Each fruit overlay gets Row 1 to 3 (Next(1, 4)). A Next(100) roll of 50 to
                    // 99, an even chance, then hides it.
                    LevelObjects[i].Row = Game1.RandomNumber.Next(1, 4);
                    if (Game1.RandomNumber.Next(100) > 49)
                    {
                        ((FruitOverlay)LevelObjects[i]).hide = true;
                    }
                }
                else if (LevelObjects[i] is FishingSpot && LevelObjects[i].IDNumber != 1 && Game1.LevelName != "overworld-20x17.tmx") //No Fish!
                {
                    // Fishing spots with IDNumber 1 are skipped, as is every spot on the one map
                    // named in the condition. The rest are recorded in the two parallel lists and
                    // set to Frame -10. The step after this loop gives up to four of them a frame
                    // from 0 to 4.
                    FishingSpots_Positions.Add(new Vector3((int)LevelObjects[i].Position.X, 0, (int)LevelObjects[i].Position.Z));
                    FishingSpots_IDs.Add(LevelObjects[i].IDNumber);
                    fishingSpots.Add(i);
                    LevelObjects[i].Frame = -10;
                }
                else if (LevelObjects[i] is PickUp_Random)
                {
                    pickups.Add(i);
                }
            }
            // Two random picks are made visible (Alpha 1 and hide false). Both picks can land on
            // the same overlay, so one or two overlays are guaranteed to show, on top of any the
            // 50% roll left unhidden.
            if (fruitOverlays.Count > 0)
            {
                int rand = Game1.RandomNumber.Next(fruitOverlays.Count);
                LevelObjects[fruitOverlays[rand]].Alpha = 1f;
                ((FruitOverlay)LevelObjects[fruitOverlays[rand]]).hide = false;

                rand = Game1.RandomNumber.Next(fruitOverlays.Count);
                LevelObjects[fruitOverlays[rand]].Alpha = 1f;
                ((FruitOverlay)LevelObjects[fruitOverlays[rand]]).hide = false;
            }
            if (fishingSpots.Count > 0)
            {
                // Four independent picks each set a Frame from 0 to 4. Repeats are possible, so
                // between one and four spots move off -10, and a spot picked twice keeps the frame
                // from its last pick.
                LevelObjects[fishingSpots[Game1.RandomNumber.Next(fishingSpots.Count)]].Frame = Game1.RandomNumber.Next(5);
                LevelObjects[fishingSpots[Game1.RandomNumber.Next(fishingSpots.Count)]].Frame = Game1.RandomNumber.Next(5);
                LevelObjects[fishingSpots[Game1.RandomNumber.Next(fishingSpots.Count)]].Frame = Game1.RandomNumber.Next(5);
                LevelObjects[fishingSpots[Game1.RandomNumber.Next(fishingSpots.Count)]].Frame = Game1.RandomNumber.Next(5);
            }
            // Each PickUp_Random placeholder may spawn a PickUpItem at its own position, and the
            // placeholder stays in LevelObjects. The placeholder's IDNumber selects the pool. 0
            // gives the area's own pool. 1 gives the beach pool on "jungles" maps and the jungle
            // pool on overworld maps. Any other combination leaves the item's IDNumber as the
            // constructor set it.
            if (pickups.Count > 0)
            {
                foreach (int id in pickups)
                {
                    PickUpItem item = new PickUpItem(LevelObjects[id].Position);
                    item.SaveToMap = false;

                    if (Name.Contains("jungles"))
                    {
                        if (LevelObjects[id].IDNumber == 0)
                        {
                            item.IDNumber = (int)jungleGrassItems[Game1.RandomNumber.Next(jungleGrassItems.Length)];
                        }
                        else if (LevelObjects[id].IDNumber == 1)
                        {
                            item.IDNumber = (int)beachItems[Game1.RandomNumber.Next(beachItems.Length)];
                        }
                    }
                    else if (Name.Contains("morkla"))
                    {
                        if (LevelObjects[id].IDNumber == 0)
                        {
                            item.IDNumber = (int)beachItems[Game1.RandomNumber.Next(beachItems.Length)];
                        }
                    }
                    else if (Zone == Zones.canyons)
                    {
                        if (LevelObjects[id].IDNumber == 0)
                        {
                            item.IDNumber = (int)canyonItems[Game1.RandomNumber.Next(canyonItems.Length)];
                        }
                    }
                    else if (Zone == Zones.darklands)
                    {
                        if (LevelObjects[id].IDNumber == 0)
                        {
                            item.IDNumber = (int)darklandsItems[Game1.RandomNumber.Next(darklandsItems.Length)];
                        }
                    }
                    else if (Zone == Zones.labyrinth)
                    {
                        if (LevelObjects[id].IDNumber == 0)
                        {
                            item.IDNumber = (int)labyrinthItems[Game1.RandomNumber.Next(labyrinthItems.Length)];
                        }
                    }
                    else if (Name.Contains("overworld") && !Name.Contains("cave"))
                    {
                        if (LevelObjects[id].IDNumber == 0)
                        {
                            item.IDNumber = (int)overworldItems[Game1.RandomNumber.Next(overworldItems.Length)];
                        }
                        else if (LevelObjects[id].IDNumber == 1)
                        {
                            item.IDNumber = (int)jungleGrassItems[Game1.RandomNumber.Next(jungleGrassItems.Length)];
                        }
                    }
                    // An item is added only when its IDNumber is non-zero, and even then only with
                    // a 1 in 5 chance (a Next(10) roll of 8 or 9).
                    if (item.IDNumber != 0 && Game1.RandomNumber.Next(10) > 7)
                    {
                        LevelObjects.Add(item);
                    }
                }
            }
            // Built last, after rocks were made non-collidable and big trees were split, so it
            // matches the final Animations list. Offsets and collision sizes are in source pixels
            // and are scaled by 4, and the position is truncated to int first. For example,
            // position (256, 128), offset (2, 5), collWidth 8 and collHeight 4 give Rectangle(264,
            // 148, 32, 16).
            Coll_Anims.Clear();
            for (int i = 0; i < Animations.Count; i++)
            {
                if (Animations[i].collidable == true)
                {
                    Coll_Anims.Add(new Rectangle((int)Animations[i].position.X + (Animations[i].offset.X * 4), (int)Animations[i].position.Y + (Animations[i].offset.Y * 4), Animations[i].collWidth * 4, Animations[i].collHeight * 4));
                }
            }
        }
        #endregion

        #region Load Enemies
        /// <summary>
        /// Builds one Enemy for each child of the enemy group. Each child needs name, x and y
        /// attributes. EnemyTypes.ReturnEnemy supplies the instance, map coordinates are scaled by
        /// 4 into world units, and optional properties then override fields. Saved deaths and the
        /// spawn chance decide whether and how the enemy is added.
        /// </summary>
        private void loadEnemies(XmlDocument doc)
        {
            Enemy x;

            foreach (XmlNode nodes in doc.ChildNodes[0].ChildNodes)
            {
                x = EnemyTypes.ReturnEnemy(nodes.Attributes["name"].Value.ToString());
                // x and y go through int.Parse, so fractional editor coordinates throw a
                // FormatException here. loadLevelObjects parses floats instead. For example, x 40
                // becomes world X 160.
                x.Position.X = int.Parse(nodes.Attributes["x"].Value.ToString());
                x.Position.Z = int.Parse(nodes.Attributes["y"].Value.ToString());
                x.Position.X *= 4;
                x.Position.Z *= 4;
                // Vector3 is a struct, so StartPosition receives a copy at this point. A PositionY
                // property applied below changes Position but not StartPosition.
                x.StartPosition = x.Position;
                if (nodes.ChildNodes.Count > 0)
                {
                    // Properties sit under the entry's first child node. Each entry's name selects
                    // the field, and its value is parsed as an int, an invariant-culture float or
                    // a Boolean. Unknown names are ignored.
                    foreach (XmlNode nodew in nodes.ChildNodes[0].ChildNodes) //Property Variables
                    {
                        switch (nodew.Attributes["name"].Value.ToString())
                        {
                            case "PositionY": { x.Position.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "SizeX": { x.Size.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "SizeY": { x.Size.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "SizeZ": { x.Size.Z = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "VelocityX": { x.Velocity.X = (float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat)); break; }
                            case "VelocityY": { x.Velocity.Y = (float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat)); break; }
                            case "VelocityZ": { x.Velocity.Z = (float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat)); break; }
                            case "AttackRadiusX": { x.AttackRadius.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "AttackRadiusY": { x.AttackRadius.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "DieOnce": { x.DieOnce = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "ChanceToSpawn": { x.ChanceToSpawn = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            // The LabMed_ keys cast to LabMedusa, so they must appear only on
                            // entries whose type yields a LabMedusa; on any other enemy the cast
                            // throws InvalidCastException and the load stops. Keys numbered 1 to 8
                            // fill waypoint indexes 0 to 7.
                            case "LabMed_wayPointPos1X": { ((LabMedusa)x).wayPointPosition[0].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos1Y": { ((LabMedusa)x).wayPointPosition[0].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos2X": { ((LabMedusa)x).wayPointPosition[1].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos2Y": { ((LabMedusa)x).wayPointPosition[1].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos3X": { ((LabMedusa)x).wayPointPosition[2].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos3Y": { ((LabMedusa)x).wayPointPosition[2].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos4X": { ((LabMedusa)x).wayPointPosition[3].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos4Y": { ((LabMedusa)x).wayPointPosition[3].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos5X": { ((LabMedusa)x).wayPointPosition[4].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos5Y": { ((LabMedusa)x).wayPointPosition[4].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos6X": { ((LabMedusa)x).wayPointPosition[5].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos6Y": { ((LabMedusa)x).wayPointPosition[5].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos7X": { ((LabMedusa)x).wayPointPosition[6].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos7Y": { ((LabMedusa)x).wayPointPosition[6].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos8X": { ((LabMedusa)x).wayPointPosition[7].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointPos8Y": { ((LabMedusa)x).wayPointPosition[7].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction1": { ((LabMedusa)x).wayPointAction[0] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction2": { ((LabMedusa)x).wayPointAction[1] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction3": { ((LabMedusa)x).wayPointAction[2] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction4": { ((LabMedusa)x).wayPointAction[3] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction5": { ((LabMedusa)x).wayPointAction[4] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction6": { ((LabMedusa)x).wayPointAction[5] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction7": { ((LabMedusa)x).wayPointAction[6] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_wayPointAction8": { ((LabMedusa)x).wayPointAction[7] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_totalWayPoints": { ((LabMedusa)x).TotalWayPoints = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            case "LabMed_pingPong": { ((LabMedusa)x).PingPong = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                            default: { break; }
                        }
                    }
                }

                // An enemy marked DieOnce is skipped when Perma_Enemies holds an entry with this
                // map's Name, the same enemy Name and an equal Position. The position compared is
                // the scaled one, including any PositionY. In editing mode this check is skipped
                // and every enemy loads.
                bool YesYou = true;
                if (!Game1.EDITING_MODE && x.DieOnce)
                {
                    for (int i = 0; i < Game1.Perma_Enemies.Count; i++)
                    {
                        if (Name == Game1.Perma_Enemies[i].LevelName && x.Name == Game1.Perma_Enemies[i].Name && x.Position == Game1.Perma_Enemies[i].Position)
                        {
                            YesYou = false;
                        }
                    }
                }

                if (YesYou)
                {
                    // ChanceToSpawn is a percentage. When it is below 100, a Next(100) roll above
                    // it marks the enemy not alive. A value of 30 keeps the enemy alive on rolls 0
                    // to 30, which is 31 in 100. Enemies that roll dead are still added to
                    // Enemies.
                    if (x.ChanceToSpawn < 100 && Game1.RandomNumber.Next(100) > x.ChanceToSpawn)
                    {
                        x.Alive = false;
                    }
                    // Only these two types get Init here, and only after their waypoint properties
                    // have been set.
                    if (x is LabSpringWorm || x is LabMedusa)
                    {
                        x.Init();
                    }
                    Enemies.Add(x);
                }
            }
        }
        #endregion

        #region  Load LevelObjects
        /// <summary>
        /// Loads all the LevelObjects, which are 'special' animations that usually interact with the player on some level.
        /// </summary>
        /// <param name="doc"></param>
        private void loadLevelObjects(XmlDocument doc)
        {
            // x is reassigned for every entry. dragnum numbers DragableGeneric objects 1, 2, 3 in
            // file order, and saved Perma_Objects entries match on that number. Reordering
            // draggable objects in the map therefore changes which saved position each one takes.
            LevelObject x = new LevelObject();
            int dragnum = 1;

            foreach (XmlNode nodes in doc.ChildNodes[0].ChildNodes)
            {
                string name = nodes.Attributes["name"].Value.ToString();
                // LevelProperties holds settings, not an object. Its properties set Game1's Show_*
                // flags, Show_HUD and Zone, and it is never added to LevelObjects. Entries
                // processed before it still see the earlier Zone, which affects the SittingBird
                // check below.
                if (name == "LevelProperties")
                {
                    if (nodes.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode nodew in nodes.ChildNodes[0].ChildNodes) //Property Variables
                        {
                            switch (nodew.Attributes["name"].Value.ToString())
                            {
                                case "Show_Clouds": { Game1.Show_Clouds = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Show_Birds": { Game1.Show_Birds = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Show_Rain": { Game1.Show_Rain = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Show_Fog": { Game1.Show_Fog = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Show_Beams": { Game1.Show_Beams = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Show_Overlay": { Game1.Show_Overlay = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Show_Butterflies": { Game1.Show_Butterflies = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Show_HUD": { Game1.Show_HUD = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                // The int is cast without a range check; 0 to 4 map to overworld
                                // through labyrinth in declaration order.
                                case "ZONE": { Zone = (Zones)int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                default: { break; }
                            }
                        }
                    }
                }
                else //It's an actual level object
                {
                    // ObjectTypes.ReturnTile builds the object from its editor name. Coordinates
                    // are parsed as invariant-culture floats and scaled by 4, so x 12.5 becomes
                    // 50.
                    x = ObjectTypes.ReturnTile(name);

                    x.Position.X = float.Parse(nodes.Attributes["x"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat) * 4;
                    x.Position.Z = float.Parse(nodes.Attributes["y"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat) * 4;

                    if (nodes.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode nodew in nodes.ChildNodes[0].ChildNodes) //Property Variables
                        {
                            switch (nodew.Attributes["name"].Value.ToString())
                            {
                                // The generic keys up to Timer apply to any LevelObject. Note that
                                // PositionY and the sizes are parsed as ints, while velocities are
                                // parsed as floats.
                                case "PositionY": { x.Position.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "VelocityX": { x.Velocity.X = (float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat)); break; }
                                case "VelocityY": { x.Velocity.Y = (float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat)); break; }
                                case "VelocityZ": { x.Velocity.Z = (float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat)); break; }
                                case "SizeX": { x.Size.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SizeY": { x.Size.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SizeZ": { x.Size.Z = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "CenterX": { x.Center.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "CenterY": { x.Center.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Row": { x.Row = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Frame": { x.Frame = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Breakable": { x.Breakable = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Collidable": { x.Collidable = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "IDNumber": { x.IDNumber = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Health": { x.Health = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "InitNum": { x.InitCheckNum = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "PlayerSlideOff": { x.PlayerSlideOff = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SecondID": { x.SecondID = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "Timer": { x.Timer = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //CLASS-SPECIFIC VARIABLES HERE
                                case "nextLevelName": { ((Door)x).nextLevelName = nodew.Attributes["value"].Value.ToString(); break; }
                                // Class-specific keys from here on cast x to a particular type.
                                // Each key must appear only on objects of that type; otherwise the
                                // cast throws InvalidCastException and the whole level load stops.
                                case "GATEnextLevelName": { ((MineGate)x).nextLevelName = nodew.Attributes["value"].Value.ToString(); break; }

                                //PUSH BLOCK
                                case "PBstuck": { ((PushBlock)x).stuck = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //PickUpableGeneric
                                case "PUG_permanent": { ((PickUpableGeneric)x).permanent = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "PUG_drop": { ((PickUpableGeneric)x).dropSpecific = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //NPC
                                case "wayPointPos1X": { ((NPC)x).wayPointPosition[0].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                // NPC has three waypoint slots (indexes 0 to 2), each with an
                                // action and an xFirst flag. NPC_2 below has eight slots plus a
                                // total count and a ping-pong flag.
                                case "wayPointPos1Y": { ((NPC)x).wayPointPosition[0].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointPos2X": { ((NPC)x).wayPointPosition[1].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointPos2Y": { ((NPC)x).wayPointPosition[1].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointPos3X": { ((NPC)x).wayPointPosition[2].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointPos3Y": { ((NPC)x).wayPointPosition[2].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "wayPointAction1": { ((NPC)x).wayPointAction[0] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointAction2": { ((NPC)x).wayPointAction[1] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointAction3": { ((NPC)x).wayPointAction[2] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "wayPointXFirst1": { ((NPC)x).xFirst[0] = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointXFirst2": { ((NPC)x).xFirst[1] = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "wayPointXFirst3": { ((NPC)x).xFirst[2] = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "talkP1": { ((NPC)x).linePointer = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "NPCtravelDistanceX": { ((NPC)x).travelDistance.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPCtravelDistanceY": { ((NPC)x).travelDistance.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPCpattern": { ((NPC)x).pattern = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPCframeX": { ((NPC)x).FrameX = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "NPCproxInt": { ((NPC)x).proxInt = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPCproxRadiusX": { ((NPC)x).proxRadius.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPCproxRadiusY": { ((NPC)x).proxRadius.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //NPC_2
                                case "NPC2wayPointPos1X": { ((NPC_2)x).wayPointPosition[0].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos1Y": { ((NPC_2)x).wayPointPosition[0].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos2X": { ((NPC_2)x).wayPointPosition[1].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos2Y": { ((NPC_2)x).wayPointPosition[1].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos3X": { ((NPC_2)x).wayPointPosition[2].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos3Y": { ((NPC_2)x).wayPointPosition[2].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos4X": { ((NPC_2)x).wayPointPosition[3].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos4Y": { ((NPC_2)x).wayPointPosition[3].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos5X": { ((NPC_2)x).wayPointPosition[4].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos5Y": { ((NPC_2)x).wayPointPosition[4].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos6X": { ((NPC_2)x).wayPointPosition[5].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos6Y": { ((NPC_2)x).wayPointPosition[5].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos7X": { ((NPC_2)x).wayPointPosition[6].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos7Y": { ((NPC_2)x).wayPointPosition[6].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos8X": { ((NPC_2)x).wayPointPosition[7].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointPos8Y": { ((NPC_2)x).wayPointPosition[7].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "NPC2wayPointAction1": { ((NPC_2)x).wayPointAction[0] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointAction2": { ((NPC_2)x).wayPointAction[1] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointAction3": { ((NPC_2)x).wayPointAction[2] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointAction4": { ((NPC_2)x).wayPointAction[3] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointAction5": { ((NPC_2)x).wayPointAction[4] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointAction6": { ((NPC_2)x).wayPointAction[5] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointAction7": { ((NPC_2)x).wayPointAction[6] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2wayPointAction8": { ((NPC_2)x).wayPointAction[7] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "NPC2totalWayPoints": { ((NPC_2)x).TotalWayPoints = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2talkP1": { ((NPC_2)x).linePointer = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2pingPong": { ((NPC_2)x).PingPong = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "NPC2proxInt": { ((NPC_2)x).proxInt = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2proxRadiusX": { ((NPC_2)x).proxRadius.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2proxRadiusY": { ((NPC_2)x).proxRadius.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "NPC2startRandom": { ((NPC_2)x).StartRandom = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //CameraOverrider
                                case "opX": { ((CameraOverrider)x).overridePosition.X = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }
                                // CameraOverrider keys: the override position, overrideZoom,
                                // overrideROC and overridePOC are parsed as floats; the follow
                                // flags as Booleans; the min and max position limits as ints.
                                case "opY": { ((CameraOverrider)x).overridePosition.Y = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }
                                case "oZoom": { ((CameraOverrider)x).overrideZoom = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }
                                case "oROC": { ((CameraOverrider)x).overrideROC = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }
                                case "oPOC": { ((CameraOverrider)x).overridePOC = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }
                                case "followPX": { ((CameraOverrider)x).followPlayerX = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "followPY": { ((CameraOverrider)x).followPlayerY = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "minPX": { ((CameraOverrider)x).minXPosition = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "minPY": { ((CameraOverrider)x).minYPosition = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "maxPX": { ((CameraOverrider)x).maxXPosition = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "maxPY": { ((CameraOverrider)x).maxYPosition = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //MovingPlatform
                                case "MP_travelDistanceX": { ((MovingPlatform)x).travelDistance.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "MP_travelDistanceY": { ((MovingPlatform)x).travelDistance.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "MP_startPositionX": { ((MovingPlatform)x).startPosition.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "MP_startPositionY": { ((MovingPlatform)x).startPosition.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; ; }
                                case "MP_waitTime": { ((MovingPlatform)x).WAIT_TIME = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "MP_startCorner": { ((MovingPlatform)x).startCorner = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "MP_speed": { ((MovingPlatform)x).speed = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }
                                case "MP_IDNum": { ((MovingPlatform)x).IDNum = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "MP_OneWay": { ((MovingPlatform)x).OneWay = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //SwitchHit
                                case "SH_hasTimer": { ((SwitchHit)x).HasTimer = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SH_waitTime": { ((SwitchHit)x).WaitTime = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SH_group": { ((SwitchHit)x).isGroup = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //SwitchPressure
                                case "SP_group": { ((SwitchPressure)x).isGroup = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //FlipRect
                                case "FRbigone": { ((FlipRect)x).bigone = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //Firefly
                                case "FFPosX0": { ((Firefly)x).positions[0].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FFPosY0": { ((Firefly)x).positions[0].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FFPosX1": { ((Firefly)x).positions[1].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FFPosY1": { ((Firefly)x).positions[1].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FFPosX2": { ((Firefly)x).positions[2].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FFPosY2": { ((Firefly)x).positions[2].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FFPosX3": { ((Firefly)x).positions[3].X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FFPosY3": { ((Firefly)x).positions[3].Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //SpawnRectangle
                                case "SR_switchWalls": { ((SpawnRectangle)x).SwitchRaisingWalls = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SR_deleteForever": { ((SpawnRectangle)x).DeleteForever = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SR_openDoors": { ((SpawnRectangle)x).openDoors = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //FourWayLaser
                                case "FWLup": { ((FourWayLaser)x).up = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FWLdown": { ((FourWayLaser)x).down = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FWLleft": { ((FourWayLaser)x).left = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FWLright": { ((FourWayLaser)x).right = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                case "FWLtravX": { ((FourWayLaser)x).travelDist.X = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FWLtravY": { ((FourWayLaser)x).travelDist.Y = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FWLpattern": { ((FourWayLaser)x).pattern = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FWLstartCorner": { ((FourWayLaser)x).startCorner = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "FWLspeed": { ((FourWayLaser)x).speed = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }

                                //WasteSkull
                                case "WS_rot": { ((WasteSkull)x).rotation = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat); break; }

                                //SwitchArrow
                                case "SA_hasTimer": { ((SwitchArrow)x).HasTimer = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SA_waitTime": { ((SwitchArrow)x).WaitTime = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SA_rot": { ((SwitchArrow)x).rotation = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "SA_group": { ((SwitchArrow)x).isGroup = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //TrackJunction
                                case "TJ_a1": { ((TrackJunction)x).Avail1 = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "TJ_a2": { ((TrackJunction)x).Avail2 = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "TJ_a3": { ((TrackJunction)x).Avail3 = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "TJ_a4": { ((TrackJunction)x).Avail4 = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "TJ_a5": { ((TrackJunction)x).Avail5 = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "TJ_a6": { ((TrackJunction)x).Avail6 = Boolean.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                //ConduitNode
                                case "CN_laser1": { ((ConduitNode)x).groundLaser[0] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "CN_laser2": { ((ConduitNode)x).groundLaser[1] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "CN_laser3": { ((ConduitNode)x).groundLaser[2] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }
                                case "CN_laser4": { ((ConduitNode)x).groundLaser[3] = int.Parse(nodew.Attributes["value"].Value.ToString()); break; }

                                default: { break; }
                            }
                        }
                    }


                    // Fixes applied by object name after the properties. DragableGeneric gets its
                    // sequence number here, which overwrites any IDNumber property. SwitchBasic
                    // uses Row 1 when Game1.LevelName contains "morkla". SittingBird gets startY
                    // 66 when Zone is labyrinth at this point.
                    if (x.Name == "DragableGeneric")
                    {
                        x.IDNumber = dragnum;
                        dragnum++;
                    }
                    else if (x.Name == "SwitchBasic")
                    {
                        if (Game1.LevelName.Contains("morkla"))
                        {
                            x.Row = 1;
                        }
                    }
                    else if (x.Name == "BreakAwayPlatform")
                    {
                        // Writes code 18 into the collision cell under the platform. Position
                        // (200, 0, 300) marks row 300/64 = 4, column 200/64 = 3. This relies on
                        // Grid_Collision having been loaded already.
                        Grid_Collision[(int)x.Position.Z / 64, (int)x.Position.X / 64] = 18;
                    }
                    else if (x.Name == "SittingBird" && Zone == Zones.labyrinth)
                    {
                        ((SittingBird)x).startY = 66;
                    }
                    // Setting add2 to false drops the object after Init. Saved state uses this to
                    // leave certain object types out of the level.
                    bool add2 = true;

                    if (!Game1.EDITING_MODE)
                    {
                        // Draggable objects match saved entries by map name, type and sequence
                        // number, which is stored in State. They then take the saved position,
                        // clamped to stay 96 units inside the map edges; Width 20 limits X to the
                        // range 96 to 1184. Width and Height are already set because the collision
                        // layer loads first.
                        if (x.Name == "DragableGeneric")
                        {
                            for (int i = 0; i < Game1.Perma_Objects.Count; i++)
                            {
                                if (Name == Game1.Perma_Objects[i].LevelName && x.Name == Game1.Perma_Objects[i].Name && x.IDNumber == Game1.Perma_Objects[i].State)
                                {
                                    x.Position = Game1.Perma_Objects[i].Position;
                                    //Make sure it's in the level now.
                                    if (x.Position.X < 96) { x.Position.X = 96; }
                                    if (x.Position.X > Width * 64 - 96) { x.Position.X = Width * 64 - 96; }
                                    if (x.Position.Z < 96) { x.Position.Z = 96; }
                                    if (x.Position.Z > Height * 64 - 96) { x.Position.Z = Height * 64 - 96; }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < Game1.Perma_Objects.Count; i++)
                            {
                                if (Name == Game1.Perma_Objects[i].LevelName && x.Name == Game1.Perma_Objects[i].Name)
                                {
                                    // Other objects match saved entries by map name, type and
                                    // exact Position. The comparison is exact float equality, so
                                    // moving an object in the editor separates it from its saved
                                    // entry. Each case either puts the object into a saved frame
                                    // or state, or drops it through add2.
                                    if (x.Position == Game1.Perma_Objects[i].Position) //Position, not State
                                    {
                                        switch (x.Name)
                                        {
                                            //OBJECTS GOTTEN BY XML IDENTIFICATION
                                            case "Chest": { x.Frame = 7; break; }
                                            case "Chest_Small": { x.Frame = 3; break; }
                                            case "SpawnRectangle": { add2 = false; break; }
                                            case "KeyDoor": { add2 = false; break; }
                                            case "BombableWall": { add2 = false; break; }
                                            case "BombableGeneric": { add2 = false; break; }
                                            case "DoorArrowLock": { x.Frame = 1; x.Size.Y = 1; break; } //Doesn't need ID because they're never dragable. Use XML since they move
                                            case "DoorGate": { x.Frame = 0; x.Velocity.Y = 0; break; } //Same as above
                                            case "PickUpItem": { add2 = false; break; }
                                            case "HeartQuarter_PU": { add2 = false; break; }
                                            case "Coin_PU": { add2 = false; break; }
                                            case "BeamBlock": { add2 = false; break; }
                                            case "PickUpableGeneric": { add2 = false; break; }
                                            case "RaisingWall":
                                                {
                                                    // RaisingWall state 0 gives Frame 0 and Size.Y 0,
                                                    // and any other state gives Frame 6 and Size.Y 1.
                                                    // RaisingWall2 uses Frame 12 and Size.Y 16 for its
                                                    // non-zero state.
                                                    if (Game1.Perma_Objects[i].State == 0) { x.Frame = 0; x.Size.Y = 0; }
                                                    else { x.Frame = 6; x.Size.Y = 1; }
                                                    break;
                                                }
                                            case "RaisingWall2":
                                                {
                                                    if (Game1.Perma_Objects[i].State == 0) { x.Frame = 0; x.Size.Y = 0; }
                                                    else { x.Frame = 12; x.Size.Y = 16; }
                                                    break;
                                                }

                                            case "SwitchHit":
                                                {
                                                    // SwitchHit stores its saved state in Velocity.Z.
                                                    // The value 99 is turned into state 1 with Row 2,
                                                    // locked and with its timer off.
                                                    x.Velocity.Z = Game1.Perma_Objects[i].State;
                                                    if ((int)x.Velocity.Z == 99)
                                                    {
                                                        x.Velocity.Z = 1;
                                                        x.Row = 2;
                                                        ((SwitchHit)x).lockit = true;
                                                        ((SwitchHit)x).HasTimer = false;
                                                    }
                                                    break;
                                                }

                                            case "Statue": { x.Frame = 1; break; }
                                            case "PuzzlePlatform": { x.Frame = 5; break; }
                                            case "BuriedTreasure": { add2 = false; break; }
                                            case "SingingStoneController": { add2 = false; break; }
                                            // PuzzleSymbol takes its frame from Velocity.Y, which
                                            // comes from the map's VelocityY property.
                                            case "PuzzleSymbol": { x.Frame = (int)x.Velocity.Y; x.Row = 1; break; }
                                            case "AntiFairy": { add2 = false; break; }
                                            case "WasteSkull": { add2 = false; break; }
                                            case "BurnableGeneric": { add2 = false; break; }
                                            case "IceBlock": { add2 = false; break; }
                                            case "CemeteryGate": { x.Frame = 6; break; }

                                            case "WoodPost":
                                                {
                                                    x.Frame = 1;
                                                    x.Collidable = false;
                                                    x.Enemy_Collidable = false;
                                                    break;
                                                }
                                            case "RopeLadder":
                                                {
                                                    x.Frame = 7;
                                                    int xx, zz;
                                                    // The rope ladder writes code 43 into two vertically
                                                    // adjacent cells. Position (260, 0, 100) gives
                                                    // column (260+4)/64 = 4 and row (100+16)/64 = 1, so
                                                    // rows 1 and 2 of column 4 are written. A ladder in
                                                    // the last row would index past the grid and throw.
                                                    xx = (int)(x.Position.X + 4) / 64;
                                                    zz = (int)(x.Position.Z + 16) / 64;
                                                    Grid_Collision[zz, xx] = 43;
                                                    Grid_Collision[zz + 1, xx] = 43;
                                                    break;
                                                }
                                            case "SpawnDialogRect": { add2 = false; break; }
                                            case "FishingSpot": { add2 = false; break; }
                                            case "FrogStatue": { x.Frame = 1; break; }
                                            case "WaterSwitch": { x.Frame = 7; ((WaterSwitch)x).turnedOn = true; break; }
                                            // Velocity.Y is copied into Velocity.Z, which the
                                            // collision clearing after Init reads as the bridge
                                            // length.
                                            case "ExtendABridge": { x.Velocity.Z = x.Velocity.Y; break; }
                                            case "FloorTilePuzzle": { x.Row = 1; break; }
                                            case "TrackJunction": { x.Frame = Game1.Perma_Objects[i].State; break; }
                                            case "SongDoor": { add2 = false; break; }
                                            case "CemeterySwitch": { ((CemeterySwitch)x).locked = true; break; }
                                            // FlipPuzzle, TrackJunction, SpinBridge and
                                            // StraightOrTurn restore from the saved State value
                                            // rather than from a fixed frame.
                                            case "FlipPuzzle": { ((FlipPuzzle)x).ForceOpen(Game1.Perma_Objects[i].State); break; }
                                            case "LaserShooter": { add2 = false; break; }

                                            case "SpinBridge": { x.Row = Game1.Perma_Objects[i].State; break; }
                                            case "Brazier": { x.Frame = 1; ((Brazier)x).flameScale = 4; break; }
                                            case "TreeLordBaby": { x.Frame = 9; break; }
                                            case "NPC_2": { ((NPC_2)x).isGhost = 2; break; }
                                            case "StraightOrTurn": { x.Velocity.Y = Game1.Perma_Objects[i].State; x.Row = 1; ((StraightOrTurn)x).Locked = true; break; }

                                            default: { break; }
                                        }
                                    }
                                    else if (x.IDNumber == Game1.Perma_Objects[i].State)
                                    {
                                        switch (x.Name)
                                        {

                                            // When the position differs but IDNumber equals the
                                            // saved State, only NPC_2 reacts, by setting isGhost
                                            // to 2.
                                            case "NPC_2": { ((NPC_2)x).isGhost = 2; break; }
                                            default: { break; }
                                        }
                                    }
                                    else if (x is PushBlock && x.Row == 4)
                                    {
                                        // A Row 4 PushBlock whose position differs from a saved
                                        // entry of the same type takes that entry's position. When
                                        // several such entries exist, the last one in
                                        // Perma_Objects wins.
                                        x.Position = Game1.Perma_Objects[i].Position;
                                    }
                                }
                            }
                        }
                    }
                    // Init runs after all properties and saved state are applied, and it also runs
                    // for objects that add2 will drop.
                    x.Init();
                    // ExtendABridge clears its own cell, then clears cells along its direction:
                    // Velocity.X 1 goes toward lower rows, 2 toward higher columns, 3 toward
                    // higher rows and 4 toward lower columns. The loop steps i by 2 and clears the
                    // cell i/2 away, so Velocity.Z 7 clears offsets 1, 2 and 3. A length of 2 or
                    // less clears only the bridge's own cell. Cells outside the grid throw.
                    if (x.Name == "ExtendABridge")
                    {
                        Grid_Collision[(int)x.Position.Z / 64, (int)x.Position.X / 64] = 0;

                        if ((int)x.Velocity.X == 1)
                        {
                            for (int i = 2; i < (int)x.Velocity.Z; i += 2)
                            {
                                Grid_Collision[((int)x.Position.Z / 64) - (i / 2), (int)x.Position.X / 64] = 0;
                            }
                        }
                        else if ((int)x.Velocity.X == 2)
                        {
                            for (int i = 2; i < (int)x.Velocity.Z; i += 2)
                            {
                                Grid_Collision[((int)x.Position.Z / 64), ((int)x.Position.X / 64) + (i / 2)] = 0;
                            }
                        }
                        else if ((int)x.Velocity.X == 3)
                        {
                            for (int i = 2; i < (int)x.Velocity.Z; i += 2)
                            {
                                Grid_Collision[((int)x.Position.Z / 64) + (i / 2), (int)x.Position.X / 64] = 0;
                            }
                        }
                        else if ((int)x.Velocity.X == 4)
                        {
                            for (int i = 2; i < (int)x.Velocity.Z; i += 2)
                            {
                                Grid_Collision[((int)x.Position.Z / 64), ((int)x.Position.X / 64) - (i / 2)] = 0;
                            }
                        }
                    }
                    if (add2)
                    {
                        LevelObjects.Add(x);
                    }
                }
            }
        }
        #endregion

        #region  Load Lights
        /// <summary>
        /// Loads lights from the XmlDocument data and assigns them to the Lights list.
        /// </summary>
        /// <param name="doc"></param>
        private void loadLights(XmlDocument doc)
        {
            // temp is replaced by LightTypes.ReturnTile for every entry. A DarkLevelController
            // entry sets Game1.Dark_Level, and Game1.Darkness_Alpha from its Darkness_Level key,
            // and adds no light.
            Light temp = new Light();
            foreach (XmlNode nodes in doc.ChildNodes[0].ChildNodes)
            {
                string name = nodes.Attributes["name"].Value.ToString();
                if (name == "DarkLevelController")
                {
                    if (nodes.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode nodew in nodes.ChildNodes[0].ChildNodes) //Property Variables
                        {
                            switch (nodew.Attributes["name"].Value.ToString())
                            {
                                case "Dark_Level":
                                    {
                                        Game1.Dark_Level = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "Darkness_Level":
                                    {
                                        Game1.Darkness_Alpha = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                }
                else
                {
                    temp = LightTypes.ReturnTile(name);
                    // x and y are parsed as ints and scaled by 4. The x and y properties below
                    // overwrite them unscaled, in world units.
                    temp.position.X = int.Parse(nodes.Attributes["x"].Value.ToString()) * 4;
                    temp.position.Y = int.Parse(nodes.Attributes["y"].Value.ToString()) * 4;
                    if (nodes.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode nodew in nodes.ChildNodes[0].ChildNodes) //Property Variables
                        {
                            switch (nodew.Attributes["name"].Value.ToString())
                            {
                                case "height":
                                    {
                                        temp.height = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "width":
                                    {
                                        temp.width = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "startFrame":
                                    {
                                        temp.frame = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        // startFrame sets both the current frame and the starting
                                        // frame.
                                        temp.startFrame = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "totalFrames":
                                    {
                                        temp.totalFrames = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                // fps is parsed as an int, so a fractional value such as 1.5
                                // throws a FormatException here.
                                case "fps":
                                    {
                                        temp.fps = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "rotation":
                                    {
                                        temp.rotation = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                case "doesRotate":
                                    {
                                        // Boolean keys in this loader use Convert.ToBoolean, which
                                        // accepts "true" or "false" in any letter case and throws
                                        // FormatException for anything else.
                                        temp.doesRotate = Convert.ToBoolean(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "rotationSpeed":
                                    {
                                        temp.rotationSpeed = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                case "flickerPercent":
                                    {
                                        temp.flickerPercent = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "pingPong":
                                    {
                                        temp.pingPong = Convert.ToBoolean(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "flipHorizontally":
                                    {
                                        temp.flipHorizontally = Convert.ToBoolean(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "flipVertically":
                                    {
                                        temp.flipVertically = Convert.ToBoolean(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "startRandom":
                                    {
                                        temp.startRandom = Convert.ToBoolean(nodew.Attributes["value"].Value.ToString());
                                        if (Convert.ToBoolean(nodew.Attributes["value"].Value.ToString()) == true)
                                        {
                                            // The random start uses totalFrames and pauseOn as
                                            // they stand at this point, so properties listed after
                                            // startRandom do not affect it. frame ends up 0 to
                                            // totalFrames-1 and lightTimer 0 to pauseOn-1. A bound
                                            // of 0 yields 0.
                                            temp.frame = Game1.RandomNumber.Next(0, temp.totalFrames);
                                            temp.lightTimer = Game1.RandomNumber.Next(0, temp.pauseOn);
                                        }
                                        break;
                                    }
                                case "x":
                                    {
                                        temp.position.X = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "y":
                                    {
                                        temp.position.Y = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "frameOrder":
                                    {
                                        // frameOrder is a comma-separated list of ints. With two
                                        // or more entries, totalFrames becomes the list length, so
                                        // "0,2,1,2" gives 4. A single entry leaves totalFrames
                                        // unchanged. int.Parse accepts surrounding spaces, but any
                                        // other text throws.
                                        temp.frameOrder = Array.ConvertAll(nodew.Attributes["value"].Value.ToString().Split(','), int.Parse);
                                        if (temp.frameOrder.Length > 1)
                                        {
                                            temp.totalFrames = temp.frameOrder.Length;
                                        }
                                        break;
                                    }
                                case "intensity":
                                    {
                                        temp.intensity = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "opacity":
                                    {
                                        temp.opacity = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                case "colorR":
                                    {
                                        // Colour channels use byte.Parse, so values must be 0 to
                                        // 255; anything larger raises an OverflowException that
                                        // stops the load.
                                        temp.colour.R = byte.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "colorG":
                                    {
                                        temp.colour.G = byte.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "colorB":
                                    {
                                        temp.colour.B = byte.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "pauseOn":
                                    {
                                        temp.pauseOn = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "pauseOff":
                                    {
                                        temp.pauseOff = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "fadeInSpeed":
                                    {
                                        temp.fadeInSpeed = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                case "fadeOutSpeed":
                                    {
                                        temp.fadeOutSpeed = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                case "minOpacity":
                                    {
                                        temp.minOpacity = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "maxOpacity":
                                    {
                                        temp.maxOpacity = int.Parse(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "saveVariables":
                                    {
                                        temp.saveVariables = Convert.ToBoolean(nodew.Attributes["value"].Value.ToString());
                                        break;
                                    }
                                case "scale":
                                    {
                                        temp.scale = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                case "scaleY":
                                    {
                                        temp.scaleY = float.Parse(nodew.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                    // Every entry that is not a DarkLevelController becomes a light, including
                    // entries with no properties.
                    this.Lights.Add(temp);
                }
            }
        }
        #endregion

        #region  Load Animations
        /// <summary>
        /// Loads animations from the XmlDocument.
        /// </summary>
        /// <param name="doc"></param>
        private void loadAnimations(XmlDocument doc)
        {
            // Same pattern as loadLights, with extra keys for collision size and offset, centre,
            // depth, dim and zflipAddition. A collidable animation needs collWidth and collHeight
            // for the Coll_Anims rectangle that populateUsingGrid builds.
            AnimTile temp = new AnimTile();
            foreach (XmlNode nodes in doc.ChildNodes[0].ChildNodes)
            {
                temp = AnimationsTypes.ReturnTile(nodes.Attributes["name"].Value.ToString());
                temp.position.X = int.Parse(nodes.Attributes["x"].Value.ToString()) * 4;
                temp.position.Y = int.Parse(nodes.Attributes["y"].Value.ToString()) * 4;

                if (nodes.ChildNodes.Count > 0)
                {
                    foreach (XmlNode nodes2 in nodes.ChildNodes[0].ChildNodes)
                    {
                        switch (nodes2.Attributes["name"].Value.ToString())
                        {
                            case "height":
                                {
                                    temp.height = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "width":
                                {
                                    temp.width = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "startFrame":
                                {
                                    temp.frame = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    temp.startFrame = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "totalFrames":
                                {
                                    temp.totalFrames = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "fps":
                                {
                                    temp.fps = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "rotation":
                                {
                                    temp.rotation = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            case "doesRotate":
                                {
                                    temp.doesRotate = Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "rotationSpeed":
                                {
                                    temp.rotationSpeed = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            case "flickerPercent":
                                {
                                    temp.flickerPercent = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "pingPong":
                                {
                                    temp.pingPong = Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "collidable":
                                {
                                    temp.collidable = Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "flipHorizontally":
                                {
                                    temp.flipHorizontally = Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "flipVertically":
                                {
                                    temp.flipVertically = Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "zDepth":
                                {
                                    temp.zDepth = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            case "startRandom":
                                {
                                    temp.startRandom = Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString());
                                    if (Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString()) == true)
                                    {
                                        // Uses totalFrames as set so far. A frameOrder key listed
                                        // later can still change totalFrames, but not this frame.
                                        temp.frame = Game1.RandomNumber.Next(0, temp.totalFrames);
                                    }
                                    break;
                                }
                            case "offsetX":
                                {
                                    temp.offset.X = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "offsetY":
                                {
                                    temp.offset.Y = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "frameOrder":
                                {
                                    temp.frameOrder = Array.ConvertAll(nodes2.Attributes["value"].Value.ToString().Split(','), int.Parse);
                                    if (temp.frameOrder.Length > 1)
                                    {
                                        temp.totalFrames = temp.frameOrder.Length;
                                    }
                                    break;
                                }
                            case "collHeight":
                                {
                                    temp.collHeight = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "collWidth":
                                {
                                    temp.collWidth = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "dim":
                                {
                                    temp.dim = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "opacity":
                                {
                                    temp.opacity = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            case "centerX":
                                {
                                    temp.center.X = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "centerY":
                                {
                                    temp.center.Y = int.Parse(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "addzdepth":
                                {
                                    temp.additionalZdepth = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            case "zflipAddition":
                                {
                                    temp.zflipAddition = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            case "saveVariables":
                                {
                                    temp.saveVariables = Convert.ToBoolean(nodes2.Attributes["value"].Value.ToString());
                                    break;
                                }
                            case "scale":
                                {
                                    temp.scale = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            case "scaleY":
                                {
                                    temp.scaleY = float.Parse(nodes2.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
                // zDepth is derived here from the tile's Y plus four times its centre Y, so Y 300
                // and centerY 20 give 380. Any zDepth property read above is replaced, while
                // additionalZdepth from addzdepth is kept.
                temp.zDepth = temp.position.Y + (temp.center.Y * 4);
                this.Animations.Add(temp);
            }
        }
        #endregion
        #endregion

        #region -- -- PUBLIC FUNCTIONS -- -- 

        #region Load Collision Layer
        /// <summary>
        /// Parses the collision layer into an int[rows, columns] grid. Width and height come from
        /// the layer element's second and third attributes, read by position. Each tile value is
        /// the first attribute of the n-th child of the layer's first child node, so attribute
        /// order in the file matters.
        /// </summary>
        private static int[,] loadCollisionLayer(XmlDocument doc)
        {
            // Only a starting value; it is replaced once the real size is known.
            int[,] grid = new int[2, 1];
            int gridWidth = int.Parse(doc.ChildNodes[0].Attributes[1].Value);
            int gridHeight = int.Parse(doc.ChildNodes[0].Attributes[2].Value);
            grid = new int[gridHeight, gridWidth];
            int node = 0;

            // Tiles are stored row-major. With width 10, tile 25 goes to row 2, column 5. The
            // layer must hold at least height times width tile nodes, or the node lookup fails.
            for (int i = 0; i < gridHeight * gridWidth; i++)
            {
                // Parsed as uint because a horizontally flipped gid has bit 31 set, which is above
                // int.MaxValue and would make int.Parse throw.
                uint first = uint.Parse(doc.ChildNodes[0].ChildNodes[0].ChildNodes[node].Attributes[0].Value);
                node++;//Must increment since we have each tile value separated
                int tileval = 0;
                int xflip = 0;
                // Tiled stores flip flags in the top three bits of each gid: bit 31 horizontal,
                // bit 30 vertical, bit 29 diagonal. Here they are kept as xflip, yflip
                // and zflip and stripped from tileval.
                xflip = (int)(first & 0x80000000);
                // Each set flag is stripped in turn. tileval starts at 0, so the first flag found
                // copies first without its bit, and later flags clear their bit from that copy.
                // For 0xA0000002, the horizontal step gives 0x20000002 and the diagonal step
                // leaves 2.
                if (xflip != 0)
                {
                    xflip = 1;
                    if (tileval != 0)
                        tileval = tileval & 0x7FFFFFFF;
                    else
                        tileval = (int)first & 0x7FFFFFFF;
                }
                int yflip = 0;
                yflip = (int)first & 0x40000000;
                if (yflip != 0)
                {
                    yflip = 1;
                    if (tileval != 0)
                        tileval = tileval & ~0x40000000;
                    else
                        tileval = (int)first & ~0x40000000;
                }
                int zflip = 0;
                zflip = (int)first & 0x20000000;
                if (zflip != 0)
                {
                    zflip = 1;
                    if (tileval != 0)
                        tileval = tileval & ~0x20000000;
                    else
                        tileval = (int)first & ~0x20000000;
                }

                // When no flags are set tileval is still 0, so the raw value is used unchanged.
                if (tileval == 0)
                    tileval = (int)first;

                // Collision tiles 2, 6 and 11 encode orientation through their flips. Horizontal
                // alone, or diagonal alone, keeps the code; vertical alone adds 2; horizontal plus
                // diagonal adds 1; vertical plus diagonal adds 3. Tile 11 flipped vertically
                // becomes 13, which populateUsingGrid turns into a top-edge slope rect. When both
                // horizontal and vertical are set without diagonal, the vertical result wins.
                if (tileval == 2)
                {
                    if (xflip == 1 && zflip == 1) { tileval = 3; }
                    else if (yflip == 1 && zflip == 1) { tileval = 5; }
                    else
                    {
                        if (xflip == 1) { tileval = 2; }
                        if (yflip == 1) { tileval = 4; }
                    }
                }
                if (tileval == 6)
                {
                    if (xflip == 1 && zflip == 1) { tileval = 7; }
                    else if (yflip == 1 && zflip == 1) { tileval = 9; }
                    else
                    {
                        if (xflip == 1) { tileval = 6; }
                        if (yflip == 1) { tileval = 8; }
                    }
                }
                if (tileval == 11)
                {
                    if (xflip == 1 && zflip == 1) { tileval = 12; }
                    else if (yflip == 1 && zflip == 1) { tileval = 14; }
                    else
                    {
                        if (xflip == 1) { tileval = 11; }
                        if (yflip == 1) { tileval = 13; }
                    }
                }
                
                // Row is i divided by the width and column is the remainder, matching the
                // row-major order of the tile nodes.
                grid[i / gridWidth, i % gridWidth] = tileval;
            }
            return (grid);
        }
        #endregion

        #region Load Sprite Layer
        /// <summary>
        /// Loads a batch of tiles and passes them into our Grid.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="levelNum"></param>
        /// <returns></returns>
        private static int[][][] loadSpriteLayer(XmlDocument doc, int levelNum)
        {
            // Same gid parsing as loadCollisionLayer, except that no codes are remapped. Every
            // cell keeps its id and its three flip bits separately. DrawTiles later turns the bits
            // into rotation or mirroring.
            int[][][] grid;
            int gridWidth = int.Parse(doc.ChildNodes[0].Attributes[1].Value);
            int gridHeight = int.Parse(doc.ChildNodes[0].Attributes[2].Value);
            // The [rows][columns][4] arrays are allocated up front, so every cell has its array,
            // including empty cells whose id stays 0.
            grid = new int[gridHeight][][];
            for (int i = 0; i < gridHeight; i++)
            {
                grid[i] = new int[gridWidth][];
                for (int j = 0; j < gridWidth; j++)
                {
                    grid[i][j] = new int[4];  //[0] = tile value, [1] = horizontal flip, [2] = vertical flip, [3] = diagonal flip
                }
            }

            int node = 0;
            for (int i = 0; i < gridHeight * gridWidth; i++)
            {
                // Parsed as uint for the same reason as in loadCollisionLayer: bit 31 marks a
                // horizontal flip.
                uint first = uint.Parse(doc.ChildNodes[0].ChildNodes[0].ChildNodes[node].Attributes[0].Value);
                node++;//Must increment since we have each tile value separated
                int tileval = 0;
                int xflip = 0;
                xflip = (int)(first & 0x80000000);
                if (xflip != 0)
                {
                    xflip = 1;
                    if (tileval != 0)
                        tileval = tileval & 0x7FFFFFFF;
                    else
                        tileval = (int)first & 0x7FFFFFFF;
                }
                int yflip = 0;
                yflip = (int)first & 0x40000000;
                if (yflip != 0)
                {
                    yflip = 1;
                    if (tileval != 0)
                        tileval = tileval & ~0x40000000;
                    else
                        tileval = (int)first & ~0x40000000;
                }
                int zflip = 0;
                zflip = (int)first & 0x20000000;
                if (zflip != 0)
                {
                    zflip = 1;
                    if (tileval != 0)
                        tileval = tileval & ~0x20000000;
                    else
                        tileval = (int)first & ~0x20000000;
                }

                if (tileval == 0)
                    tileval = (int)first;

                // Slot 0 gets the id with flags removed, and slots 1 to 3 get each flag as 0 or 1.
                grid[i / gridWidth][i % gridWidth][0] = tileval;
                grid[i / gridWidth][i % gridWidth][1] = xflip;
                grid[i / gridWidth][i % gridWidth][2] = yflip;
                grid[i / gridWidth][i % gridWidth][3] = zflip;
            }
            return (grid);
        }
        #endregion

        #region Draw Tiles
        /// <summary>
        /// Draws the tiles, using the scrolling Grid which was assigned earlier.
        /// </summary>
        /// <param name="spriteBatch">Sprite batch to draw on.</param>
        public void DrawTiles(SpriteBatch spriteBatch)
        {
            // Draws the five tile layers, limited to cells near the camera. Sheet tiles are 16 by
            // 16 pixels and are drawn at scale 4 around their centre, so each covers one 64-unit
            // cell.
            int tileId;
            int tiley = 0;
            int tilex = 0;

            SpriteEffects se = SpriteEffects.None;
            Texture2D tilesetToUse;
            float rotation = 0;

            int[][][] grid;

            // The visible window is measured in cells from the camera centre. cameraMinimumY and
            // cameraMaxY bound the column index x and come from Camera.Center.X and ScreenWidth.
            // cameraMinimumX and cameraMaxX bound the row index y and come from Center.Y and
            // ScreenHeight. A centre of (1280, 720) on a 1280 by 720 screen gives columns 9 to 31
            // and rows 5 to 17, since the maxima are exclusive.
            int Level_Height = Grid_Collision.GetLength(0);
            int Level_Width = Grid_Collision.GetLength(1);

            //New UberOptimized functionality!
            int cameraMinimumY = (int)Game1.Camera.Center.X / 64 - Game1.ScreenWidth / 64 / 2 - 1;
            int cameraMaxY = (int)Game1.Camera.Center.X / 64 + Game1.ScreenWidth / 64 / 2 + 2;
            int cameraMinimumX = (int)Game1.Camera.Center.Y / 64 - Game1.ScreenHeight / 64 / 2 - 1;
            int cameraMaxX = (int)Game1.Camera.Center.Y / 64 + Game1.ScreenHeight / 64 / 2 + 2;

            // Clamped to the collision grid's size so the loops stay inside the map.
            if (cameraMinimumY < 0) { cameraMinimumY = 0; }
            if (cameraMaxY > Level_Width) { cameraMaxY = Level_Width; }
            if (cameraMinimumX < 0) { cameraMinimumX = 0; }
            if (cameraMaxX > Level_Height) { cameraMaxX = Level_Height; }

            // While any editor is debugging, the whole map is drawn instead of the camera window.
            if (Game1.animEditor.debugging || Game1.objectEditor.debugging || Game1.lightEditor.debugging || Game1.enemyEditor.debugging) //Force show edges if we're in an editor
            {
                cameraMinimumY = 0;
                cameraMinimumX = 0;
                cameraMaxY = Grid_Collision.GetLength(1);
                cameraMaxX = Grid_Collision.GetLength(0);
            }

            for (int z = 1; z <= 5; z++)
            {
                switch(z) //Loops through each layer, using the appropriate grid each time
                {
                    case 1: { grid = Grid_1; break; }
                    case 2: { grid = Grid_2; break; }
                    case 3: { grid = Grid_3; break; }
                    case 4: { grid = Grid_4; break; }
                    case 5: { grid = Grid_5; break; }
                    default: { grid = new int[0][][]; break; } //Should never happen, but just in case.
                }

                // Clamped again against each layer's own size. Reading grid[0] requires the layer
                // to have at least one row.
                if (cameraMinimumY < 0) { cameraMinimumY = 0; }
                if (cameraMaxY > grid[0].Length) { cameraMaxY = grid[0].Length; }
                if (cameraMinimumX < 0) { cameraMinimumX = 0; }
                if (cameraMaxX > grid.Length) { cameraMaxX = grid.Length; }
                
                // Debug grid overlay for SHOWCOLL 3 and above. It draws 16 horizontal and 22
                // vertical lines, each 1400 pixels long, starting from the cell 11 columns left of
                // and 8 rows above the camera centre. SHOWCOLL 4 or more adds faint orange lines
                // offset by half a cell.
                if (Game1.SHOWCOLL > 2) //Draw Lines on Screen
                {
                    int x = (int)Game1.Camera.Center.X / 64 - 11;
                    int y = (int)Game1.Camera.Center.Y / 64 - 8;
                    if (x < 0) { x = 0; }
                    if (y < 0) { y = 0; }
                    for (int c = y; c < y + 16; c++)
                    {
                        spriteBatch.Draw(Game1.square, new Vector2(x * 64, c * 64), new Rectangle(0, 0, 1400, 1), Color.White * 0.5f, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 6001f);
                        //Offset Line
                        if (Game1.SHOWCOLL > 3)
                        {
                            spriteBatch.Draw(Game1.square, new Vector2(x * 64, c * 64 + 32), new Rectangle(0, 0, 1400, 1), Color.Orange * 0.1f, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 6002f);
                        }
                    }
                    for (int c = x; c < x + 22; c++)
                    {
                        spriteBatch.Draw(Game1.square, new Vector2(c * 64, y * 64), new Rectangle(0, 0, 1, 1400), Color.White * 0.5f, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 6003f);
                        //Offset Line
                        if (Game1.SHOWCOLL > 3)
                        {
                            spriteBatch.Draw(Game1.square, new Vector2(c * 64 + 32, y * 64), new Rectangle(0, 0, 1, 1400), Color.Orange * 0.1f, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 6004f);
                        }
                    }
                }


                for (int y = cameraMinimumX; y < cameraMaxX; y++)
                {
                    for (int x = cameraMinimumY; x < cameraMaxY; x++)
                    {
                        // SHOWCOLL 1 to 3 overlays collision codes 1 to 9, on the first layer's
                        // pass only, at half alpha. Each code is drawn from tileset1's top row at
                        // column code-1, so code 4 uses the 16-pixel square at x 48.
                        if (Game1.SHOWCOLL > 0 && Game1.SHOWCOLL < 4 && z == 1 && Grid_Collision[y, x] > 0 && Grid_Collision[y, x] < 10)
                        {
                            spriteBatch.Draw(Game1.tileset1, new Vector2(x * 64 + 32, y * 64 + 32), new Rectangle((Grid_Collision[y, x] - 1) * 16, 0, 16, 16), Color.White * 0.5f, 0f, new Vector2(8, 8), 4f, SpriteEffects.None, 6000f);
                        }

                        tileId = grid[y][x][0];

                        tilesetToUse = Game1.tileset1;
                        Point loca2 = new Point(0, 1024);

                        // Ids above 3600 belong to tileset2 and are rebased, so 3661 becomes 61.
                        // With USE_TAOS, both sheets are read from masterTileset: tileset1 at
                        // offset (0, 1024) and tileset2 at (960, 1024). Without it, the separate
                        // textures are used at offset (0, 0).
                        if (tileId > 3600)
                        {
                            tilesetToUse = Game1.tileset2;
                            tileId -= 3600;
                            loca2.X = 960;
                            loca2.Y = 1024;
                        }
                        if (Game1.USE_TAOS)
                        {
                            tilesetToUse = Game1.masterTileset;
                        }
                        else
                        {
                            loca2 = new Point(0, 0);
                        }

                        // Id 0 is an empty cell and draws nothing.
                        if (tileId != 0)
                        {
                            float alpha = 1f;
                            se = SpriteEffects.None;
                            rotation = 0f;
                            int xFlip, yFlip, zFlip;

                            xFlip = grid[y][x][1];
                            yFlip = grid[y][x][2];
                            zFlip = grid[y][x][3];

                            // Flip bits become transforms, using the same pairings
                            // loadCollisionLayer uses. Horizontal plus diagonal rotates by +90
                            // degrees, and vertical plus diagonal by -90 degrees. Otherwise the
                            // horizontal and vertical mirror flags are combined, and diagonal
                            // alone draws unflipped.
                            if (xFlip == 1 && zFlip == 1)
                            {
                                rotation = MathHelper.PiOver2;
                            }
                            else if (yFlip == 1 && zFlip == 1)
                            {
                                rotation = -MathHelper.PiOver2;
                            }
                            else
                            {
                                if (xFlip == 1)
                                {
                                    se = SpriteEffects.FlipHorizontally;
                                }
                                if (yFlip == 1)
                                {
                                    se = se | SpriteEffects.FlipVertically;
                                }
                            }

                            // Ids are 1-based in a 60-column sheet. tiley is id / 60, minus one
                            // when the id is an exact multiple of 60, and tilex is id - tiley*60 -
                            // 1. Id 61 gives row 1, column 0; id 60 gives row 0, column 59.
                            tiley = tileId / 60;
                            if (tiley * 60 == tileId)
                            {
                                tiley--;
                            }

                            tilex = tileId - (tiley * 60) - 1;

                            Vector2 positionToUse = new Vector2(x * 64 + 32, y * 64 + 32);
                            float zDDepthToUse = positionToUse.Y;

                            // Layers 1 to 3 use the constant depths 1, 2 and 3. Layer 5 uses
                            // Height*64 + 300, beyond the last row's depth. Layer 4 is handled in
                            // the final branch.
                            if (z == 1)
                            {
                                zDDepthToUse = 1f;
                            }
                            else if (z == 2)
                            {
                                zDDepthToUse = 2f;
                            }
                            else if (z == 3)
                            {
                                zDDepthToUse = 3f;
                            }
                            else if (z == 5)
                            {
                                zDDepthToUse = (Height * 64) + 300;
                            }
                            else
                            {
                                // Layer 4 starts from the cell centre's Y plus 8. Sheet rows 52 to
                                // 57 add 384 down to 64 in steps of 64, sheet row 59 subtracts 64,
                                // and row 58 adds nothing. Rows above 51 also add tilex/100, while
                                // rows up to 51 are flattened to 3.1. For example, grid row 10 (Y
                                // 672) with sheet row 54, column 7 gives 672+8+256+0.07 = 936.07.
                                zDDepthToUse += 8;

                                if (tiley == 52)
                                {
                                    zDDepthToUse += 384;
                                }
                                else if (tiley == 53)
                                {
                                    zDDepthToUse += 320;
                                }
                                else if (tiley == 54)
                                {
                                    zDDepthToUse += 256;
                                }
                                else if (tiley == 55)
                                {
                                    zDDepthToUse += 192;
                                }
                                else if (tiley == 56)
                                {
                                    zDDepthToUse += 128;
                                }
                                else if (tiley == 57)
                                {
                                    zDDepthToUse += 64;
                                }
                                else if (tiley == 59)
                                {
                                    zDDepthToUse -= 64;
                                }

                                if (tiley > 51)
                                {
                                    zDDepthToUse += (tilex / 100f);
                                }
                                else
                                {
                                    zDDepthToUse = 3.1f;
                                }

                                // On water levels, layer 4 instead draws at depth 4.001 with
                                // Game1.WaterLevelAlpha. While the water is not rising and that
                                // alpha is above 0, the depth becomes Height*64.
                                if (Game1.IsWaterLevel)
                                {
                                    zDDepthToUse = 4.001f;
                                    alpha = Game1.WaterLevelAlpha;
                                    if (Game1.WaterLevelUp == false && Game1.WaterLevelAlpha > 0f)
                                    {
                                        zDDepthToUse = Height * 64;
                                    }
                                }
                            }


                            // The source rectangle is the sheet offset plus 16 times the column
                            // and row. Origin (8, 8) is the tile's centre, matching the
                            // cell-centre position at x*64+32, y*64+32.
                            if (Game1.USE_TAOS)
                            {
                                spriteBatch.Draw(Game1.masterTileset, positionToUse, new Rectangle(loca2.X + tilex * 16, loca2.Y + tiley * 16, 16, 16), Color.White*alpha, rotation, new Vector2(8, 8), 4f, se, zDDepthToUse);
                            }
                            else
                            {
                                spriteBatch.Draw(tilesetToUse, positionToUse, new Rectangle(loca2.X + tilex * 16, loca2.Y + tiley * 16, 16, 16), Color.White*alpha, rotation, new Vector2(8, 8), 4f, se, zDDepthToUse);
                            }
                        }
                    }
                }
            }
        }
        #endregion


        
        #region ChangeAnimTile
        /// <summary>
        /// Advances the animated water tiles to their next frame.
        /// </summary>
        /// 
        public void ChangeAnimTile()
        {
            // Each call moves every animated tile one frame by rewriting its id in place. The
            // animated ids are 2401 to 3120, which are sheet rows 40 to 51 of tileset1: 2401/60 is
            // 40, and 3120 is the last id of row 51.
            int xmin = 0;
            int xmax = Grid_Collision.GetLength(1);
            int ymin = 0;
            int ymax = Grid_Collision.GetLength(0);

            // oddeven flips first, so the first call runs the half-rate group, the second skips
            // it, and so on.
            if (oddeven) { oddeven = false; } else { oddeven = true; }

            for (int y = ymin; y < ymax; y++)
            {
                for (int x = xmin; x < xmax; x++)
                {
                    // Grid_4 animates only on water levels, while Grid_2 below animates on every
                    // level. Only the id in slot 0 changes; the flip bits are kept.
                    if (Game1.IsWaterLevel)
                    {
                        if (Grid_4[y][x][0] > 2400 && Grid_4[y][x][0] < 3121)
                        {
                            // For each sheet-row base i (2400, 2460, up to 3060), offsets 1-4,
                            // 5-8, 9-16 and 17-24 form loops that advance on every call. For
                            // example, 2404 goes back to 2401 and 2416 to 2409. A tile changes at
                            // most once per call, because its new id stays inside the same 60-id
                            // row, which later values of i do not test.
                            for (int i = 2400; i < 3120; i += 60)
                            {
                                if (Grid_4[y][x][0] == i + 1) { Grid_4[y][x][0] = i + 2; } else if (Grid_4[y][x][0] == i + 2) { Grid_4[y][x][0] = i + 3; } else if (Grid_4[y][x][0] == i + 3) { Grid_4[y][x][0] = i + 4; } else if (Grid_4[y][x][0] == i + 4) { Grid_4[y][x][0] = i + 1; }
                                else if (Grid_4[y][x][0] == i + 5) { Grid_4[y][x][0] = i + 6; } else if (Grid_4[y][x][0] == i + 6) { Grid_4[y][x][0] = i + 7; } else if (Grid_4[y][x][0] == i + 7) { Grid_4[y][x][0] = i + 8; } else if (Grid_4[y][x][0] == i + 8) { Grid_4[y][x][0] = i + 5; }
                                else if (Grid_4[y][x][0] == i + 9) { Grid_4[y][x][0] = i + 10; } else if (Grid_4[y][x][0] == i + 10) { Grid_4[y][x][0] = i + 11; } else if (Grid_4[y][x][0] == i + 11) { Grid_4[y][x][0] = i + 12; } else if (Grid_4[y][x][0] == i + 12) { Grid_4[y][x][0] = i + 13; }
                                else if (Grid_4[y][x][0] == i + 13) { Grid_4[y][x][0] = i + 14; } else if (Grid_4[y][x][0] == i + 14) { Grid_4[y][x][0] = i + 15; } else if (Grid_4[y][x][0] == i + 15) { Grid_4[y][x][0] = i + 16; } else if (Grid_4[y][x][0] == i + 16) { Grid_4[y][x][0] = i + 9; }
                                else if (Grid_4[y][x][0] == i + 17) { Grid_4[y][x][0] = i + 18; } else if (Grid_4[y][x][0] == i + 18) { Grid_4[y][x][0] = i + 19; } else if (Grid_4[y][x][0] == i + 19) { Grid_4[y][x][0] = i + 20; } else if (Grid_4[y][x][0] == i + 20) { Grid_4[y][x][0] = i + 21; }
                                else if (Grid_4[y][x][0] == i + 21) { Grid_4[y][x][0] = i + 22; } else if (Grid_4[y][x][0] == i + 22) { Grid_4[y][x][0] = i + 23; } else if (Grid_4[y][x][0] == i + 23) { Grid_4[y][x][0] = i + 24; } else if (Grid_4[y][x][0] == i + 24) { Grid_4[y][x][0] = i + 17; }

                                // Offsets 25-28, 29-32, 33-40, 41-44 and 45-60 advance only on
                                // calls where oddeven is true. For example, 2460 wraps to 2445 and
                                // 2440 wraps to 2433.
                                if (oddeven)
                                {
                                    if (Grid_4[y][x][0] == i + 25) { Grid_4[y][x][0] = i + 26; } else if (Grid_4[y][x][0] == i + 26) { Grid_4[y][x][0] = i + 27; } else if (Grid_4[y][x][0] == i + 27) { Grid_4[y][x][0] = i + 28; } else if (Grid_4[y][x][0] == i + 28) { Grid_4[y][x][0] = i + 25; }
                                    else if (Grid_4[y][x][0] == i + 29) { Grid_4[y][x][0] = i + 30; } else if (Grid_4[y][x][0] == i + 30) { Grid_4[y][x][0] = i + 31; } else if (Grid_4[y][x][0] == i + 31) { Grid_4[y][x][0] = i + 32; } else if (Grid_4[y][x][0] == i + 32) { Grid_4[y][x][0] = i + 29; }
                                    else if (Grid_4[y][x][0] == i + 33) { Grid_4[y][x][0] = i + 34; } else if (Grid_4[y][x][0] == i + 34) { Grid_4[y][x][0] = i + 35; } else if (Grid_4[y][x][0] == i + 35) { Grid_4[y][x][0] = i + 36; } else if (Grid_4[y][x][0] == i + 36) { Grid_4[y][x][0] = i + 37; }
                                    else if (Grid_4[y][x][0] == i + 37) { Grid_4[y][x][0] = i + 38; } else if (Grid_4[y][x][0] == i + 38) { Grid_4[y][x][0] = i + 39; } else if (Grid_4[y][x][0] == i + 39) { Grid_4[y][x][0] = i + 40; } else if (Grid_4[y][x][0] == i + 40) { Grid_4[y][x][0] = i + 33; }
                                    else if (Grid_4[y][x][0] == i + 41) { Grid_4[y][x][0] = i + 42; } else if (Grid_4[y][x][0] == i + 42) { Grid_4[y][x][0] = i + 43; } else if (Grid_4[y][x][0] == i + 43) { Grid_4[y][x][0] = i + 44; } else if (Grid_4[y][x][0] == i + 44) { Grid_4[y][x][0] = i + 41; }
                                    else if (Grid_4[y][x][0] == i + 45) { Grid_4[y][x][0] = i + 46; } else if (Grid_4[y][x][0] == i + 46) { Grid_4[y][x][0] = i + 47; } else if (Grid_4[y][x][0] == i + 47) { Grid_4[y][x][0] = i + 48; } else if (Grid_4[y][x][0] == i + 48) { Grid_4[y][x][0] = i + 49; }
                                    else if (Grid_4[y][x][0] == i + 49) { Grid_4[y][x][0] = i + 50; } else if (Grid_4[y][x][0] == i + 50) { Grid_4[y][x][0] = i + 51; } else if (Grid_4[y][x][0] == i + 51) { Grid_4[y][x][0] = i + 52; } else if (Grid_4[y][x][0] == i + 52) { Grid_4[y][x][0] = i + 53; }
                                    else if (Grid_4[y][x][0] == i + 53) { Grid_4[y][x][0] = i + 54; } else if (Grid_4[y][x][0] == i + 54) { Grid_4[y][x][0] = i + 55; } else if (Grid_4[y][x][0] == i + 55) { Grid_4[y][x][0] = i + 56; } else if (Grid_4[y][x][0] == i + 56) { Grid_4[y][x][0] = i + 57; }
                                    else if (Grid_4[y][x][0] == i + 57) { Grid_4[y][x][0] = i + 58; } else if (Grid_4[y][x][0] == i + 58) { Grid_4[y][x][0] = i + 59; } else if (Grid_4[y][x][0] == i + 59) { Grid_4[y][x][0] = i + 60; } else if (Grid_4[y][x][0] == i + 60) { Grid_4[y][x][0] = i + 45; }
                                }
                            }
                        }
                    }
                    // Same cycle table as Grid_4, applied to every layer-2 cell in the 2401 to
                    // 3120 range.
                    if (Grid_2[y][x][0] > 2400 && Grid_2[y][x][0] < 3121)
                    {
                        for (int i = 2400; i < 3120; i += 60)
                        {
                            if (Grid_2[y][x][0] == i + 1) { Grid_2[y][x][0] = i + 2; } else if (Grid_2[y][x][0] == i + 2) { Grid_2[y][x][0] = i + 3; } else if (Grid_2[y][x][0] == i + 3) { Grid_2[y][x][0] = i + 4; } else if (Grid_2[y][x][0] == i + 4) { Grid_2[y][x][0] = i + 1; }
                            else if (Grid_2[y][x][0] == i + 5) { Grid_2[y][x][0] = i + 6; } else if (Grid_2[y][x][0] == i + 6) { Grid_2[y][x][0] = i + 7; } else if (Grid_2[y][x][0] == i + 7) { Grid_2[y][x][0] = i + 8; } else if (Grid_2[y][x][0] == i + 8) { Grid_2[y][x][0] = i + 5; }
                            else if (Grid_2[y][x][0] == i + 9) { Grid_2[y][x][0] = i + 10; } else if (Grid_2[y][x][0] == i + 10) { Grid_2[y][x][0] = i + 11; } else if (Grid_2[y][x][0] == i + 11) { Grid_2[y][x][0] = i + 12; } else if (Grid_2[y][x][0] == i + 12) { Grid_2[y][x][0] = i + 13; }
                            else if (Grid_2[y][x][0] == i + 13) { Grid_2[y][x][0] = i + 14; } else if (Grid_2[y][x][0] == i + 14) { Grid_2[y][x][0] = i + 15; } else if (Grid_2[y][x][0] == i + 15) { Grid_2[y][x][0] = i + 16; } else if (Grid_2[y][x][0] == i + 16) { Grid_2[y][x][0] = i + 9; }
                            else if (Grid_2[y][x][0] == i + 17) { Grid_2[y][x][0] = i + 18; } else if (Grid_2[y][x][0] == i + 18) { Grid_2[y][x][0] = i + 19; } else if (Grid_2[y][x][0] == i + 19) { Grid_2[y][x][0] = i + 20; } else if (Grid_2[y][x][0] == i + 20) { Grid_2[y][x][0] = i + 21; }
                            else if (Grid_2[y][x][0] == i + 21) { Grid_2[y][x][0] = i + 22; } else if (Grid_2[y][x][0] == i + 22) { Grid_2[y][x][0] = i + 23; } else if (Grid_2[y][x][0] == i + 23) { Grid_2[y][x][0] = i + 24; } else if (Grid_2[y][x][0] == i + 24) { Grid_2[y][x][0] = i + 17; }

                            if (oddeven)
                            {
                                if (Grid_2[y][x][0] == i + 25) { Grid_2[y][x][0] = i + 26; } else if (Grid_2[y][x][0] == i + 26) { Grid_2[y][x][0] = i + 27; } else if (Grid_2[y][x][0] == i + 27) { Grid_2[y][x][0] = i + 28; } else if (Grid_2[y][x][0] == i + 28) { Grid_2[y][x][0] = i + 25; }
                                else if (Grid_2[y][x][0] == i + 29) { Grid_2[y][x][0] = i + 30; } else if (Grid_2[y][x][0] == i + 30) { Grid_2[y][x][0] = i + 31; } else if (Grid_2[y][x][0] == i + 31) { Grid_2[y][x][0] = i + 32; } else if (Grid_2[y][x][0] == i + 32) { Grid_2[y][x][0] = i + 29; }
                                else if (Grid_2[y][x][0] == i + 33) { Grid_2[y][x][0] = i + 34; } else if (Grid_2[y][x][0] == i + 34) { Grid_2[y][x][0] = i + 35; } else if (Grid_2[y][x][0] == i + 35) { Grid_2[y][x][0] = i + 36; } else if (Grid_2[y][x][0] == i + 36) { Grid_2[y][x][0] = i + 37; }
                                else if (Grid_2[y][x][0] == i + 37) { Grid_2[y][x][0] = i + 38; } else if (Grid_2[y][x][0] == i + 38) { Grid_2[y][x][0] = i + 39; } else if (Grid_2[y][x][0] == i + 39) { Grid_2[y][x][0] = i + 40; } else if (Grid_2[y][x][0] == i + 40) { Grid_2[y][x][0] = i + 33; }
                                else if (Grid_2[y][x][0] == i + 41) { Grid_2[y][x][0] = i + 42; } else if (Grid_2[y][x][0] == i + 42) { Grid_2[y][x][0] = i + 43; } else if (Grid_2[y][x][0] == i + 43) { Grid_2[y][x][0] = i + 44; } else if (Grid_2[y][x][0] == i + 44) { Grid_2[y][x][0] = i + 41; }
                                else if (Grid_2[y][x][0] == i + 45) { Grid_2[y][x][0] = i + 46; } else if (Grid_2[y][x][0] == i + 46) { Grid_2[y][x][0] = i + 47; } else if (Grid_2[y][x][0] == i + 47) { Grid_2[y][x][0] = i + 48; } else if (Grid_2[y][x][0] == i + 48) { Grid_2[y][x][0] = i + 49; }
                                else if (Grid_2[y][x][0] == i + 49) { Grid_2[y][x][0] = i + 50; } else if (Grid_2[y][x][0] == i + 50) { Grid_2[y][x][0] = i + 51; } else if (Grid_2[y][x][0] == i + 51) { Grid_2[y][x][0] = i + 52; } else if (Grid_2[y][x][0] == i + 52) { Grid_2[y][x][0] = i + 53; }
                                else if (Grid_2[y][x][0] == i + 53) { Grid_2[y][x][0] = i + 54; } else if (Grid_2[y][x][0] == i + 54) { Grid_2[y][x][0] = i + 55; } else if (Grid_2[y][x][0] == i + 55) { Grid_2[y][x][0] = i + 56; } else if (Grid_2[y][x][0] == i + 56) { Grid_2[y][x][0] = i + 57; }
                                else if (Grid_2[y][x][0] == i + 57) { Grid_2[y][x][0] = i + 58; } else if (Grid_2[y][x][0] == i + 58) { Grid_2[y][x][0] = i + 59; } else if (Grid_2[y][x][0] == i + 59) { Grid_2[y][x][0] = i + 60; } else if (Grid_2[y][x][0] == i + 60) { Grid_2[y][x][0] = i + 45; }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

    }
}
