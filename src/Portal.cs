/*
 * A teleport pad that lights up and shows the portal button while the player stands on it.
 * onCollision uses global progress flags to decide whether this level's portal can be used. When
 * the portal turns on, it records the level, makes a light orb and plays a cue, then holds the
 * shared active counter at 3. Update counts that counter down, animating frames up to 5 and
 * spawning particles while it is positive, then winding them back once it hits 0. Draw_Lights
 * renders a glow whose strength, lightAlpha, follows the same rise and fall.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;

    public class Portal : LevelObject
    {
        /// <summary>
        /// Updates of activity left. onCollision sets it to 3 on every overlapping call, and Update
        /// takes one off per call while the narrator has no lines. So the portal stays lit briefly
        /// after the player steps off, and for as long as dialogue is queued.
        /// </summary>
        public int active;
        /// <summary>
        /// Set once the player first comes within 150 units, so the progress flags in Update are
        /// raised only once per instance.
        /// </summary>
        private bool checkadd;
        /// <summary>
        /// Glow strength for Draw_Lights. It rises by 0.002 per animation tick while active,
        /// stopping at about 0.2, and falls by 0.001 per Update while idle.
        /// </summary>
        private float lightAlpha;
        private int promptDialog;
        private int promtWhat;
        private bool skippedStuff;

        public Portal(Vector3 position)
        {
            base.Name = "Portal";
            base.Position = position;
            base.Collidable = true;
            // Frames are 32 by 27 texels laid out in one row; Draw picks the column from Frame.
            base.FrameSize = new Point(0x20, 0x1b);
            base.Center = new Vector2(16f, 13f);
            base.Size = new Vector3(20f, 0f, 20f);
            // With the texture atlas enabled, only this sprite's offset inside the shared sheet is
            // looked up, keyed by name plus ".png"; otherwise the sprite loads as its own texture.
            if (Game1.USE_TAOS)
            {
                base.TextureOffset = Game1.TextureOffsets[base.Name + ".png"];
            }
            else
            {
                base.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + base.Name);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at four times scale around Center; the source column is Frame times the frame
            // width, so Frames 0 to 5 walk the opening animation.
            spriteBatch.Draw(base.Sprite, new Vector2((int) base.Position.X, (int) base.Position.Z), new Rectangle(base.TextureOffset.X + (this.Frame * base.FrameSize.X), base.TextureOffset.Y, base.FrameSize.X, base.FrameSize.Y), Color.White, 0f, base.Center, 4f, SpriteEffects.None, 6f + this.Zdepth);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Two glow layers share the portal's position. This taller outer layer is drawn 0.05
            // fainter than the inner one below it, for example 0.15 against 0.2 at full strength.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int) base.Position.X, (int) base.Position.Z), new Rectangle(0x3d9, 0x130, 0x27, 0x9e), Color.White * (this.lightAlpha - 0.05f), 0f, new Vector2(19f, 144f), 4f, SpriteEffects.None, 0f);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int) base.Position.X, (int) base.Position.Z), new Rectangle(0x3a0, 0x130, 0x39, 0x6b), Color.White * this.lightAlpha, 0f, new Vector2(28f, 90f), 4f, SpriteEffects.None, 0f);
        }

        public override void onCollision(string xz, Player entity)
        {
            // Each listed level blocks activation once its portal flag equals 1. The overworld
            // portal is also blocked when the main objective is over, and levels not listed are
            // never blocked here.
            bool canActivate = true;
            if ((Game1.LevelName == "morkla-1.tmx") && (Game1.Globals.Portal_Morkla == 1))
            {
                canActivate = false;
            }
            if ((Game1.LevelName == "temple-1.tmx") && (Game1.Globals.Portal_Temple == 1))
            {
                canActivate = false;
            }
            if ((Game1.LevelName == "mansion-1.tmx") && (Game1.Globals.Portal_Mansion == 1))
            {
                canActivate = false;
            }
            if (Game1.LevelName == "overworld-16x16.tmx")
            {
                if ((Game1.Globals.Portal_Castle == 1) || (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.over))
                {
                    canActivate = false;
                }
            }
            // Only the player's X/Z point counts, not the entity argument, and it must lie inside
            // the portal rectangle.
            if (canActivate && base.GetRectangle().Contains(new Point((int) Game1.player.Position.X, (int) Game1.player.Position.Z)))
            {
                // Entry effects run only when the portal was idle (active 0), not on every
                // overlapping call.
                if (this.active == 0)
                {
                    if (!this.skippedStuff)
                    {
                        Game1.Globals.LastPortalLevel = Game1.LevelName;
                    }
                    Game1.makeLightOrb(new Vector3(base.Position.X, base.Position.Y, base.Position.Z + 20f), 10, 0.5f, 0f, 4f);
                    Game1.playSoundCue("blank022");
                }
                this.active = 3;
                // Keeps the player at least 4 units up with no vertical velocity while on the pad.
                if (Game1.player.Position.Y < 4f)
                {
                    Game1.player.Position.Y = 4f;
                    Game1.player.Velocity.Y = 0f;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Progress flags are only raised, never lowered: a listed level sets its portal flag
            // to 2 or 3 unless it already holds at least that value.
            if (!this.checkadd && (base.GetDistanceToPlayer() < 150f))
            {
                this.checkadd = true;
                if (Game1.LevelName == "temple-8.tmx")
                {
                    if (Game1.Globals.Portal_Temple < 2)
                    {
                        Game1.Globals.Portal_Temple = 2;
                    }
                }
                else if (Game1.LevelName == "temple-19.tmx")
                {
                    if (Game1.Globals.Portal_Temple < 3)
                    {
                        Game1.Globals.Portal_Temple = 3;
                    }
                }
                else if (Game1.LevelName == "mansion-9.tmx")
                {
                    if (Game1.Globals.Portal_Mansion < 2)
                    {
                        Game1.Globals.Portal_Mansion = 2;
                    }
                }
                else if (Game1.LevelName == "mansion-24.tmx")
                {
                    if (Game1.Globals.Portal_Mansion < 3)
                    {
                        Game1.Globals.Portal_Mansion = 3;
                    }
                }
                else if ((Game1.LevelName == "castle-16.tmx") && (Game1.Globals.Portal_Castle < 2))
                {
                    Game1.Globals.Portal_Castle = 2;
                }
            }
            // A teleporting player keeps the portal active even without a collision this update.
            if (Game1.player.CurrentAnimation == Player.Animations.Teleport)
            {
                this.active = 3;
            }
            // Idle: each time more than 80 ms has built up, the frame steps back toward 0, and the
            // glow fades by 0.001 per call.
            if (this.active <= 0)
            {
                if (this.Frame > 0)
                {
                    base.Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (base.Timer > 80)
                    {
                        base.Timer = 0;
                        this.Frame--;
                    }
                }
                if (this.lightAlpha > 0f)
                {
                    this.lightAlpha -= 0.001f;
                }
            }
            else
            {
                // The countdown pauses while the narrator has dialogue lines queued.
                if (Game1.Narrator.DLines.Count < 1)
                {
                    this.active--;
                }
                Game1.player.ShowPortalButton = true;
                // At 16 ms per update, Timer passes 80 on the sixth call (96 ms) and restarts at
                // 0. Each such tick advances the frame up to 5 and spawns one particle.
                base.Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (base.Timer > 80)
                {
                    base.Timer = 0;
                    if (this.Frame < 5)
                    {
                        this.Frame++;
                    }
                    // The particle starts within twice Size around the portal. With Size 20, that
                    // gives X and Z offsets from -40 to 39, since Next excludes its upper bound.
                    P_RobParticle particle = new P_RobParticle(base.Position + new Vector3(Game1.RandomNumber.Next(-((int) base.Size.X) * 2, ((int) base.Size.X) * 2), 0f, Game1.RandomNumber.Next(-((int) base.Size.Z) * 2, ((int) base.Size.Z) * 2)), new Vector3(Game1.RandomNumber.Next(1, 4)), new Microsoft.Xna.Framework.Color(0xff, 0xff, 0xff), Game1.RandomFloat(40, 60, 10f), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3());
                    particle.sineX();
                    particle.glow = true;
                    particle.scaleWobble();
                    particle.Alpha = 1f;
                    particle.fadeOut(Game1.RandomNumber.Next(3, 4), 0f);
                    particle.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                    Game1.Particles.Add(particle);
                    // The glow grows only on these ticks, and the 0.2 check stops it near that
                    // value.
                    if (this.lightAlpha < 0.2f)
                    {
                        this.lightAlpha += 0.002f;
                    }
                }
            }
        }
    }
}
