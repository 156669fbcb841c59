/*
 * A stationary egg sac that does nothing on contact and takes doubled weapon damage. It burns
 * slowly while burnTimer is positive. On death it leaves a broken shell tile and releases spiders.
 * Update clears DamageVelocity every frame and runs the burn effect. Die reads Frame to choose the
 * shell art and reads burnTimer to choose how many spiders and giblets appear.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SpiderSac : Enemy
    {
        /// <summary>
        /// Burning runs only while this is above zero, and it starts at zero. Any value above zero
        /// also makes Die release one spider and no giblets.
        /// </summary>
        public int burnTimer = 0;
        /// <summary>
        /// Counts particle bursts; every eleventh burst costs one health.
        /// </summary>
        private int burnCount = 0;
        
        public SpiderSac(Vector3 position)
        {
            Name = "SpiderSac";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 10);
            Health = 10;

            CollWithEnemies = false;
            AttackRadius = new Point(300, 300);
            // Starting at Frame 1 makes Die pick the second broken-shell tile unless Frame becomes
            // 0.
            Frame = 1;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 22);
            DamageOffset = FrameSize.Y;
            GrappleOutcome = 3;
        
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {
            // A hit sets DamageTimer to 400, which fails this test, so further hits are ignored
            // until it drops below 400 again. LastHitNumber also limits each sword swipe to one
            // hit.
            if (CanAttack() && DamageTimer < 400)
                if (LastHitNumber != Game1.player.SwordSwipeNumber)
                {
                    LastHitNumber = Game1.player.SwordSwipeNumber;
                    
                    if (damage > 0)
                    {
                        DamageTimer = 400;
                        // Damage is doubled: from Health 10, five 1-damage hits bring it to zero.
                        // A zero-damage hit still uses up the swipe.
                        Health -= damage * 2;
                        Game1.playSoundCue("blank053");
                    }
                }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            
            if (burnTimer > 0)
            {
                burnTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                
                // burnTimer is reset to 1, not 0, so the burn stays active. With a 10 ms threshold
                // a burst spawns on nearly every update, for example every frame at about 16 ms
                // per frame.
                if (burnTimer > 10)
                {
                    burnTimer = 1;
                    // Each burst adds two fire particles and one dust particle at random offsets
                    // of -28 to 27 in X, 0 to 47 in Y and 0 to 23 in Z.
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(0, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), (float)Game1.RandomFloat(-100, 100, 100)), 0));
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(0, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), (float)Game1.RandomFloat(-100, 100, 100)), 0));
                    Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(0, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), (float)Game1.RandomFloat(-100, 100, 100)), new Vector3(1,0,1), new Color(255, 200, 100), 1, 0));
                    burnCount++;
                    
                    if (burnCount > 10)
                    {
                    	burnCount = 0;
                    	Health --;
                    }
                }
            }
            
                // DamageVelocity is cleared every update, before BaseUpdate runs, so any value a
                // hit puts there is dropped.
                DamageVelocity = Vector3.Zero;

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        /// <summary>
        /// Empty override: touching the player does nothing.
        /// </summary>
        public override void CollisionPlayer()
        {}

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White,
                0f,
                Center,
                Scale,
                Se,
                Position.Z + Zdepth);
        }

        public override void Die()
        {
            Alive = false;
            Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 16, 0), 4, 4));

            float rotToPlayer;
            Vector2 vel;

            // Frame 0 selects the first shell tile and any other frame selects the second, each
            // placed with its own offset from the sac.
            if (Frame == 0)
            {
                AnimTile animTile = new AnimTile();
                animTile = AnimationsTypes.ReturnTile("darklands/brokeEgg1-30x20x1");
                animTile.position = new Vector2(Position.X - 64, Position.Z - 44);
                animTile.zDepth = Position.Z + .246f;
                animTile.saveToMap = false;
                Game1.CurrentLevel.Animations.Add(animTile);
                // The sac's rectangle is added to the level's Coll_Anims list along with the shell
                // tile.
                Game1.CurrentLevel.Coll_Anims.Add(GetRectangle());
            }
            else
            {
                AnimTile animTile = new AnimTile();
                animTile = AnimationsTypes.ReturnTile("darklands/brokeEgg2-28x22x1");
                animTile.position = new Vector2(Position.X - 60, Position.Z - 56);
                animTile.zDepth = Position.Z + .246f;
                animTile.saveToMap = false;
                Game1.CurrentLevel.Animations.Add(animTile);
                Game1.CurrentLevel.Coll_Anims.Add(GetRectangle());
            }

            // Only an unburnt sac scatters four giblets, each with a random third argument from
            // 213 to 216.
            if (burnTimer == 0)
            {
                for (int i = 0; i < 4; i++)
                    Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 8, 5, 7), Game1.RandomNumber.Next(213, 217), true));
            }

            rotToPlayer = GetRotationToPlayer();
            // The first spider pops out a quarter turn from the direction to the player. An
            // unburnt sac adds two more at a half turn and at minus a quarter turn, so none is
            // sent straight at the player.
            vel = AngleToVector(rotToPlayer + (MathHelper.PiOver2));
            DropSpider dropSpider = new DropSpider(Position + new Vector3(0, 0, 0));
            dropSpider.PopOut(new Vector3(vel.X, 0, vel.Y));
            Game1.CurrentLevel.Enemies.Add(dropSpider);

            if (burnTimer == 0)
            {
                vel = AngleToVector(rotToPlayer + (MathHelper.Pi));
                dropSpider = new DropSpider(Position + new Vector3(0, 0, 0));
                dropSpider.PopOut(new Vector3(vel.X, 0, vel.Y));
                Game1.CurrentLevel.Enemies.Add(dropSpider);
                vel = AngleToVector(rotToPlayer + (-MathHelper.PiOver2));
                dropSpider = new DropSpider(Position + new Vector3(0, 0, 0));
                dropSpider.PopOut(new Vector3(vel.X, 0, vel.Y));
                Game1.CurrentLevel.Enemies.Add(dropSpider);
            }
        }
    }
}
