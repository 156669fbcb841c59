/*
 * Base class for items the player can equip, plus two enums and static helpers for ingredients and
 * items. Subclasses override Pressed, Down, Released, Update and Draw. Calling base.Pressed and
 * base.Released sets HoldDownTimer to 0 on press and -1 on release, and base.Update counts
 * RechargeTimer down to zero. The static methods classify IngredientList values and turn both
 * enums into display names, falling back to "No name" for values without a case. Most behaviour
 * acts on the shared Game1.player rather than on item state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class EquipableItem
    {
        /// <summary>
        /// Members take implicit values from 0 upward in declaration order, so inserting or
        /// reordering one renumbers every later member wherever the numeric value is used. Several
        /// members, such as NewRecipe, NewFish, MapUpdated and BalloonAgain, have no case in
        /// ReturnIngredientName and get "No name".
        /// </summary>
        public enum IngredientList
        {
            MinotaurCoin,
            GoldCoin,
            Mushroom,
            HoneycombOLD,
            Clover,
            Lily,
            RootWeed,
            MoonFlower,
            Apple,
            Tulip,
            Toadstool,
            Willow,
            Skyblossom,
            CanyonWisp,
            Orange,
            Spikeshell,
            Clam,
            Snailshell,
            Seaweed,
            Starfish,
            Melon,
            Chrysanthemum,
            Aster,
            Sunkiss,
            Jojoba,
            DesertPuff,
            WaterDrop,
            FlameTongue,
            CactusRose,
            PurpleMushroom,
            RedMushroom,
            GreenMushroom,
            Guts,
            Poinsettia,
            Bellflower,
            Daisy,
            Carambola,
            Bones,
            Gem,
            Crab,
            Fishbones,
            Fish1,
            Fish2,
            Fish3,
            Fish4,
            Fish5,
            Fish6,
            Fish7,
            Fish8,
            Fish9,
            Fish10,
            Necklace,
            Empty,
            NewRecipe,
            FrogStatue,
            BunnyStatue,
            ChipmunkStatue,
            LizardStatue,
            NewFish,
            NewBalloon,
            NewSong,
            MapUpdated,
            BalloonAgain
        }

        /// <summary>
        /// Covers both usable equipment, which subclasses store in ListType, and collectibles and
        /// jars; the same implicit numbering applies. TriBow is the list type E_Bow takes when
        /// upgraded.
        /// </summary>
        public enum ItemList
        {
            Sword,
            Shield,
            Bow,
            Bombs,
            Boomerang,
            Tomahawk,
            Torch,
            FishingRod,
            Accordian,
            Guitar,
            RexTeleporter,
            Jar_Empty,
            Jar_Health,
            Jar_ReduceCost,
            Jar_DoubleDamage,
            Jar_SlowTime,
            Jar_BubbleShield,
            Jar_ArmorOrbs,
            Jar_Resurrection,
            Jar_Ghost,
            Jar_Fire,
            Jar_Speedster,
            Jar_Sludge,
            GrappleHook,
            Empty,
            Gold_Key,
            HeartQ_1,
            HeartQ_4,
            Crystal,
            Ingred_Gem,
            Letter,
            BeeMedallion,
            Honeycomb,
            CanyonBone,
            ResurrectionFlower,
            Crystal_4,
            TriBow,
            Five_Gems,
            Package,
            Shovel,
            KeyPiece1,
            KeyPiece2,
            KeyPiece3,
            HeartNecklace,
            TreeSeed,
            GoldCoin,
            WoodSword,
            WoodShield,
            GreenGem,
            BlueGem,
            Flippers,
            MirrorShield,
            KingSword,
            CombatScroll,
            MinotaurCoin,
            Falcon
        }

        /// <summary>
        /// Defaults to Empty; each subclass here except E_Empty sets its own value in its
        /// constructor.
        /// </summary>
        public ItemList ListType = ItemList.Empty;
        public string Name;

        /// <summary>
        /// E_BeeSwarm passes this as the position of one of its sound cues.
        /// </summary>
        public Vector2 Position;

        /// <summary>
        /// Set to 0 on press and -1 on release by the base methods, so -1 means the button is not
        /// held.
        /// </summary>
        public int HoldDownTimer;
        /// <summary>
        /// Remaining recharge time in milliseconds; base.Update lowers it each frame and stops at
        /// 0. Items set it on use: 100 for most, and RechargeTimeDefault for the bee swarm.
        /// </summary>
        public int RechargeTimer;
        /// <summary>
        /// Default of 100 that subclass constructors may replace: 500 for the bee swarm and 2000
        /// for the accordion and bow.
        /// </summary>
        public int RechargeTimeDefault = 100;

        /// <summary>
        /// Returns true exactly for Fish1 through Fish10; Fishbones, Crab and the shellfish count
        /// as not fish.
        /// </summary>
        public static bool IsFish(IngredientList ingred)
        {
            if (ingred == IngredientList.Fish1 || ingred == IngredientList.Fish2 || ingred == IngredientList.Fish3 || ingred == IngredientList.Fish4 || ingred == IngredientList.Fish5 || ingred == IngredientList.Fish6 || ingred == IngredientList.Fish7 || ingred == IngredientList.Fish8 || ingred == IngredientList.Fish9 || ingred == IngredientList.Fish10)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true for the same ten values as IsFish, Fish1 through Fish10, and false for
        /// every other ingredient.
        /// </summary>
        public static bool IsFood(IngredientList ingred)
        {
            if (ingred == IngredientList.Fish1 || ingred == IngredientList.Fish2 || ingred == IngredientList.Fish3 || ingred == IngredientList.Fish4 || ingred == IngredientList.Fish5 || ingred == IngredientList.Fish6 || ingred == IngredientList.Fish7 || ingred == IngredientList.Fish8 || ingred == IngredientList.Fish9 || ingred == IngredientList.Fish10)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sixteen values count as flowers; Clover, Jojoba and RootWeed are not among them, so they
        /// return false.
        /// </summary>
        public static bool IsFlower(IngredientList ingred)
        {
            if (ingred == IngredientList.Lily || ingred == IngredientList.Aster || ingred == IngredientList.CactusRose || ingred == IngredientList.CanyonWisp || ingred == IngredientList.Chrysanthemum || ingred == IngredientList.DesertPuff || ingred == IngredientList.FlameTongue || ingred == IngredientList.MoonFlower || ingred == IngredientList.Skyblossom || ingred == IngredientList.Sunkiss || ingred == IngredientList.Tulip || ingred == IngredientList.WaterDrop || ingred == IngredientList.Willow || ingred == IngredientList.Poinsettia || ingred == IngredientList.Bellflower || ingred == IngredientList.Daisy)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps an ingredient to its on-screen name, which can differ from the enum name: RootWeed
        /// gives "Darkroot", Willow gives "Willowbloom" and Fish1 gives "Sunscale". Mushroom and
        /// RedMushroom both give "Red Mushroom", so the name alone can't tell them apart. Values
        /// without a case, such as HoneycombOLD, Bones, Gem, Necklace and the statues, fall out of
        /// the switch.
        /// </summary>
        public static string ReturnIngredientName(IngredientList item)
        {
            switch (item)
            {
                case IngredientList.MinotaurCoin:
                    return "Minotaur Coin";
                case IngredientList.GoldCoin:
                    return "Gold Coin";
                case IngredientList.Mushroom:
                    return "Red Mushroom";
                case IngredientList.Clover:
                    return "Clover";
                case IngredientList.Lily:
                    return "Lily";
                case IngredientList.RootWeed:
                    return "Darkroot";
                case IngredientList.MoonFlower:
                    return "Moon Flower";
                case IngredientList.Apple:
                    return "Apple";
                case IngredientList.Tulip:
                    return "Tulip";
                case IngredientList.Toadstool:
                    return "Toadstool";
                case IngredientList.Willow:
                    return "Willowbloom";
                case IngredientList.Skyblossom:
                    return "Skyblossom";
                case IngredientList.Orange:
                    return "Orange";
                case IngredientList.Spikeshell:
                    return "Spikeshell";
                case IngredientList.Clam:
                    return "Clam";
                case IngredientList.Snailshell:
                    return "Snailshell";
                case IngredientList.Seaweed:
                    return "Seaweed";
                case IngredientList.Starfish:
                    return "Starfish";
                case IngredientList.Chrysanthemum:
                    return "Chrysanthemum";
                case IngredientList.Aster:
                    return "Aster";
                case IngredientList.PurpleMushroom:
                    return "Purple Mushroom";
                case IngredientList.RedMushroom:
                    return "Red Mushroom";
                case IngredientList.GreenMushroom:
                    return "Green Mushroom";
                case IngredientList.Sunkiss:
                    return "Sunkiss";
                case IngredientList.Jojoba:
                    return "Jojoba";
                case IngredientList.DesertPuff:
                    return "Desert Puff";
                case IngredientList.WaterDrop:
                    return "Water Drop";
                case IngredientList.FlameTongue:
                    return "Flame Tongue";
                case IngredientList.CactusRose:
                    return "Cactus Rose";
                case IngredientList.CanyonWisp:
                    return "Canyon Wisp";
                case IngredientList.Bellflower:
                    return "Bellflower";
                case IngredientList.Daisy:
                    return "Daisy";
                case IngredientList.Carambola:
                    return "Carambola";
                case IngredientList.Poinsettia:
                    return "Poinsettia";
                case IngredientList.Guts:
                    return "Guts";
                case IngredientList.Crab:
                    return "Crab";
                case IngredientList.Melon:
                    return "Melon";
                case IngredientList.Fishbones:
                    return "Fish Bones";
                case IngredientList.Fish1:
                    return "Sunscale";
                case IngredientList.Fish2:
                    return "Sharkfish";
                case IngredientList.Fish3:
                    return "Slimefish";
                case IngredientList.Fish4:
                    return "Red Puffer";
                case IngredientList.Fish5:
                    return "Moonglider";
                case IngredientList.Fish6:
                    return "Blossomcod";
                case IngredientList.Fish7:
                    return "Bluefin";
                case IngredientList.Fish8:
                    return "Greyscale";
                case IngredientList.Fish9:
                    return "Arrowfish";
                case IngredientList.Fish10:
                    return "Crestfish";
                case IngredientList.Empty:
                    return "Empty";
            }

            // Reached for every value with no case above, including integers cast to the enum that
            // match no member.
            return "No name";
        }

        /// <summary>
        /// Maps an item to its menu name, with renames such as GrappleHook to "Yo-Yo", Flippers to
        /// "Floaties", Jar_ReduceCost to "Mushroom Soup" and Accordian to "Accordion". Values with
        /// no case, such as HeartQ_4, Crystal_4, KeyPiece1 to KeyPiece3, WoodSword, KingSword and
        /// GoldCoin, return "No name".
        /// </summary>
        public static string ReturnItemName(ItemList item)
        {
            switch (item)
            {
                case ItemList.Sword:
                    return "Sword";
                case ItemList.Shield:
                    return "Shield";
                case ItemList.WoodShield:
                    return "Wood Shield";
                case ItemList.MirrorShield:
                    return "Mirror Shield";
                case ItemList.Bow:
                    return "Bow & Arrows";
                case ItemList.TriBow:
                    return "Tri-Bow";
                case ItemList.Bombs:
                    return "Bombs";
                case ItemList.Boomerang:
                    return "Boomerang";
                case ItemList.Tomahawk:
                    return "Tomahawk";
                case ItemList.Torch:
                    return "Torch";
                case ItemList.FishingRod:
                    return "Fishing Rod";
                case ItemList.RexTeleporter:
                    return "Teleporter";
                case ItemList.GrappleHook:
                    return "Yo-Yo";
                case ItemList.Empty:
                    return "Empty";
                case ItemList.Gold_Key:
                    return "Key";
                case ItemList.HeartQ_1:
                    return "Quarter Heart";
                case ItemList.Crystal:
                    return "Quarter Crystal";
                case ItemList.Accordian:
                    return "Accordion";
                case ItemList.Guitar:
                    return "Guitar";
                case ItemList.Shovel:
                    return "Shovel";
                case ItemList.BeeMedallion:
                    return "Bee Medallion";
                case ItemList.Falcon:
                    return "Falcon";
                case ItemList.Jar_Empty:
                    return "Empty Bottle";
                case ItemList.Jar_Health:
                    return "Health";
                case ItemList.Jar_Speedster:
                    return "Speedster";
                case ItemList.Jar_SlowTime:
                    return "Slow Time";
                case ItemList.Jar_DoubleDamage:
                    return "Double Damage";
                case ItemList.Jar_ReduceCost:
                    return "Mushroom Soup";
                case ItemList.Jar_Ghost:
                    return "Ghoul-ixir";
                case ItemList.Jar_Sludge:
                    return "Sludge";
                case ItemList.Jar_ArmorOrbs:
                    return "Orb Shield";
                case ItemList.Jar_BubbleShield:
                    return "Bubble Shield";
                case ItemList.Jar_Resurrection:
                    return "Rejuvenation";
                case ItemList.Jar_Fire:
                    return "Dragonheart";
                case ItemList.Letter:
                    return "Letter";
                case ItemList.Package:
                    return "Package";
                case ItemList.Flippers:
                    return "Floaties";
                case ItemList.BlueGem:
                    return "Blue Gem";
                case ItemList.GreenGem:
                    return "Green Gem";
                case ItemList.Honeycomb:
                    return "Honeycomb";
                case ItemList.CanyonBone:
                    return "Old Bone";
                case ItemList.CombatScroll:
                    return "Combat Scroll";
                case ItemList.TreeSeed:
                    return "Tree Seed";
                case ItemList.Ingred_Gem:
                    return "Gem";
                case ItemList.MinotaurCoin:
                    return "Minotaur Coin";
                case ItemList.HeartNecklace:
                    return "Necklace";
            }

            return "No name";
        }

        /// <summary>
        /// Runs on button press: it resets the hold timer and sets the player's animation frame to
        /// 0. The accordion, boomerang and bow call it after choosing their animation, so the
        /// animation starts at frame 0; E_Bombs doesn't call it and sets frame 3 itself.
        /// </summary>
        public virtual void Pressed()
        {
            HoldDownTimer = 0;

            Game1.player.Frame = 0;
        }

        /// <summary>
        /// Hook for the held button; the base does nothing.
        /// </summary>
        public virtual void Down()
        {
        }

        /// <summary>
        /// Marks the release with HoldDownTimer -1; subclasses call it after their own release
        /// work.
        /// </summary>
        public virtual void Released()
        {
            HoldDownTimer = -1;
        }

        /// <summary>
        /// Counts RechargeTimer down by the frame's ElapsedGameTime.Milliseconds and clamps it at
        /// 0. For example, 100 with 16 ms frames goes 84, 68, ... 4, then -12, which is clamped to
        /// 0 on the seventh frame. Milliseconds is the millisecond component of the TimeSpan, from
        /// 0 to 999, not TotalMilliseconds, so it equals the frame time only for frames shorter
        /// than a second.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            // Skipping at 0 keeps an idle timer from going negative.
            if (RechargeTimer > 0)
            {
                RechargeTimer -= gameTime.ElapsedGameTime.Milliseconds;

                if (RechargeTimer < 0)
                {
                    RechargeTimer = 0;
                }
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
