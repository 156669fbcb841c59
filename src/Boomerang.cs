/*
 * Runs a returning thrown weapon: stage 0 slows its outward flight until a velocity component
 * reaches zero, then stage 1 accelerates it back toward the player until it is caught. Each update
 * also copies one coordinate from the player, chosen by the throw direction, so the boomerang
 * stays level with the player on that axis. After moving it damages overlapping enemies, collects
 * resting coins and pickup items, and hits breakable level objects. A second tweener plays a sound
 * cue every 0.2 seconds for as long as the boomerang updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Boomerang : Projectile
    {
        public int stage;
        private int direction;

        private Tweener tweener1 = new Tweener();

        /// <summary>
        /// Counts updates, not time; a catch is blocked until it reaches 0, twenty updates after
        /// the throw.
        /// </summary>
        private int grabDelay = 20;

        public Boomerang(Vector3 position, Vector3 velocity, int dir)
        {
            Size = new Point(8, 8);
            Position = position;
            Velocity = velocity;
            direction = dir;
            bounce(4.2f, 0.3f, 1, false);
            // Repeating timer, driven by tweener1 in Update, that plays a sound cue every 0.2
            // seconds of scaled time.
            tweener1.Timer(0.2f, 0).Repeat(-1).OnComplete(() => { Game1.playSoundCue("foot_grass"); });
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            tweener1.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (grabDelay > 0)
            {
                grabDelay--;
            }
            // Cycles frames 0 to 3, stepping once more than 80 scaled milliseconds have built up.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80f)
            {
                Frame++;
                Timer = 0f;
                if (Frame > 3)
                {
                    Frame = 0;
                }
            }
            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;
            // Outward deceleration is 0.16 per update on X and 0.2 on Z; at a time factor of 1, an
            // X speed of 8 reaches zero after 50 updates and a Z speed of 8 after 40. Reaching
            // zero on either axis sets stage 1 and increments the player's SwordSwipeNumber, once
            // for each axis that crosses in the same update.
            if (stage == 0)
            {
                float mod = 0.2f;
                if (Velocity.X > 0f)
                {
                    Velocity.X -= mod * 0.8f * Game1.TimeDelta;
                    if (Velocity.X <= 0f)
                    {
                        stage = 1;
                        Game1.player.SwordSwipeNumber++;
                    }
                }
                else if (Velocity.X < 0f)
                {
                    Velocity.X += mod * 0.8f * Game1.TimeDelta;
                    if (Velocity.X >= 0f)
                    {
                        stage = 1;
                        Game1.player.SwordSwipeNumber++;
                    }
                }
                if (Velocity.Z > 0f)
                {
                    Velocity.Z -= mod * Game1.TimeDelta;
                    if (Velocity.Z <= 0f)
                    {
                        stage = 1;
                        Game1.player.SwordSwipeNumber++;
                    }
                }
                else if (Velocity.Z < 0f)
                {
                    Velocity.Z += mod * Game1.TimeDelta;
                    if (Velocity.Z >= 0f)
                    {
                        stage = 1;
                        Game1.player.SwordSwipeNumber++;
                    }
                }
                // During stage 0 one axis is also steered toward the player by 0.1 per update, up
                // to a speed of 4.
                if (Direction == 1 || Direction == 3)
                {
                    if (Game1.player.Position.X > Position.X && Velocity.X < 4f)
                    {
                        Velocity.X += 0.1f;
                    }
                    if (Game1.player.Position.X < Position.X && Velocity.X > -4f)
                    {
                        Velocity.X -= 0.1f;
                    }
                }
                else
                {
                    if (Game1.player.Position.Z > Position.Z && Velocity.Z < 4f)
                    {
                        Velocity.Z += 0.1f;
                    }
                    if (Game1.player.Position.Z < Position.Z && Velocity.Z > -4f)
                    {
                        Velocity.Z -= 0.1f;
                    }
                }
            }
            else if (stage == 1)
            {
                // Return steering adds 0.25 per update toward the player on each axis, up to a
                // speed of 8, and leaves an axis alone while within 10 units of the player on it.
                if (Game1.player.Position.X - 10f > Position.X && Velocity.X < 8)
                {
                    Velocity.X += 0.25f;

                }
                if (Game1.player.Position.X + 10f < Position.X && Velocity.X > -8)
                {
                    Velocity.X -= 0.25f;
                }
                if (Game1.player.Position.Z - 10f > Position.Z && Velocity.Z < 8)
                {
                    Velocity.Z += 0.25f;
                }
                if (Game1.player.Position.Z + 10f < Position.Z && Velocity.Z > -8)
                {
                    Velocity.Z -= 0.25f;
                }
            }
            // Overrides movement on one axis every update: for directions 1 and 3 X is copied from
            // the player, otherwise Z.
            if (direction == 1 || direction == 3)
            {
                Position.X = Game1.player.Position.X;
            }
            else
            {
                Position.Z = Game1.player.Position.Z;
            }
            Rectangle boomerangRect = GetRectangle();
            // The catch box is 48 by 32 centred on the player; a catch needs stage 1 and an
            // expired grabDelay, then clears Alive and gives a sound, controller shake and player
            // bounce, while the rest of this update still runs.
            Rectangle otherRect = new Rectangle((int)(Game1.player.Position.X) - 24, (int)(Game1.player.Position.Z) - 16, 48, 32);
            if (boomerangRect.Intersects(otherRect) && stage > 0 && grabDelay < 1)
            {
                Alive = false;
                Game1.playSoundCue("blank017");
                Game1.ControllerShaker.Shake(0.6f, 800, 0.05f);
                Game1.player.bounce(4.2f, 0.1f, 1);
            }

            boomerangRect = GetRectangle();

            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                // Enemies whose DamageTimer is 1 or more are passed over, as are those that cannot
                // be attacked.
                if (Game1.CurrentLevel.Enemies[i].CanAttack() && Game1.CurrentLevel.Enemies[i].DamageTimer < 1)
                {
                    otherRect = Game1.CurrentLevel.Enemies[i].GetRectangle();
                    if (otherRect.Intersects(boomerangRect))
                    {
                        bounce(4.5f, 0.1f, 1, false);
                        Game1.playSoundCue("blank013");
                        Game1.makeParticleExplosion(Game1.CurrentLevel.Enemies[i].Position, Color.White, 5, 2, 0.3f);
                        // Hit source is one velocity step behind the boomerang, with damage 2 and
                        // strength 8.
                        Game1.CurrentLevel.Enemies[i].WeaponCollision(Position - Velocity, 2, 8);
                    }
                }
            }
            // Collection box is 8 times Size wide centred on the boomerang: 64 by 64 for the 8 by
            // 8 size set in the constructor.
            boomerangRect = new Rectangle((int)Position.X - Size.X * 4, (int)Position.Z - Size.Y * 4, Size.X * 8, Size.Y * 8);
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                // Coins and pickup items count only once Stopped; coins add one gold and are
                // removed, pickups run onCollision with the player, and any other object is tested
                // only if Breakable.
                if (Game1.CurrentLevel.LevelObjects[i] is Coin_PU)
                {
                    if (((Coin_PU)Game1.CurrentLevel.LevelObjects[i]).Stopped)
                    {
                        otherRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (otherRect.Intersects(boomerangRect))
                        {
                            Game1.CurrentLevel.LevelObjects[i].Alive = false;
                            Game1.player.ChangeGoldAmount(1);
                        }
                    }

                }
                else if (Game1.CurrentLevel.LevelObjects[i] is PickUpItem)
                {
                    if (((PickUpItem)Game1.CurrentLevel.LevelObjects[i]).Stopped)
                    {
                        otherRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (otherRect.Intersects(boomerangRect))
                        {
                            Game1.CurrentLevel.LevelObjects[i].onCollision("x", Game1.player);
                        }
                    }
                }
                else if (Game1.CurrentLevel.LevelObjects[i].Breakable)
                {
                    otherRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                    if (otherRect.Intersects(boomerangRect))
                    {
                        Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Boomerang);
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 16-pixel cells along one tileset row; the second draw is a black copy at
            // ground level with height ignored, 30 percent opaque and sorted 16 behind.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(816 + Frame * 16, 192, 16, 16), Color.White, 0f, new Vector2(8), Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(816 + Frame * 16, 192, 16, 16), Color.Black * 0.3f, 0f, new Vector2(8), Scale, Se, Position.Z - 16f + Zdepth);
        }
    }
}
