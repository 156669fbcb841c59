/*
 * Turns an enemy type name into a new enemy object. The public name list objecttypes and the
 * if/else chain in ReturnEnemy are kept in step by hand. Every name in the list has its own
 * branch, and that branch builds the class of the same name at the world origin. A name the chain
 * does not know, including null or a name with different capitals, gets a plain Enemy instead of
 * an error. A caller therefore can't tell a miss from a real base enemy by the return value alone.
 * cursorTarget is a shared static slot kept beside the factory, and ReturnEnemy does not touch it.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class EnemyTypes
    {
        /// <summary>
        /// ReturnEnemy matches these names exactly, so adding an enemy means adding the same
        /// spelling in both places. A name listed here with no branch would quietly build a base
        /// Enemy. Because this is a static public array, any code can change its entries at run
        /// time, and every reader sees the change.
        /// </summary>
        static public string[] objecttypes = { "Armadillo", "BarrelPirate", "Cactus", "CactusHead", "CanyonArcher", "CanyonBat", "CanyonBoxer", "CanyonPounder", "CanyonSkeleton", "CanyonSwords", "CanyonWorm", "Crab", "Crab2", "DarkAxeGuy", "DarkBat", "DarkClock", "DarkCouch", "DarkReaper", "DarkStatue", "DarkSwordGuy", "DarkZombie", "Djinn", "DropSpider", "FrogBurp", "Furcoon", "Ghost", "Jellyfish", "LabCyclops", "LabMedusa", "LabMiniMino", "LabSandWorm", "LabSpringWorm", "LabTileShooter", "Mosquito", "Mushroom", "Octo", "OctoWater", "PigSpear", "PiranhaPlant", "PirateAnchor", "PirateBombs", "PirateKnives", "PirateRapier", "PirateSlash", "Rat", "Ratt", "Skeleton_Sword", "SlimeBarrel", "Snake", "SpaceEnemy", "SpiderSac", "SpitPlant", "Snail", "TerraJumper", "TerraOzzling", "Troll", "Wasp", "Wasp2", "Wolf" };

        /// <summary>
        /// Static, so one value is shared by every caller in the program. It starts as null and
        /// holds whatever was last stored, so readers must allow for null.
        /// </summary>
        public static Enemy cursorTarget;
        /// <summary>
        /// Walks the chain from top to bottom using ordinal, case-sensitive string equality and
        /// returns at the first match. No two branches test the same name, so the order affects
        /// only how many comparisons run, not the result. For example, "Crab2" does not stop at the
        /// "Crab" branch, because == needs the whole string to match, not a prefix. Each call makes
        /// a new object, so two calls with the same name give two independent enemies.
        /// </summary>
        public static Enemy ReturnEnemy(string type)
        {
            // Every branch passes the zero vector as the start position, so placing the enemy in
            // the level is left to the caller once the object comes back.
            if (type == "Mushroom")     //OVERWORLD
            {
                return new Mushroom(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Rat")
            {
                return new Rat(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Ghost")
            {
                return new Ghost(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DropSpider")
            {
                return new DropSpider(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Snake")
            {
                return new Snake(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Crab")
            {
                return new Crab(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Jellyfish")
            {
                return new Jellyfish(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Skeleton_Sword")
            {
                // The underscore is part of the key, so "SkeletonSword" would not match here and
                // would fall through to the base Enemy.
                return new Skeleton_Sword(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "SpitPlant")
            {
                return new SpitPlant(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "TerraOzzling")
            {
                return new TerraOzzling(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Troll")
            {
                return new Troll(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Wasp")
            {
                return new Wasp(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Ratt")
            {
                // "Rat" and "Ratt" are separate keys that build separate classes, and with exact
                // matching neither name can reach the other's branch.
                return new Ratt(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Crab2")
            {
                return new Crab2(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Wasp2")
            {
                return new Wasp2(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Snail")
            {
                return new Snail(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "PigSpear")
            {
                return new PigSpear(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Armadillo")
            {
                return new Armadillo(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Furcoon")
            {
                // Furcoon's constructor takes a second argument, and this branch always passes
                // false. Any other value can only be had by building the class directly.
                return new Furcoon(new Microsoft.Xna.Framework.Vector3(0, 0, 0), false);
            }
            else if (type == "Wolf")
            {
                // Like Furcoon, Wolf gets an extra argument that this factory fixes at false.
                return new Wolf(new Microsoft.Xna.Framework.Vector3(0, 0, 0), false);
            }
            else if (type == "PirateAnchor")
            {
                return new PirateAnchor(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "PirateBombs")
            {
                return new PirateBombs(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "PirateKnives")
            {
                return new PirateKnives(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "PirateRapier")
            {
                return new PirateRapier(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "PirateSlash")
            {
                return new PirateSlash(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "PiranhaPlant")
            {
                return new PiranhaPlant(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Mosquito")
            {
                return new Mosquito(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "FrogBurp")
            {
                return new FrogBurp(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Octo")
            {
                return new Octo(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "OctoWater")
            {
                // "OctoWater" is a separate key from "Octo", and the whole string must match for
                // either branch to fire.
                return new OctoWater(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Cactus")
            {
                return new Cactus(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CactusHead")
            {
                return new CactusHead(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CanyonArcher")
            {
                return new CanyonArcher(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CanyonBat")
            {
                return new CanyonBat(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CanyonSkeleton")
            {
                return new CanyonSkeleton(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "Djinn")
            {
                return new Djinn(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CanyonSwords")
            {
                return new CanyonSwords(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CanyonBoxer")
            {
                return new CanyonBoxer(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CanyonPounder")
            {
                return new CanyonPounder(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "CanyonWorm")
            {
                return new CanyonWorm(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkAxeGuy")
            {
                return new DarkAxeGuy(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkBat")
            {
                return new DarkBat(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkReaper")
            {
                return new DarkReaper(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkSwordGuy")
            {
                return new DarkSwordGuy(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkZombie")
            {
                return new DarkZombie(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkClock")
            {
                return new DarkClock(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkCouch")
            {
                return new DarkCouch(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "DarkStatue")
            {
                return new DarkStatue(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "TerraJumper")
            {
                return new TerraJumper(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "SlimeBarrel")
            {
                return new SlimeBarrel(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "LabMedusa")
            {
                return new LabMedusa(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "LabTileShooter")
            {
                return new LabTileShooter(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "LabMiniMino")
            {
                // LabMiniMino takes two extra arguments, and this factory gives both as false.
                return new LabMiniMino(new Microsoft.Xna.Framework.Vector3(0, 0, 0), false, false);
            }
            else if (type == "LabCyclops")
            {
                return new LabCyclops(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "LabSandWorm")
            {
                return new LabSandWorm(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "LabSpringWorm")
            {
                return new LabSpringWorm(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "SpiderSac")
            {
                return new SpiderSac(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "BarrelPirate")
            {
                return new BarrelPirate(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }
            else if (type == "SpaceEnemy")
            {
                return new SpaceEnemy(new Microsoft.Xna.Framework.Vector3(0, 0, 0));
            }

            // Reached for null, an empty string, a different case such as "mushroom", or any name
            // without a branch. The plain Enemy is built with its parameterless constructor, so
            // unlike every branch above it gets no position argument.
            return new Enemy();
        }
    }
}
