/*
 * Runs the sick zombie quest as a small state machine on Globals.sickZombieState: 0 before the
 * first talk, 1 while the zombie waits for a Dragonheart potion (the Jar_Fire item), and 2 once
 * the reward is given. zombieTalk moves the state from 0 to 1. When the player carries Jar_Fire,
 * it starts a chain linked by dialog and tweener callbacks: drinkPotion empties one jar, jumpOut
 * brings the zombie out of bed, burn plays the fire effect and turns it into a skeleton, and
 * giveHeart grants HeartQ_1 and sets state 2. When the state is already 2, Init builds that final
 * skeleton pose directly.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_SickZombie : CutScene
    {
        #region fields
        Puppet zombie;
        #endregion

        #region constructor
        public CS_SickZombie()
            : base()
        {
            Init();
        }
        #endregion

        #region methods

        #region init
        public override void Init()
        {
            // The puppet is created at the bed position; only the state-2 branch moves it to the
            // spot where jumpOut leaves it.
            zombie = new Puppet("sickZombie", new Vector3(256, 0, 204));
            puppetList.Add(zombie);
            puppets.Add(zombie);
            if (Game1.Globals.sickZombieState == 2)
            {
                foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
                {
                    // Signs are removed here and in zombieTalk, so they stay gone on loads at
                    // state 2.
                    if (obj is Sign)
                    {
                        obj.Alive = false;
                    }
                }
                zombie.play("skeleton");
                zombie.isNPC = true;
                zombie.collide = true;
                zombie.setPosition(new Vector3(352, 0, 268));
                zombie.DialogNum = 166;
            }

        }
        #endregion

        #region update
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        #endregion




        public void zombieTalk()
        {
            // A first talk moves to state 1 even if the player already holds the potion; the
            // potion is checked only on a later talk.
            if (Game1.Globals.sickZombieState == 0)
            {
                Game1.Globals.sickZombieState = 1;
                Game1.Dialoger.AddLine("Zombie: Oh, bro, I am so cold! I feel a chill straight to my bones!!!");
                Game1.Dialoger.AddLine("Zombie: Say, bro, could you get me something to warm up? A <O>Dragonheart <O>Potion, perhaps?");
                // Learned_Potions is checked here, not the inventory, so this hint shows only
                // while the recipe is unknown.
                if (!Game1.Globals.Learned_Potions.Contains(EquipableItem.ItemList.Jar_Fire))
                {
                    Game1.Dialoger.AddLine("Zombie: What's that? You don't know how to make a <O>Dragonheart <O>Potion?");
                    Game1.Dialoger.AddLine("Zombie: That's a true bummer, bro.");
                }
            }
            else if (Game1.Globals.sickZombieState == 1)
            {
                if (Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Fire))
                {
                    foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
                    {
                        if (obj is Sign)
                        {
                            obj.Alive = false;
                        }
                    }
                    Game1.Dialoger.AddLine("Zombie: What!? You found a <O>Dragonheart <O>Potion!!! Far out!!!", drinkPotion);
                }
                else
                {
                    Game1.Dialoger.AddLine("Zombie: I could go for one of those way rad <O>Dragonheart <O>Potions! I'm so cold!!!");
                }
            }
        }
        public void drinkPotion()
        {
            // Controls stay locked through the whole sequence until giveHeart restores them.
            Game1.player.RemovePlayerControls = true;
            // Only the first Jar_Fire slot is converted, and break keeps any other potions. If
            // that slot is equipped in ability slot 0 or 1, the equipped ability is replaced with
            // an empty jar so it matches the inventory.
            for (int i = 0; i < Game1.player.Inventory.Count; i++)
            {
                if (Game1.player.Inventory[i] == EquipableItem.ItemList.Jar_Fire)
                {
                    if (Game1.player.AbilityIndex[0] == i)
                    {
                        Game1.player.Ability[0] = new E_Jar_Empty();
                    }
                    else if (Game1.player.AbilityIndex[1] == i)
                    {
                        Game1.player.Ability[1] = new E_Jar_Empty();
                    }
                    Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_Empty;
                    break;
                }
            }
            zombie.play("drink");
            // After 1.5 seconds the zombie shows as cured in bed, and the dialog hands off to
            // jumpOut.
            tweener.Timer(1.5f, 0).OnComplete(()=> {

                zombie.play("curedInBed");
                Game1.Dialoger.AddLine("Zombie: Wow, that really warmed me up!", jumpOut);
            });
            // A sound cue plays on repeating 0.4-second ticks while the drink animation runs.
            tweener.Timer(.4f, 0).OnBegin(() => { Game1.playSoundCue("blank142"); }).Repeat(2);
            
        }
        public void jumpOut()
        {
            // The player is moved aside to (424, 0, 266), clear of where the zombie lands at (352,
            // 0, 268), the same spot Init uses for state 2.
            Game1.player.MoveToPosition(new Vector3(424, 0, 266), 4);
            tweener.Timer(0.3f, 0).OnComplete(() =>
            {
               
                zombie.play("curedStand");
                // The jump and the move both last half a second, so the arc ends as the zombie
                // reaches its spot.
                zombie.jump(32, 1 / 2f);
                tweener.Tween(zombie, new { myX=352,myZ = 268 }, 1 / 2f, 0).OnComplete(() => {
                    zombie.showShadow = 1;
                    
                    Game1.Dialoger.AddLine("Zombie: So warm! Oh my goodness! The heat! WOO!");
                    Game1.Dialoger.AddLine("Zombie: Almost a little too warm...",burn);
                });
            });
        }
        public void burn()
        {
            // The position is captured once, so every burst centres on where the zombie stood when
            // burning began.
            Vector3 centerPos = zombie.getPosition();
                                 
          
            // Each tick adds two fire particles and one dust particle, offset by Next(-28, 28) on
            // X and Next(-24, 24) on Z; the upper bound is exclusive, so X ranges from -28 to 27.
            tweener.Timer(0.025f, 0).Repeat(40).OnBegin(()=> {
                
                Game1.Particles.Add(new P_Fire(centerPos+new Vector3(Game1.RandomNumber.Next(-28,28),0,Game1.RandomNumber.Next(-24,24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), 0));
                Game1.Particles.Add(new P_Fire(centerPos + new Vector3(Game1.RandomNumber.Next(-28, 28), 0, Game1.RandomNumber.Next(-24, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), 0));
                Game1.Particles.Add(new P_Dust(centerPos + new Vector3(Game1.RandomNumber.Next(-28, 28), 0, Game1.RandomNumber.Next(-24, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(1, 0, 1),new Color(255,200,100),1,0));
            });
            tweener.Timer(0.2f, 0).Repeat(5).OnBegin(()=> {
                // The light orb sits 30 units past the centre on Z.
                Game1.makeLightOrb(new Vector3(centerPos.X, centerPos.Y, centerPos.Z + 30), 4, 2, 0, 0);
                Game1.playSoundCue("blank134");   
            });
            // The skeleton appears at 0.5 seconds, while the flames are still spawning; the
            // closing line waits until 2 seconds.
            tweener.Timer(0.5f, 0).OnComplete(()=> {
                zombie.play("skeleton");
            });

            tweener.Timer(2, 0).OnComplete(() => {
                Game1.Dialoger.AddLine("Zombie: Wow, I really overdid it, bro. Guess I won't be needing this anymore.", giveHeart);
            });
            // These NPC settings match Init's state-2 branch, so the skeleton can be talked to
            // before giveHeart sets the state.
            zombie.DialogNum = 166;
            zombie.isNPC = true;
            zombie.collide = true;
        }
        public void giveHeart()
        {
            // The state reaches 2 only after the heart item is given.
            Game1.player.RemovePlayerControls = false;
            Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1);
            Game1.Globals.sickZombieState = 2;
        }
        #region goPlayer
        public void goPlayer()
        {
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;
        }
        #endregion
        #endregion
    }
}
