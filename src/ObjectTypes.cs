/*
 * Looks up level object types by name: ReturnTile turns a type string into a new object of the
 * matching class, and objecttypes lists the names offered for that call. Each new object is placed
 * at Vector3.Zero, so the caller sets its real position and properties afterwards. A name with no
 * branch produces a plain LevelObject instead of failing, so any string can be passed. A new
 * object type needs both a branch in ReturnTile and its name in objecttypes to be creatable and
 * listed.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Holds only static members, so it is used through the class name and never needs an instance.
    /// </summary>
    public class ObjectTypes //for the map editor
    {
        //------------------------ CREATING THE LEVEL OBJECTS BASED ON STRING TYPES ------------
        static public LevelObject cursorTarget;

        /// <summary>
        /// Compares type against each name in turn with exact, case-sensitive string equality and
        /// returns on the first match, so "door" or " Door" fall through to the fallback. The names
        /// are all distinct, so the order of checks changes only how many comparisons run, not the
        /// result; TempleFireVent is tested against every earlier string first. A null type matches
        /// nothing, since == between null and a literal is false.
        /// </summary>
        static public LevelObject ReturnTile(string type)
        {
            // Each branch returns the specific class through the LevelObject return type, so
            // callers cast to reach type-specific members.
            if (type == "PickUpableGeneric") { return new PickUpableGeneric(Vector3.Zero); }
            if (type == "DragableGeneric") { return new DragableGeneric(Vector3.Zero); }
            if (type == "Door") { return new Door(Vector3.Zero); }
            // NPC and NPC_2 are separate keys; exact equality means NPC never matches NPC_2.
            if (type == "NPC") { return new NPC(Vector3.Zero); }
            if (type == "CollisionRect") { return new CollisionRect(Vector3.Zero); }
            // CameraOverrider and CameraOverrideObject, further down, are different names that
            // build different classes.
            if (type == "CameraOverrider") { return new CameraOverrider(Vector3.Zero); }
            if (type == "MovingPlatform") { return new MovingPlatform(Vector3.Zero); }
            if (type == "FloorSpikes") { return new FloorSpikes(Vector3.Zero); }
            if (type == "SwitchPressure") { return new SwitchPressure(Vector3.Zero); }
            if (type == "SwitchHit") { return new SwitchHit(Vector3.Zero); }
            if (type == "RaisingWall") { return new RaisingWall(Vector3.Zero); }
            if (type == "Chest") { return new Chest(Vector3.Zero); }
            if (type == "Chest_Small") { return new Chest_Small(Vector3.Zero); }
            if (type == "ArrowTrap") { return new ArrowTrap(Vector3.Zero); }
            if (type == "RotatingThing") { return new RotatingThing(Vector3.Zero); }
            if (type == "RollingBallGenerator") { return new RollingBallGenerator(Vector3.Zero); }
            if (type == "Sign") { return new Sign(Vector3.Zero); }
            if (type == "Portal") { return new Portal(Vector3.Zero); }
            if (type == "Dummy") { return new Dummy(Vector3.Zero); }
            if (type == "SpikeBall") { return new SpikeBall(Vector3.Zero); }
            if (type == "BreakAwayPlatform") { return new BreakAwayPlatform(Vector3.Zero); }
            if (type == "DoorGate") { return new DoorGate(Vector3.Zero); }
            if (type == "SpawnRectangle") { return new SpawnRectangle(Vector3.Zero); }
            if (type == "FlipRect") { return new FlipRect(Vector3.Zero); }
            if (type == "Butterfly") { return new Butterfly(Vector3.Zero); }
            // The key is spelled FireFly while the class is Firefly, so saved data and objecttypes
            // must use the capital-F spelling to get a Firefly.
            if (type == "FireFly") { return new Firefly(Vector3.Zero); }
            // Objects built by this and the next branch are the ones a bomb blast calls Blowup on
            // when their rectangle meets the blast box.
            if (type == "BombableWall") { return new BombableWall(Vector3.Zero); }
            if (type == "BombableGeneric") { return new BombableGeneric(Vector3.Zero); }
            if (type == "CuttableGeneric") { return new CuttableGeneric(Vector3.Zero); }
            if (type == "Emitor") { return new Emitor(Vector3.Zero); }
            if (type == "CantLeaveBox") { return new CantLeaveBox(Vector3.Zero); }
            if (type == "PickUpItem") { return new PickUpItem(Vector3.Zero); }
            // Coin_PU takes a second Vector3 argument, passed as zero like the position.
            if (type == "Coin_PU") { return new Coin_PU(Vector3.Zero, Vector3.Zero); }
            if (type == "PitDieRegenSpot") { return new PitDieRegenSpot(Vector3.Zero); }
            if (type == "HealthRegenBox") { return new HealthRegenBox(Vector3.Zero); }
            if (type == "HeartQuarter_PU") { return new HeartQuarter_PU(Vector3.Zero); }
            if (type == "FallingBlockTrap") { return new FallingBlockTrap(Vector3.Zero); }
            if (type == "KeyDoor") { return new KeyDoor(Vector3.Zero); }
            if (type == "FourWayLaser") { return new FourWayLaser(Vector3.Zero); }
            if (type == "PushBlock") { return new PushBlock(Vector3.Zero); }
            if (type == "CameraOverrideObject") { return new CameraOverrideObject(Vector3.Zero); }
            if (type == "FloorFireJet") { return new FloorFireJet(Vector3.Zero); }
            if (type == "EnemySpawner") { return new EnemySpawner(Vector3.Zero); }
            if (type == "WasteSkull") { return new WasteSkull(Vector3.Zero); }
            if (type == "ShopItem") { return new ShopItem(Vector3.Zero); }
            if (type == "Statue") { return new Statue(Vector3.Zero); }
            if (type == "SpawnDialogRect") { return new SpawnDialogRect(Vector3.Zero); }
            if (type == "SwitchArrow") { return new SwitchArrow(Vector3.Zero); }
            if (type == "PuzzlePlatform") { return new PuzzlePlatform(Vector3.Zero); }
            if (type == "BuriedTreasure") { return new BuriedTreasure(Vector3.Zero); }
            // BombExplode lets at most one SingingStone per explosion receive a hit, through its
            // own flag.
            if (type == "SingingStone") { return new SingingStone(Vector3.Zero); }
            if (type == "SingingStoneController") { return new SingingStoneController(Vector3.Zero); }
            if (type == "FirePot") { return new FirePot(Vector3.Zero); }
            if (type == "BurnableGeneric") { return new BurnableGeneric(Vector3.Zero); }
            if (type == "WishingWell") { return new WishingWell(Vector3.Zero); }
            if (type == "Emitor_FakeSnow") { return new Emitor_FakeSnow(Vector3.Zero); }
            if (type == "WaterSwitch") { return new WaterSwitch(Vector3.Zero); }
            if (type == "FlipPuzzle") { return new FlipPuzzle(Vector3.Zero); }
            if (type == "FloorTilePuzzle") { return new FloorTilePuzzle(Vector3.Zero); }
            if (type == "MineCart") { return new MineCart(Vector3.Zero); }
            if (type == "MineGate") { return new MineGate(Vector3.Zero); }
            if (type == "SlimeBubble") { return new SlimeBubble(Vector3.Zero); }
            // TrackSwitch objects built here are the ones BombExplode's blast loop skips.
            if (type == "TrackSwitch") { return new TrackSwitch(Vector3.Zero); }
            if (type == "WaterGenerator") { return new WaterGenerator(Vector3.Zero); }
            if (type == "WaterRotator") { return new WaterRotator(Vector3.Zero); }
            if (type == "BastionTile") { return new BastionTile(Vector3.Zero); }
            if (type == "RopeLadder") { return new RopeLadder(Vector3.Zero); }
            if (type == "SpinningOrbs") { return new SpinningOrbs(Vector3.Zero); }
            if (type == "TallGrass") { return new TallGrass(Vector3.Zero); }
            if (type == "NPC_2") { return new NPC_2(Vector3.Zero); }
            if (type == "Brazier") { return new Brazier(Vector3.Zero); }
            if (type == "CemeteryGate") { return new CemeteryGate(Vector3.Zero); }
            if (type == "CemeterySwitch") { return new CemeterySwitch(Vector3.Zero); }
            // In BombExplode, player bombs trigger SwitchBasic through WeaponCollision, while
            // enemy bombs leave it alone.
            if (type == "SwitchBasic") { return new SwitchBasic(Vector3.Zero); }
            if (type == "WoodPost") { return new WoodPost(Vector3.Zero); }
            if (type == "Chipmunk") { return new Chipmunk(Vector3.Zero); }
            if (type == "Rabbit") { return new Rabbit(Vector3.Zero); }
            if (type == "ChickenPUG") { return new ChickenPUG(Vector3.Zero); }
            if (type == "AlchemyPot") { return new AlchemyPot(Vector3.Zero); }
            if (type == "FortyFiveDegree") { return new FortyFiveDegree(Vector3.Zero); }
            if (type == "SittingBird") { return new SittingBird(Vector3.Zero); }
            if (type == "FrogStatue") { return new FrogStatue(Vector3.Zero); }
            if (type == "FruitOverlay") { return new FruitOverlay(Vector3.Zero); }
            if (type == "Frog") { return new Frog(Vector3.Zero); }
            if (type == "FishingSpot") { return new FishingSpot(Vector3.Zero); }
            if (type == "PickUp_Random") { return new PickUp_Random(Vector3.Zero); }
            if (type == "SwitchPipe") { return new SwitchPipe(Vector3.Zero); }
            if (type == "SwitchFoot") { return new SwitchFoot(Vector3.Zero); }
            if (type == "WallCannon") { return new WallCannon(Vector3.Zero); }
            if (type == "BarrierBridge") { return new BarrierBridge(Vector3.Zero); }
            if (type == "WaterPipe") { return new WaterPipe(Vector3.Zero); }
            if (type == "FallingRock") { return new FallingRock(Vector3.Zero); }
            if (type == "Lizard") { return new Lizard(Vector3.Zero); }
            if (type == "SongDoor") { return new SongDoor(Vector3.Zero); }
            if (type == "FloorSaw") { return new FloorSaw(Vector3.Zero); }
            if (type == "GrappleAnchor") { return new GrappleAnchor(Vector3.Zero); }
            if (type == "ExtendABridge") { return new ExtendABridge(Vector3.Zero); }
            if (type == "TrackJunction") { return new TrackJunction(Vector3.Zero); }
            if (type == "BalloonStand") { return new BalloonStand(Vector3.Zero); }
            if (type == "BookCaseThrower") { return new BookCaseThrower(Vector3.Zero); }
            if (type == "MirrorPuzzleTile") { return new MirrorPuzzleTile(Vector3.Zero); }
            if (type == "SpikeLog") { return new SpikeLog(Vector3.Zero); }
            // WallZombie's constructor takes an extra integer after the position; this lookup
            // passes 0.
            if (type == "WallZombie") { return new WallZombie(Vector3.Zero, 0); }
            if (type == "LaserShooter") { return new LaserShooter(Vector3.Zero); }
            if (type == "SwitchLaser") { return new SwitchLaser(Vector3.Zero); }
            if (type == "ConduitNode") { return new ConduitNode(Vector3.Zero); }
            if (type == "StraightOrTurn") { return new StraightOrTurn(Vector3.Zero); }
            if (type == "GhostKiller") { return new GhostKiller(Vector3.Zero); }
            if (type == "SpinBridge") { return new SpinBridge(Vector3.Zero); }
            if (type == "SwordInStone") { return new SwordInStone(Vector3.Zero); }
            if (type == "TreeLordBaby") { return new TreeLordBaby(Vector3.Zero); }
            if (type == "TempleFireVent") { return new TempleFireVent(Vector3.Zero); }

            // Fallback for any unmatched or null name: a base LevelObject rather than null, so
            // callers need no null check, and an unknown name shows only as the result being
            // exactly LevelObject.
            return new LevelObject();
        }
        //-------------------------------------------------------------------------------------------------
        //FULL LIST OF ALL THE OBJECT STRING TYPES
        static public string[] objecttypes = 
        { "ArrowTrap", "BalloonStand", "BastionTile", "BombableGeneric", "BombableWall", "BurnableGeneric",
        "BreakAwayPlatform", "BuriedTreasure", "Butterfly", "CameraOverrider", "CameraOverrideObject",
        "CantLeaveBox", "CemeterySwitch", "ChickenPUG", "Chest_Small", "Chest", "CollisionRect",
        "ConduitNode", "CuttableGeneric", "Door", "DoorGate", "DragableGeneric", "Dummy", 
        "Emitor", "EnemySpawner", "ExtendABridge", 
        "FallingBlockTrap","FallingRock", "FishingSpot", "FlipRect", "FirePot", "FlipPuzzle", "FloorFireJet", "FloorSaw", "FloorSpikes", "FloorTilePuzzle",
        "FortyFiveDegree", "FruitOverlay", "GrappleAnchor", "KeyDoor", "LaserShooter", "Lizard",
        "MirrorPuzzleTile", "MovingPlatform", "NPC_2", "PickUpableGeneric", "PickUpItem", "PickUp_Random", "PitDieRegenSpot", "Portal", "PushBlock", "PuzzlePlatform",
        "Rabbit", "RaisingWall", "RollingBallGenerator", "RopeLadder", "Sign", 
        "SlimeBubble", "SpikeLog", "SongDoor", "SpawnDialogRect", "SpawnRectangle", "SpinBridge", "SpinningOrbs", "SittingBird", "StraightOrTurn", "SwitchArrow",
         "SwitchBasic", "SwitchFoot", "SwitchLaser", "SwitchPressure", "TallGrass", "TreeLordBaby",
        "WallCannon", "WoodPost",            
        "SpikeBall", "SingingStone", "SingingStoneController","SwitchHit", "TempleFireVent",
        "AlchemyPot", "BarrierBridge", "BookCaseThrower", "Brazier", "Chipmunk", "Coin_PU", "Emitor_FakeSnow", "FireFly",
        "FourWayLaser", "Frog", "FrogStatue", "HealthRegenBox", "HeartQuarter_PU", "MineCart", "MineGate", "NPC",
        "RotatingThing", "ShopItem", "Statue", "SwitchPipe", "TrackJunction", "TrackSwitch", "WallZombie", "WasteSkull",
        "WaterGenerator", "WaterPipe", "WaterRotator", "WaterSwitch", "WishingWell"
        };
        //-------------------------------------------------------------------------------------------------
    }
}
