/*
 * Bow item with press-to-draw and release-to-fire. Pressed locks direction and position, slows the
 * player and sets a Bow pose. Released fires only if the animation has by then become one of the
 * BowWalk variants; otherwise release just clears the player state. The upgrade flag adds two
 * angled arrows per shot and raises the cost from 20 to 30 energy. The list type is chosen once,
 * when the object is built.
 */
using Steamworks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class E_Bow : EquipableItem
    {
        public E_Bow()
            : base()
        {
            Name = "Bow";
            ListType = ItemList.Bow;

            // BowUpgrade is read only here, so an instance built before the upgrade keeps ListType
            // Bow; Game1.player must already exist when this runs.
            if (Game1.player.BowUpgrade)
            {
                ListType = ItemList.TriBow;
            }

            // 2000 is stored as the default recharge, but firing sets RechargeTimer to 100
            // directly.
            RechargeTimeDefault = 2000;
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                Game1.player.LockDirection = true;
                Game1.player.LockPosition = true;
                Game1.player.SlowPlayer = true;
                Game1.playSoundCue("bow_Draw", Game1.Camera.Center);

                if (Game1.player.Direction == 1)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Bow_Up;
                }
                else if (Game1.player.Direction == 2)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Bow_Side;
                }
                else if (Game1.player.Direction == 3)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Bow_Down;
                }
                else if (Game1.player.Direction == 4)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Bow_Side;
                }

                // base.Pressed resets Frame to 0, so the draw pose starts on its first frame.
                base.Pressed();
            }
            else
            {
                Game1.Gui.FlashEnergy();
            }
        }

        public override void Released()
        {
            // A shot fires only when the current animation is one of the three BowWalk variants; a
            // plain Bow pose goes to the else branch and ClearPlayer.
            if (Game1.player.CurrentAnimation == Player.Animations.BowWalk_Down || Game1.player.CurrentAnimation == Player.Animations.BowWalk_Side || Game1.player.CurrentAnimation == Player.Animations.BowWalk_Up)
            {
                // These are separate ifs, but each maps a walk pose to a non-walk pose, so at most
                // one of them can match.
                if (Game1.player.CurrentAnimation == Player.Animations.BowWalk_Down)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Bow_Down;
                }
                if (Game1.player.CurrentAnimation == Player.Animations.BowWalk_Side)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Bow_Side;
                }
                if (Game1.player.CurrentAnimation == Player.Animations.BowWalk_Up)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Bow_Up;
                }

                Game1.playSoundCue("bow_shoot", Game1.Camera.Center);
                Game1.ControllerShaker.Shake(0.8f, 1000, 0.02f);
                // The pose is set to frame 3 and position is locked again after the shot.
                Game1.player.Frame = 3;
                Game1.player.LockPosition = true;
                RechargeTimer = 100;
                Game1.player.SwordSwipeNumber++;
                Game1.player.SwordSwipeNumberObj++;

                // Every arrow spawns at the player's X and Z at height 20 with speed 16 along the
                // facing axis. The upgrade adds two more with a sideways component of -3 and +3;
                // for example, facing right gives (16,0,0), (16,0,-3) and (16,0,3).
                if (Game1.player.Direction == 2)
                {
                    Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(16, 0, 0)));

                    if (Game1.player.BowUpgrade)
                    {
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(16, 0, -3)));
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(16, 0, 3)));
                    }
                }
                else if (Game1.player.Direction == 4)
                {
                    Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(-16, 0, 0)));

                    if (Game1.player.BowUpgrade)
                    {
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(-16, 0, -3)));
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(-16, 0, 3)));
                    }
                }
                else if (Game1.player.Direction == 1)
                {
                    Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(0, 0, -16)));

                    if (Game1.player.BowUpgrade)
                    {
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(-3, 0, -16)));
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(3, 0, -16)));
                    }
                }
                else if (Game1.player.Direction == 3)
                {
                    Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(0, 0, 16)));

                    if (Game1.player.BowUpgrade)
                    {
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(-3, 0, 16)));
                        Game1.Projectiles.Add(new Arrow(new Vector3(Game1.player.Position.X, 20, Game1.player.Position.Z), new Vector3(3, 0, 16)));
                    }
                }

                // An upgraded shot costs 30 for three arrows; a normal shot costs 20 for one.
                if (Game1.player.BowUpgrade)
                {
                    Game1.player.RemoveEnergy(30);
                }
                else
                {
                    Game1.player.RemoveEnergy(20);
                }

                Game1.player.bounce(Game1.RandomFloat(4200, 4500, 1000f), Game1.RandomFloat(100, 200, 1000f), 1);
            }
            else
            {
                Game1.player.ClearPlayer();
            }

            // base.Released runs on both paths, setting HoldDownTimer to -1.
            base.Released();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
