/*
 * Handles how the player gains and loses items, ingredients and counted collectables, and sets up
 * several player actions: a scale bounce, pushing out of tiles with corner sliding, a portal entry
 * effect, the roundhouse spin frame queues, the ground slam, a puzzle reset sequence, and two
 * small geometry helpers. GiveItem and GiveIngredient first clear idle-animation state, then
 * update levels, lists and counters, and can start the get-item animation with particles.
 * RemoveItem, RemoveIngredient and RemoveItem_NE undo those changes, and RemoveItem keeps the
 * equipped slots in Ability and AbilityIndex in step with Inventory. DoRoundHouse fills FrameOrder
 * and ShadowOrder through SetUpRoundhouse, and AddToRoundhouse extends those queues by one more
 * turn. bounce, portalIn and the reset all share one tweener and cancel-and-complete its running
 * tweens before starting their own.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace BlossomTales2
{
    public partial class Player : Entity
    {
        #region Item collection

        /// <summary>
        /// Applies the effect of receiving one item. Swords and shields set levels, equipables go
        /// into Inventory, collectables go into Inventory_NE with per-kind counters, and hearts and
        /// crystals build up in quarters. Enum names containing "Jar_" are appended every time, so
        /// duplicates are allowed; any other unlisted item is added at most once. If playAnimation
        /// is still true at the end, the get-item effects play and the item id is stored.
        /// </summary>
        internal void GiveItem(EquipableItem.ItemList item, bool playAnimation = true)
        {
            // Zeroes every idle-animation counter so an idle cycle in progress doesn't carry on
            // through the pickup.
            this.idleCount = 0;
            this.idleFrame = 0;
            this.idleTimer = 0;
            this.idleCount = 0;
            this.idleRow = 0;
            this.idleWait = 0;

            if (item == EquipableItem.ItemList.WoodSword)
            {
                // Sword levels are assigned outright rather than incremented: wood sword 1, sword
                // 2, king sword 3.
                SwordLevel = 1;
            }
            else if (item == EquipableItem.ItemList.Sword)
            {
                SwordLevel = 2;
            }
            else if (item == EquipableItem.ItemList.KingSword)
            {
                SwordLevel = 3;
                // Only the king sword sets HasChargeSword, which DoRoundHouse checks to choose the
                // charged spin.
                HasChargeSword = true;
            }
            else if (item == EquipableItem.ItemList.Shield)
            {
                ShieldLevel = 2;

                // Upgrades in place by turning every WoodShield entry into Shield, so any
                // AbilityIndex that points at that inventory index now finds the new shield.
                for (int i = 0; i < Inventory.Count; i++)
                {
                    if (EquipableItem.ItemList.WoodShield.Equals(Inventory[i]))
                    {
                        Inventory[i] = EquipableItem.ItemList.Shield;
                    }
                }

                // If there was no wood shield to replace, the shield is appended, but only once.
                if (!Inventory.Contains(EquipableItem.ItemList.Shield))
                {
                    Inventory.Add(EquipableItem.ItemList.Shield);
                }


                // Slot 0 gets a fresh E_Shield if it already holds a shield, or if it is empty and
                // slot 1 has no shield. Otherwise slot 1 is refreshed only when it already holds
                // one. If both slots hold other abilities, the shield stays in inventory
                // unequipped.
                if (Ability[0] is E_Shield || (Ability[0] is E_Empty && !(Ability[1] is E_Shield)))
                {
                    Ability[0] = new E_Shield();
                }
                else if (Ability[1] is E_Shield)
                {
                    Ability[1] = new E_Shield();
                }
            }
            else if (item == EquipableItem.ItemList.MirrorShield)
            {
                // Same in-place upgrade as the plain shield, from Shield to MirrorShield. Unlike
                // that branch, it never equips into an empty slot: only slots that already hold an
                // E_Shield get a new instance, and both slots are checked independently.
                ShieldLevel = 3;
                for(int i = 0; i < Inventory.Count; i++){
                    if(EquipableItem.ItemList.Shield.Equals(Inventory[i])){
                        Inventory[i] = EquipableItem.ItemList.MirrorShield;
                    }
                }
                if(!Inventory.Contains(EquipableItem.ItemList.MirrorShield)){
                    Inventory.Add(EquipableItem.ItemList.MirrorShield);
                }

                if (Ability[0] is E_Shield)
                {
                    Ability[0] = new E_Shield();
                }
                if (Ability[1] is E_Shield)
                {
                    Ability[1] = new E_Shield();
                }
            }
            else if (item == EquipableItem.ItemList.Torch)
            {
                // The torch is listed once, then equipped into the first empty slot, with slot 0
                // tried before slot 1. If neither slot is empty, it is only kept in Inventory.
                if (!Inventory.Contains(EquipableItem.ItemList.Torch))
                {
                    Inventory.Add(EquipableItem.ItemList.Torch);
                }
                if (Ability[0] is E_Empty)
                {
                    Ability[0] = new E_Torch();
                }
                else if (Ability[1] is E_Empty)
                {
                    Ability[1] = new E_Torch();
                }
            }
            else if (item == EquipableItem.ItemList.Gold_Key)
            {
                // Gold keys are only a counter and get no inventory entry.
                Keys_Gold++;
            }
            else if (item == EquipableItem.ItemList.HeartQ_1)
            {
                Game1.playSoundCue("blank098");
                // Four quarters make a heart. For example, at 3 quarters one more makes 4, which
                // wraps to 0 and adds a full heart through the GUI.
                QuarterHearts++;
                if (QuarterHearts > 3)
                {
                    QuarterHearts -= 4;
                    Game1.Gui.NewHeart();
                }
            } 
            else if (item == EquipableItem.ItemList.HeartQ_4)
            {
                Game1.playSoundCue("blank098");
                // A whole heart adds four quarters and then removes four in a single check.
                // Starting from 1 quarter, the count goes 5 then back to 1 and grants one heart,
                // so any partial quarters are kept.
                QuarterHearts += 4;
                if (QuarterHearts > 3)
                {
                    QuarterHearts -= 4;
                    Game1.Gui.NewHeart();
                }
            }
            else if (item == EquipableItem.ItemList.Crystal)
            {
                Game1.playSoundCue("blank098");
                // Crystals follow the same four-quarter rule, but they grant energy instead of a
                // heart.
                QuarterCrystals++;
                if (QuarterCrystals > 3)
                {
                    QuarterCrystals -= 4;
                    Game1.Gui.NewEnergy();
                }
            } 
            else if (item == EquipableItem.ItemList.KeyPiece1)
            {
                // Each key piece is a flag set on the global Game1.player instead of on this, so
                // it affects this object only when this is that global player.
                Game1.player.KeyPiece1 = true;
            }
            else if (item == EquipableItem.ItemList.KeyPiece2)
            {
                Game1.player.KeyPiece2 = true;
            }
            else if (item == EquipableItem.ItemList.KeyPiece3)
            {
                Game1.player.KeyPiece3 = true;
            }
            else if (item == EquipableItem.ItemList.BlueGem ||
                item == EquipableItem.ItemList.GreenGem ||
                item == EquipableItem.ItemList.Flippers ||
                item == EquipableItem.ItemList.CanyonBone ||
                item == EquipableItem.ItemList.Honeycomb ||
                item == EquipableItem.ItemList.CombatScroll ||
                item == EquipableItem.ItemList.TreeSeed ||
                item == EquipableItem.ItemList.Ingred_Gem ||
                item == EquipableItem.ItemList.Letter ||
                item == EquipableItem.ItemList.Package ||
                item == EquipableItem.ItemList.MinotaurCoin)
            {
                // Each collectable is listed in Inventory_NE at most once. The separate Count_
                // fields hold how many are carried, and RemoveItem_NE decrements them.
                if (!Inventory_NE.Contains(item))
                {
                    Inventory_NE.Add(item);
                }

                if (item == EquipableItem.ItemList.CanyonBone)
                {
                    Count_CanyonBones++;
                }
                if (item == EquipableItem.ItemList.Honeycomb)
                {
                    Count_Honeycombs++;
                }
                if (item == EquipableItem.ItemList.CombatScroll)
                {
                    Count_CombatScrolls++;
                }
                if (item == EquipableItem.ItemList.MinotaurCoin)
                {
                    Count_MinotaurCoins++;
                }
                if (item == EquipableItem.ItemList.TreeSeed)
                {
                    Count_TreeSeeds++;
                }
                if (item == EquipableItem.ItemList.Ingred_Gem)
                {
                    Count_Gems++;
                    // Single gems only add to the count and turn playAnimation off here, which
                    // disables the effects block at the end of the method.
                    playAnimation = false;
                }
                
            }
            else if (item == EquipableItem.ItemList.Five_Gems)
            {
                // Five gems register the gem entry and add five to the same counter single gems
                // use. Unlike a single gem, the animation still plays unless the caller passed
                // false.
                if (!Inventory_NE.Contains(EquipableItem.ItemList.Ingred_Gem))
                {
                    Inventory_NE.Add(EquipableItem.ItemList.Ingred_Gem);
                }
                Count_Gems+=5;
            }
            else if (item == EquipableItem.ItemList.HeartNecklace)
            {
                if (!Inventory_NE.Contains(EquipableItem.ItemList.HeartNecklace))
                {
                    Inventory_NE.Add(EquipableItem.ItemList.HeartNecklace);
                }
            }
            else if (item.ToString().Contains("Jar_"))
            {
                // Jars are matched by enum name and appended with no duplicate check, so several
                // identical jars can be held, each at its own inventory index.
                Inventory.Add(item);
            }
            else if (!Inventory.Contains(item))
            {
                // Every remaining item kind is added only if it isn't already present.
                Inventory.Add(item);
            }



            if (playAnimation)
            {
                // With ghostTimer below 1, the player is cleared and switched to the get-item
                // pose. Otherwise the current animation is kept and only an extra sound cue plays.
                // Both paths then play the shared cue and spawn the pickup particles.
                if (ghostTimer < 1)
                {
                    this.ClearPlayer();
                    this.CurrentAnimation = Animations.GetItem;
                }
                else
                {
                    Game1.playSoundCue("newWeapon");
                }
                Game1.playSoundCue("blank098");
                // The pickup particle is placed 100 along Y from the player and gets the item's
                // enum value plus type flag 0; GiveIngredient passes 1 for ingredients.
                Game1.Particles.Add(new P_GetItem(Position + new Vector3(0, 100, 0), (int)item, 0));
                Game1.Particles.Add(new GetItemLight(Position, 4));

                // Stores the item's enum value in giveNewItemDescription; GiveIngredient writes -1
                // there instead.
                giveNewItemDescription = (int)item;
            }
        }

        /// <summary>
        /// Adds an ingredient. Minotaur coins go to the collectable counter, gold coins to gold,
        /// and the necklace is routed through GiveItem. Every other ingredient adds amount to
        /// Items_Count and shows the new total in a GUI ticker. amount is used only in that last
        /// branch, so coins always add one each. A separate chain marks the first catch of each
        /// fish. The animation is off by default.
        /// </summary>
        internal void GiveIngredient(EquipableItem.IngredientList ingred, int amount = 1, bool playAnimation = false)
        {
            this.idleCount = 0;
            this.idleFrame = 0;
            this.idleTimer = 0;
            this.idleCount = 0;
            this.idleRow = 0;
            this.idleWait = 0;
            if (ingred == EquipableItem.IngredientList.MinotaurCoin)
            {
                // Adds exactly one coin whatever amount was passed, then shows a ticker with the
                // new total.
                Count_MinotaurCoins++;
                if (!Inventory_NE.Contains(EquipableItem.ItemList.MinotaurCoin))
                {
                    Inventory_NE.Add(EquipableItem.ItemList.MinotaurCoin);
                }
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MinotaurCoin, Count_MinotaurCoins);
            }
            else if (ingred == EquipableItem.IngredientList.GoldCoin)
            {
                // One gold per call, ignoring amount. Coins also never play the get-item
                // animation, even if the caller asked for it.
                ChangeGoldAmount(1);
                playAnimation = false;
            }
            else if (ingred == EquipableItem.IngredientList.Necklace)
            {
                // The necklace goes through GiveItem with that method's default animation,
                // whatever playAnimation is here.
                GiveItem(EquipableItem.ItemList.HeartNecklace);
            }
            else
            {
                if (!Ingredients.Contains(ingred))
                {
                    Ingredients.Add(ingred);
                }
                // Items_Count is indexed by the ingredient's enum value, so the array must cover
                // every value used. For example, with 2 held and amount 3, the count becomes 5 and
                // the ticker shows 5.
                Items_Count[(int)ingred] += amount;
                Game1.Gui.AddGuiTicker(ingred, Items_Count[(int)ingred]);
            }
            // A fish state of 0 means the fish was never caught. The first catch sets it to 1 and
            // shows the new-fish ticker once; later catches see 1 and skip it. At most one branch
            // of this chain can match.
            if (ingred == EquipableItem.IngredientList.Fish1 && Game1.Globals.Fish1_State == 0){
                Game1.Globals.Fish1_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish2 && Game1.Globals.Fish2_State == 0){
                Game1.Globals.Fish2_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish3 && Game1.Globals.Fish3_State == 0){
                Game1.Globals.Fish3_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish4 && Game1.Globals.Fish4_State == 0){
                Game1.Globals.Fish4_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish5 && Game1.Globals.Fish5_State == 0){
                Game1.Globals.Fish5_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish6 && Game1.Globals.Fish6_State == 0){
                Game1.Globals.Fish6_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish7 && Game1.Globals.Fish7_State == 0){
                Game1.Globals.Fish7_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish8 && Game1.Globals.Fish8_State == 0){
                Game1.Globals.Fish8_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish9 && Game1.Globals.Fish9_State == 0){
                Game1.Globals.Fish9_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }
            else if (ingred == EquipableItem.IngredientList.Fish10 && Game1.Globals.Fish10_State == 0){
                Game1.Globals.Fish10_State = 1;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewFish, 1);
            }

            if (playAnimation)
            {
                // Writes -1 into giveNewItemDescription, where GiveItem writes the item's enum
                // value.
                this.giveNewItemDescription = -1;
                Game1.playSoundCue("blank098");
                this.ClearPlayer();
                // Clears any horizontal flip so the get-item pose is drawn unmirrored.
                this.Se = SpriteEffects.None;
                this.CurrentAnimation = Animations.GetItem;
                // Uses the same particle as GiveItem, with type flag 1 so the enum value is read
                // as an ingredient.
                Game1.Particles.Add(new P_GetItem(Position + new Vector3(0, 100, 0), (int)ingred, 1));
                Game1.Particles.Add(new GetItemLight(Position, 4));
            }
        }

        /// <summary>
        /// Removes or uses up an item. A filled jar turns into an empty jar in place, an empty jar
        /// is removed and unequipped, and a honeycomb leaves Inventory_NE without touching
        /// Count_Honeycombs. Anything else is removed from Inventory if it is there.
        /// </summary>
        internal void RemoveItem(EquipableItem.ItemList item, bool playAnimation = false)
        {
            // A filled jar is any enum name containing "Jar_" other than Jar_Empty. Slot 0 is
            // checked first, then slot 1, then the first matching unequipped entry.
            if (item.ToString().Contains("Jar_") && item != EquipableItem.ItemList.Jar_Empty)
            {
                // A drunk jar becomes an empty jar, on its button and at the inventory index the
                // button points at, so the slot's index still points at it.
                if (Ability[0].ListType == item)
                {
                    Ability[0] = new E_Jar_Empty();
                    Inventory[AbilityIndex[0]] = EquipableItem.ItemList.Jar_Empty;
                }
                else if (Ability[1].ListType == item)
                {
                    Ability[1] = new E_Jar_Empty();
                    Inventory[AbilityIndex[1]] = EquipableItem.ItemList.Jar_Empty;
                }
                else if (Inventory.Contains(item))
                {
                    // Only the first match is emptied. With two identical filled jars unequipped,
                    // the second stays full.
                    int f = Inventory.IndexOf(item);
                    Inventory[f] = EquipableItem.ItemList.Jar_Empty;
                }
            }
            else if (item == EquipableItem.ItemList.Jar_Empty)
            {
                // Finds the first empty jar. If its index is one an ability slot points at, that
                // slot is cleared and its index set to -1 before the entry is removed.
                if (Inventory.Contains(item))
                {
                    int f = Inventory.IndexOf(item);

                    // These checks read and write the global Game1.player, not this.
                    if (f == Game1.player.AbilityIndex[0])
                    {
                        Game1.player.Ability[0] = new E_Empty();
                        Game1.player.AbilityIndex[0] = -1;
                    }
                    else if (f == Game1.player.AbilityIndex[1])
                    {
                        Game1.player.Ability[1] = new E_Empty();
                        Game1.player.AbilityIndex[1] = -1;
                    }

                    // Remove takes out the first Jar_Empty, which is the entry at index f found
                    // above.
                    Inventory.Remove(item);
                }
            }
            else if (item == EquipableItem.ItemList.Honeycomb)
            {
                if (Inventory_NE.Contains(item))
                {
                    Inventory_NE.Remove(item);
                }
            }
            else
            {
                if (Inventory.Contains(item))
                {
                    Inventory.Remove(item);
                }
            }

            if (playAnimation)
            {
                // The removal particle uses the same 100 offset along Y as the pickup particle.
                Game1.Particles.Add(new P_RemoveItem(Position + new Vector3(0, 100, 0), (int)item));
            }
        }

        /// <summary>
        /// Subtracts amount and clamps at zero; once the count falls below 1, the ingredient also
        /// leaves the Ingredients list. For example, 2 held minus 3 gives -1, which becomes 0 and
        /// removes the entry.
        /// </summary>
        internal void RemoveIngredient(EquipableItem.IngredientList item, int amount = 1)
        {
            Items_Count[(int)item] -= amount;
            if (Items_Count[(int)item] < 1)
            {
                Items_Count[(int)item] = 0;
                if (Ingredients.Contains(item))
                {
                    Ingredients.Remove(item);
                }
            }
        }

        /// <summary>
        /// Each counted collectable is decremented by amount and clamped at 0, and its Inventory_NE
        /// entry goes only when the count drops below 1. For example, 3 bones minus 1 leaves 2 and
        /// keeps the entry. Uncounted items are removed outright and ignore amount.
        /// </summary>
        internal void RemoveItem_NE(EquipableItem.ItemList item, bool playAnimation = false, int amount = 1)
        {
            if (item == EquipableItem.ItemList.Honeycomb)
            {
                Count_Honeycombs-= amount;
                if (Count_Honeycombs < 1)
                {
                    Count_Honeycombs = 0;
                    Inventory_NE.Remove(item);
                }
            }
            else if (item == EquipableItem.ItemList.CanyonBone)
            {
                Count_CanyonBones -= amount;
                if (Count_CanyonBones < 1)
                {
                    Count_CanyonBones = 0;
                    Inventory_NE.Remove(item);
                }
            }
            else if (item == EquipableItem.ItemList.CombatScroll)
            {
                Count_CombatScrolls -= amount;
                if (Count_CombatScrolls < 1)
                {
                    Count_CombatScrolls = 0;
                    Inventory_NE.Remove(item);
                }
            }
            else if (item == EquipableItem.ItemList.MinotaurCoin)
            {
                Count_MinotaurCoins-= amount;
                if (Count_MinotaurCoins < 1)
                {
                    Count_MinotaurCoins = 0;
                    Inventory_NE.Remove(item);
                }
            }
            else if (item == EquipableItem.ItemList.TreeSeed)
            {
                Count_TreeSeeds -= amount;
                if (Count_TreeSeeds < 1)
                {
                    Count_TreeSeeds = 0;
                    Inventory_NE.Remove(item);
                }
            }
            else if (item == EquipableItem.ItemList.Ingred_Gem)
            {
                Count_Gems -= amount;
                if (Count_Gems < 1)
                {
                    Count_Gems = 0;
                    Inventory_NE.Remove(item);
                }
            }
            else
            {
                // Covers the uncounted collectables such as the gems, flippers, letter and
                // package. List.Remove simply returns false if the item isn't listed.
                Inventory_NE.Remove(item);
            }

            if (playAnimation)
            {
                Game1.Particles.Add(new P_RemoveItem(Position + new Vector3(0, 100, 0), (int)item));
            }
        }

        #endregion

        #region Item Actions

        /// <summary>
        /// Cancels and completes any running tween, then tweens Scale toward scaleTo and reflects
        /// it back, repeated repeat times with sine easing. When it finishes, resetScale restores
        /// the base scale. DoRoundHouse calls it with 4.5, 0.3 and 1.
        /// </summary>
        public void bounce(float scaleTo, float time, int repeat)
        {
            tweener.CancelAndComplete();
            tweener.Tween(this, new { Scale = scaleTo }, time, 0).Repeat(repeat).Reflect().OnComplete(
            delegate
            {
                resetScale();
            })
            .Ease(Ease.SineInOut);
        }

        public void resetScale()
        {
            // 4 is the resting scale that portalIn and the reset sequence also tween back to.
            this.Scale = 4f;
        }

        /// <summary>
        /// Pushes the player out of a tile along one axis. The side is chosen by whether the
        /// position is past the tile's midpoint, and the player is placed twice its size beyond
        /// that edge. For example, with tile Y 100 and Height 64 the midpoint is 132, so Z 140 is
        /// moved to 164 plus 2*Size.Z. Velocity on that axis is zeroed, then WallCollHelper may
        /// nudge along the other axis.
        /// </summary>
        public void AnimTileCollision(string xz, Rectangle tile)
        {
            if (xz == "z")
            {
                if (Position.Z > tile.Y + tile.Height / 2)
                {
                    Position.Z = tile.Bottom + Size.Z * 2;
                }
                else
                {
                    Position.Z = tile.Y - Size.Z * 2;
                }
                Velocity.Z = 0;

                WallCollHelper("z", tile);
            }
            else if (xz == "x")
            {
                if (Position.X > tile.X + tile.Width / 2)
                {
                    Position.X = tile.Right + Size.X * 2;
                }
                else
                {
                    Position.X = tile.X - Size.X * 2;
                }
                Velocity.X = 0;

                WallCollHelper("x", tile);
            }
        }

        /// <summary>
        /// After a hit on one axis, nudges the player one unit along the other axis when they are
        /// within 8 of a tile edge and not steering on that axis, so they slide around corners. The
        /// z branch sets SkipWallX, which then suppresses the x branch's nudge; nothing in this
        /// method sets it back to false.
        /// </summary>
        public void WallCollHelper(string p, Rectangle tile)
        {
            if (p == "x")
            {
                if (!Input.PressingUp() && !Input.PressingDown() && !SkipWallX)
                {
                    // Near the bottom edge the nudge is +1 in Z, near the top edge -1. The bottom
                    // test runs first, so on a tile shorter than 16 it wins.
                    if (Position.Z > tile.Bottom - 8)
                    {
                        Velocity.Z = 1;
                    }
                    else if (Position.Z < tile.Y + 8)
                    {
                        Velocity.Z = -1;
                }
            }
            }
            else
			{
				if (!Input.PressingRight () && !Input.PressingLeft ()) 
				{
                    SkipWallX = true;

                    if (Position.X > tile.Right - 8)
                    {
                        Velocity.X = 1;
                    }
                    else if (Position.X < tile.X + 8)
                    {
                        Velocity.X = -1;
                    }
                }
            }
		}

        /// <summary>
        /// Grows Scale back to 4 with sine-out easing and flashes the lights white. Two timers, at
        /// 1 and 1.25, each spawn a light orb at wherever the player is when the timer fires,
        /// because the delegates read this.Position only at that moment.
        /// </summary>
        public void portalIn()
        {
            this.tweener.CancelAndComplete();
            this.tweener.Tween(this, new { Scale = 4 }, 0.8f, 1f)
                .Ease(Ease.SineOut);

            this.tweener.Timer(1f, 0f).OnComplete(delegate { Game1.makeLightOrb(this.Position, 20, 0.5f, 0f, 4f); });
            this.tweener.Timer(1.25f, 0f).OnComplete(delegate { Game1.makeLightOrb(this.Position, 20, 0.5f, 0f, 4f); });
            Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.7f, 0.2f, true, 1);
        }
        #endregion

        #region RoundHouse

        /// <summary>
        /// Starts the spin attack after clearing the slow, hold and backswing state. With the
        /// charge sword and skipit true, it ends the sword-charge display, removes charge-square
        /// particles, adds a charge circle and sets ChargingSword; otherwise it plays the plain
        /// cue. Both paths shake the controller, bounce to 4.5, switch animation, reset Timer and
        /// queue spin frames.
        /// </summary>
        public void DoRoundHouse(bool skipit = true)
        {
            this.SlowPlayer = false;
            this.HoldDownSwordTimer = -1;
            this.backswing = false;
            if (HasChargeSword && skipit)
            {
                displaySwordCharge = false;
                swordTweener.CancelAndComplete();
                swordChargeAlpha = 0f;
                // RemoveAt shifts the following particles down one place, so i is stepped back to
                // avoid skipping the particle that moves into slot i.
                for (int i = 0; i < Game1.Particles.Count; i++)
                {
                    if (Game1.Particles[i] is P_ChargeSquare)
                    {
                        Game1.Particles.RemoveAt(i);
                        i--;
                    }
                }

                Game1.playSoundCue("roundHouse_charged");
                Game1.ControllerShaker.Shake(0.8f, 1000, 0.02f);
                Game1.Particles.Add(new P_ChargeCircle());
                this.ChargingSword = true;
            }
            else
            {
                Game1.playSoundCue("roundHouse");
                Game1.ControllerShaker.Shake(0.8f, 1000, 0.02f);
            }
            bounce(4.5f, 0.3f, 1);
            this.CurrentAnimation = Animations.RoundHouse;
            this.Timer = 0;
            this.IsRoundHouse = true;
            // SetUpRoundhouse appends to FrameOrder and ShadowOrder; it doesn't clear them first.
            SetUpRoundhouse();
        }

        /// <summary>
        /// For each facing, sets the start Frame and queues one full turn through all eight frames,
        /// ending on the start frame twice. Facing 1 starts at 3, 2 at 1, 3 at 7 and 4 at 5. For
        /// example, facing 2 gives Frame 1 and queues 2,3,4,5,6,7,0,1,1. ShadowOrder gets the same
        /// sequence. Any other Direction queues nothing.
        /// </summary>
        private void SetUpRoundhouse()
        {
            if (Direction == 1)
            {
                Frame = 3;
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(3);

                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(3);
            }
            else if (Direction == 2)
            {
                Frame = 1;
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(1);

                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(1);
            }
            else if (Direction == 3)
            {
                Frame = 7;
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(7);
                
                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(7);
            }
            else if (Direction == 4)
            {
                Frame = 5;
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(5);

                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(5);
            }
        }

        /// <summary>
        /// Extends the spin by one turn. It pops the last queued frame, which is the duplicated end
        /// frame, and the matching shadow entry, then appends a full cycle starting after that
        /// frame. For example, ...0,1,1 becomes ...0,1 followed by 2..7,0,1,1. If FrameOrder is
        /// empty, a stays 0, which matches no branch, so nothing is appended.
        /// </summary>
        private void AddToRoundhouse()
        {
            int a = 0;
            if (FrameOrder.Count > 0)
            {
                a = FrameOrder[FrameOrder.Count - 1];
                FrameOrder.RemoveAt(FrameOrder.Count - 1);
            }
            if (ShadowOrder.Count > 0)
            {
                ShadowOrder.RemoveAt(ShadowOrder.Count - 1);
            }

            if (a == 3)
            {
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(3);

                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(3);
            }
            else if (a == 1)
            {
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(1);

                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(1);
            }
            else if (a == 7)
            {
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(7);

                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(7);
            }
            else if (a == 5)
            {
                FrameOrder.Add(6);
                FrameOrder.Add(7);
                FrameOrder.Add(0);
                FrameOrder.Add(1);
                FrameOrder.Add(2);
                FrameOrder.Add(3);
                FrameOrder.Add(4);
                FrameOrder.Add(5);
                FrameOrder.Add(5);
                
                ShadowOrder.Add(6);
                ShadowOrder.Add(7);
                ShadowOrder.Add(0);
                ShadowOrder.Add(1);
                ShadowOrder.Add(2);
                ShadowOrder.Add(3);
                ShadowOrder.Add(4);
                ShadowOrder.Add(5);
                ShadowOrder.Add(5);
            }
        }
        #endregion

        #region GroundSlam

        /// <summary>
        /// Sets up the overhead slash. Facing comes from held input, checked right, left, down, up,
        /// or from the current Direction if nothing is held. It then sets Row, Direction and a push
        /// of 5 on the facing axis; only left flips the sprite. The push on the other axis is not
        /// reset here.
        /// </summary>
        private void PerformGroundSlam(){
						
			this.Frame = 0;
			this.Timer = 0;
            this.CurrentAnimation = Animations.OverHeadSlash;
			this.Se = SpriteEffects.None;
            Game1.playSoundCue("blank140");

            if (Input.PressingRight() || Input.PressingLeft() || Input.PressingDown() || Input.PressingUp())
            {
                if (Input.PressingRight())
                {
                    this.Row = 1;
                    this.Direction = 2;
                    this.DamageVelocity.X = 5;
                }
                else if (Input.PressingLeft())
                {
                    this.Row = 1;
                    this.Direction = 4;
                    this.DamageVelocity.X = -5;
                    this.Se = SpriteEffects.FlipHorizontally;
                }
                else if (Input.PressingDown())
                {
                    this.Row = 0;
                    this.Direction = 3;
                    this.DamageVelocity.Z = 5;
                }
                else if (Input.PressingUp())
                {
                    this.Row = 2;
                    this.Direction = 1;
                    this.DamageVelocity.Z = -5;
                }
            }
            else
            {
                if (this.Direction == 2)
                {
                    this.Row = 1;
                    this.Direction = 2;
                    this.DamageVelocity.X = 5;
                }
                else if (this.Direction == 4)
                {
                    this.Row = 1;
                    this.Direction = 4;
                    this.DamageVelocity.X = -5;
                    this.Se = SpriteEffects.FlipHorizontally;
                }
                else if (this.Direction == 3)
                {
                    this.Row = 0;
                    this.Direction = 3;
                    this.DamageVelocity.Z = 5;
                }
                else if (this.Direction == 1)
                {
                    this.Row = 2;
                    this.Direction = 1;
                    this.DamageVelocity.Z = -5;
                }
            }

            // Hides the sword-charge display once the slash has started.
            displaySwordCharge = false;
		}
        #endregion

        #region Stupid Fucking Reset
        /// <summary>
        /// Takes away control, stops all motion and shrinks the player to scale 0 with back-in
        /// easing. On completion it moves the player to a respawn point. With StraightTurnReset
        /// set, that is the first StraightOrTurn whose Frame is 20. Otherwise it scans objects with
        /// IDNumber IDNum: a PuzzlePlatform at Frame 2 becomes the respawn point, one at Frame 1
        /// that is being stepped on flashes, and a displaced PushBlock returns to its start.
        /// Control comes back only when a grow-back tween completes.
        /// </summary>
        internal void DoStupidFuckingReset(int IDNum)
        {
            this.RemovePlayerControls = true;
            this.Velocity = Vector3.Zero;
            this.DamageVelocity = Vector3.Zero;
            this.ClearPlayer();
            // Stays 1 for the whole sequence; only the grow-back completion delegates set it back
            // to 0.
            this.StupidFuckingReseting = 1;
            this.tweener.CancelAndComplete();
            Game1.playSoundCue("blank074");

            this.tweener.Tween(this, new { Scale = 0 }, 0.5f, 0)
                .OnComplete(delegate { 
                    this.Velocity = Vector3.Zero;
                    this.DamageVelocity = Vector3.Zero;
                    CamOffset = Vector2.Zero;
                    HasMoved = false;
                if (StraightTurnReset)
                {
                    StraightTurnReset = false;
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].Frame == 20)
                            {
                                this.Position = Game1.CurrentLevel.LevelObjects[i].Position;
                                Game1.makeLightOrb(this.Position, 10, 0.3f, 0, 4);
                                Game1.makeParticleExplosion(Position, Color.White, 25, 10, 0.25f);
                                Game1.playSoundCue("blank110");
                                this.tweener.Tween(this, new { Scale = 4 }, 0.5f, 0)
                                .OnComplete(delegate {
                                    this.StupidFuckingReseting = 0;
                                    this.RemovePlayerControls = false;
                                })
                                .Ease(Ease.BackOut);
                                // Leaves the delegate at the first StraightOrTurn with Frame 20,
                                // so later matches can't start a second grow-back.
                                return;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNum)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i].Frame == 2)
                                {
                                    // Respawns offset 32 in X and Z from the platform. The
                                    // grow-back plays its sound when the tween begins and restores
                                    // control when it completes.
                                    this.Position = Game1.CurrentLevel.LevelObjects[i].Position + new Vector3(32, 0, 32);
                                    this.tweener.Tween(this, new { Scale = 4 }, 0.5f, 0.5f)
                                        .OnComplete(delegate { 
                                            this.StupidFuckingReseting = 0;
                                            this.RemovePlayerControls = false;
                                        })
                                        .OnBegin(delegate { Game1.playSoundCue("blank110"); })
                                        .Ease(Ease.BackOut);
                                }
                                else if (Game1.CurrentLevel.LevelObjects[i].Frame == 1 && ((PuzzlePlatform)Game1.CurrentLevel.LevelObjects[i]).steppingOn)
                                {
                                    ((PuzzlePlatform)Game1.CurrentLevel.LevelObjects[i]).flashAlpha = true;
                                    ((PuzzlePlatform)Game1.CurrentLevel.LevelObjects[i]).flashAlphaAlpha = 0f;
                                }
                            }
                            else if (Game1.CurrentLevel.LevelObjects[i] is PushBlock)
                            {
                                // Only blocks that have moved are reset, with smoke at both the
                                // old and the start position and a camera shake.
                                if (Game1.CurrentLevel.LevelObjects[i].Position != ((PushBlock)Game1.CurrentLevel.LevelObjects[i]).startPosition)
                                {
                                    Game1.Particles.Add(new SmokePuff(Game1.CurrentLevel.LevelObjects[i].Position + new Vector3(32, 0, 48), 4, 4, false));
                                    Game1.CurrentLevel.LevelObjects[i].Position = ((PushBlock)Game1.CurrentLevel.LevelObjects[i]).startPosition;
                                    Game1.Particles.Add(new SmokePuff(Game1.CurrentLevel.LevelObjects[i].Position + new Vector3(32, 0, 48), 4, 4, false));
                                    Game1.Camera.Shake(12, 0.98f);
                                }
                            }
                        }
                    }
                }
            })
            .Ease(Ease.BackIn);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Builds a random velocity. The horizontal part is the AngleToVector direction times a
        /// random magnitude, and its Z is scaled by 0.9; Y is drawn separately. Each bound is
        /// multiplied by 10 and truncated to int before RandomFloat, so a min of 1.25 becomes 12.
        /// </summary>
        public Vector3 GetRandomVelocity(float min, float max, float ymin, float ymax)
        {
            Vector2 vel = Game1.AngleToVector(Game1.RandomFloat(-314, 314, 100)) * (Game1.RandomFloat((int)(min*10), (int)(max * 10), 10));
            return new Vector3(vel.X, Game1.RandomFloat((int)(ymin * 10), (int)(ymax * 10), 10), vel.Y * 0.9f);
        }

        /// <summary>
        /// Works out the angle from the player to position in the X/Z plane and tests whether it
        /// falls in the quarter-turn sector for the current Direction. Each sector is widened by
        /// oft on both sides, so sectors overlap: with oft 0.1, an angle of 0.8, just past PI/4
        /// (about 0.785), counts for both Direction 1 and 2.
        /// </summary>
        public bool IsFacing(Vector3 position, float oft = 0.1f)
        {
            
            float angle = VectorToAngle(new Vector2(position.X - this.Position.X, position.Z - this.Position.Z));
            // && binds tighter than ||, so each line is one direction's complete test. Direction
            // 3's sector wraps around plus or minus PI, hence its inner ||.
            if (angle >= -((float)(Math.PI / 4f)) - oft && angle <= ((float)(Math.PI / 4f)) + oft && Direction == 1 ||
                angle <= -((float)(Math.PI / 4f)) + oft && angle >= -(((float)(Math.PI / 4f)) * 3) - oft && Direction == 4 ||
                angle >= ((float)(Math.PI / 4f)) - oft && angle <= (((float)(Math.PI / 4f)) * 3) + oft && Direction == 2 ||
                (angle >= (((float)(Math.PI / 4f)) * 3) - oft || angle <= -(((float)(Math.PI / 4f)) * 3) + oft )&& Direction == 3)
            {
                return true;
            }

            return false;
        }
        
        #endregion
    }
}
