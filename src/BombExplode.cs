/*
 * Creates a bomb explosion. The constructor spawns shockwaves, coloured smoke, a light orb and
 * ground fires, shakes the camera and flashes the screen, using larger values when the player has
 * BombUpgrade. Update steps a ten-frame animation every 60 ms and, only on frame 1, applies the
 * blast: enemies, bombable, breakable and switch objects inside a box centred on the bomb are hit,
 * then the player is tested against a smaller fixed box. Draw shows the current frame. The public
 * hit sizes and hurtPlayer are read at that frame, so callers may change them after construction.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class BombExplode : Particle
    {
        //EXPLOSON FROM A PLAYER BOMB

        bool effectedaswitch = false;
        /// <summary>
        /// When true the blast skips enemies and SwitchBasic objects but still hits walls,
        /// breakables, singing stones and the player.
        /// </summary>
        bool EnemyBomb;
        /// <summary>
        /// Full width (X) and height (Z) of the hit box; the constructor overwrites them with 260
        /// by 230 under BombUpgrade.
        /// </summary>
        public int xWidth = 200;
        public int xHeight = 180;
        /// <summary>
        /// Set false to spare the player; the player check uses its own fixed 96 by 80 box, not
        /// xWidth/xHeight.
        /// </summary>
        public bool hurtPlayer = true;

        public BombExplode(Vector3 position, bool enemyBomb = false)
        {
            Position = position;            
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            EnemyBomb = enemyBomb;

            // This ground-level (Y=0) shockwave is added in every case; each branch below adds a
            // second one with an extra argument of 20 or 30.
            Game1.Particles.Add(new Shockwave(new Vector3(Position.X, 0, Position.Z), 0));
            Game1.makeParticleExplosion(Position, Color.White, 10, 20, 0.25f);  //puffs of smoke
            Game1.makeParticleExplosion(Position, Color.Orange, 10, 20, 0.25f);
            Game1.makeParticleExplosion(Position, Color.Yellow, 10, 20, 0.25f);
            LightOrb orb = new LightOrb(Position + new Vector3(0, 32, 0));
            orb.scaleThis(Game1.RandomNumber.Next(22, 30), 0.5f, true);
            Game1.Particles.Add(orb);

            if (Game1.player.BombUpgrade)
            {
                xWidth = 260; xHeight = 230;
                for (int i = 0; i < 7; i++)
                {
                    // Next's upper bound is exclusive, so fires land within -44..43 on X and Z
                    // around the bomb; the smaller branch uses -32..31.
                    GroundFire fire = new GroundFire(Position + new Vector3(Game1.RandomNumber.Next(-44, 44), 0, Game1.RandomNumber.Next(-44, 44)));
                    fire.explosionSpeed = Game1.RandomFloat(2, 70, 1000);
                    Game1.Particles.Add(fire);
                } 
                
                Game1.Camera.Shake(16, 0.98f);
                Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.6f, 0.2f, true, 1); //Bright           
                Game1.Particles.Add(new Shockwave(new Vector3(Position.X, 0, Position.Z), 0, 30)); //go a bit bigger
            }
            else
            {                                
                Game1.Camera.Shake(10, 0.97f);
                Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.3f, 0.2f, true, 1); //Bright 
                Game1.Particles.Add(new Shockwave(new Vector3(Position.X, 0, Position.Z), 0, 20));
                for (int i = 0; i < 4; i++)
                {
                    GroundFire fire = new GroundFire(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), 0, Game1.RandomNumber.Next(-32, 32)));
                    fire.explosionSpeed = Game1.RandomFloat(2, 70, 1000);
                    Game1.Particles.Add(fire);
                } 
            }
        }

        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 60f)
            {
                Frame += 1;
                Timer = 0;
                if (Frame > 9) { Alive = false; }
                // Frame passes through 1 only once per explosion, so damage and object hits happen
                // exactly once, roughly 60 ms after the bomb appears.
                if (Frame == 1)
                {
                    Game1.player.SwordSwipeNumber++;            //when an enemy or something is hit by a sword swipe, send the change (other coop player would have added to theirs till they equal)
                    // Centred on X and Z: a bomb at X 400, Z 300 with the default 200 by 180 gives
                    // a box spanning X 300..500 and Z 210..390.
                    Rectangle attack = new Rectangle((int)Position.X - xWidth/ 2, (int)Position.Z - xHeight / 2, xWidth, xHeight);
                    Rectangle Rect;

                    if (!EnemyBomb)
                    {
                        for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++) //check any enemies
                        {
                            Rect = Game1.CurrentLevel.Enemies[i].GetRectangle();
                            if (attack.Intersects(Rect)) { Game1.CurrentLevel.Enemies[i].UnavoidableDamage(Position, 4, 9f); }
                        }
                    }
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)    //check any level objects
                    {
                        // TrackSwitch is matched first and does nothing, so it is never hit even
                        // if Breakable. Type tests come before the Breakable fallback, so this
                        // order decides which branch an object takes.
                        if (Game1.CurrentLevel.LevelObjects[i] is TrackSwitch)
                        {

                        }
                        else
                        if (Game1.CurrentLevel.LevelObjects[i] is BombableWall) { Rect = Game1.CurrentLevel.LevelObjects[i].GetRectangle(); if (attack.Intersects(Rect)) { ((BombableWall)Game1.CurrentLevel.LevelObjects[i]).Blowup(); } }
                        else 
                        if (Game1.CurrentLevel.LevelObjects[i] is BombableGeneric) { Rect = Game1.CurrentLevel.LevelObjects[i].GetRectangle(); if (attack.Intersects(Rect)) { ((BombableGeneric)Game1.CurrentLevel.LevelObjects[i]).Blowup(); } }
                        else
                        if (Game1.CurrentLevel.LevelObjects[i] is SingingStone) 
                        {
                            // The flag belongs to this explosion, so only the first SingingStone
                            // found inside the box receives WeaponCollision.
                            if (!effectedaswitch)
                            {
                                Rect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                if (attack.Intersects(Rect)) { effectedaswitch = true; Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Bomb); }
                            }
                        }
                        else
                        if (Game1.CurrentLevel.LevelObjects[i] is SwitchBasic)
                        {
                            if (!EnemyBomb)
                            {
                                Rect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                if (attack.Intersects(Rect)) { Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Bomb); }
                            }
                        }
                        else
                        if (Game1.CurrentLevel.LevelObjects[i].Breakable) { Rect = Game1.CurrentLevel.LevelObjects[i].GetRectangle(); if (attack.Intersects(Rect)) { Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Bomb); } }
                                                
                    }
                    if (hurtPlayer)
                    {
                        attack = new Rectangle((int)Position.X - 48, (int)Position.Z - 40, 96, 80);
                        Rect = Game1.player.GetRectangle();    //always check lastly - enemies can still hit you from behind!
                        if (attack.Intersects(Rect)) { Game1.player.DamageMe(Position, 2, 6f); }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(512 + (Frame * 32), 96, 32, 32), Color.White * Alpha, 0, new Vector2(16, 24),
                Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        } 






    }
}
