/*
 * Runs a plant enemy whose head lunges out from a fixed root, with neck segments drawn back to
 * that root. The root point lies 24 units past StartPosition on Z. Update ticks the root
 * animation, then either idles and drifts home or plays a Bite series of up to three lunges. It
 * then tethers the head within 220 units of StartPosition and recomputes the neck angle and length
 * that Draw uses. Touching the player ends the current series, and Die leaves an animated tile
 * behind.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PiranhaPlant : Enemy
    {
        private PiranhaPlant.Animations animation;
        private int baseFrame;
        private int baseTimer;
        private float rotation;
        /// <summary>
        /// Head rotation in quarter turns. Draw multiplies it by pi/2, so the head snaps to four
        /// directions while rotation itself stays smooth.
        /// </summary>
        private int rotInt;
        private float neckRotation;
        /// <summary>
        /// Whole-unit distance from the root to the head. Draw places one segment every 16 units
        /// along it.
        /// </summary>
        private int neckLength;
        private Vector2 neckVelocity = Vector2.Zero;

        private enum Animations { Idle, Bite, };

        public PiranhaPlant(Vector3 position)
        {
            this.Name = "PiranhaPlant";
            this.Health = 5;
            this.Position = position;
            this.StartPosition = position;
            this.Size = new Vector3(12f, 16f, 10f);
            this.FrameSize = new Point(26, 24);
            this.Center = new Vector2(13f, 13f);
            this.DamageOffset = this.FrameSize.Y;
            // Random delay of up to 1499 ms before the first bite check.
            this.SecondTimer = Game1.RandomNumber.Next(1500);
            this.puffOffset = 0;
            if (Game1.USE_TAOS)
                this.TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            else
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
        }

        public override void Update(GameTime gameTime)
        {
            this.baseTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
            if (this.baseTimer > 1000)
            {
                this.baseTimer = 0;
                // The root alternates between two frames every second.
                this.baseFrame = this.baseFrame != 0 ? 0 : 1;
            }
            if (this.animation == PiranhaPlant.Animations.Idle)
            {
                this.VelocityToZero(0.2f);
                this.SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                // While idle, SecondTimer is a cooldown. Once it drops below 1, the range check
                // runs on every update until a bite starts.
                if (this.SecondTimer < 1)
                {
                    // Range is measured from the root, not from the head.
                    if ((double)Vector2.Distance(Game1.player.PositionV2(), new Vector2(this.StartPosition.X, this.StartPosition.Z + 24f)) < 200.0)
                    {
                        this.Timer = 0;
                        this.Frame = 0;
                        this.animation = PiranhaPlant.Animations.Bite;
                        this.Velocity = this.GetVelocityToPlayer(4.5f, 0, 0);
                        this.rotation = this.GetRotationToPlayer();
                        // Rounds to the nearest quarter turn: add 3pi/4, divide by pi/2, truncate,
                        // then subtract 1. Rotation 0 gives 1.5, truncated to 1, so rotInt is 0.
                        // Rotation pi/2 gives 2.5, so rotInt is 1.
                        float angle = this.rotation + 2.3561945f;
                        this.rotInt = (int)(angle / 1.5707964f) - 1;
                        // During Bite, SecondTimer counts the lunges left, starting at three.
                        this.SecondTimer = 3;
                    }
                    else
                    {
                        // Within 3 units of home the head snaps into place; otherwise it heads
                        // back at speed 2.
                        if ((double)Vector2.Distance(this.PositionV2(), new Vector2(this.StartPosition.X, this.StartPosition.Z + 0.0f)) < 3.0)
                        {
                            this.Position = this.StartPosition;
                            this.rotInt = 0;
                        }
                        else
                        {
                            float angle = this.VectorToAngle(new Vector2(this.StartPosition.X - this.Position.X, (float)(this.StartPosition.Z + 0.0 - this.Position.Z)));
                            Vector2 direction = this.AngleToVector(angle) * 2f;
                            this.Velocity = new Vector3(direction.X, 0.0f, direction.Y);
                        }
                        // The smooth rotation eases toward 0 by 0.02 per update and snaps to 0
                        // once it is within 0.03.
                        if (this.rotation > 0.0299999993294477)
                            this.rotation -= 0.02f;
                        else if (this.rotation < -0.0299999993294477)
                            this.rotation += 0.02f;
                        else
                            this.rotation = 0.0f;
                    }
                }
            }
            else if (this.animation == PiranhaPlant.Animations.Bite)
            {
                this.VelocityToZero(0.1f);
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    // The sound plays as frame 1 advances to 2.
                    if (this.Frame == 1)
                        Game1.playSoundCue("blank146", this.Position);
                    ++this.Frame;
                    // While lunges remain, Timer jumps to -500, so frame 5 holds for about 580 ms.
                    // The last lunge gets no hold.
                    if (this.Frame == 5 && this.SecondTimer > 1)
                        this.Timer = -500;
                    if (this.Frame > 5)
                    {
                        this.Frame = 0;
                        --this.SecondTimer;
                        // The series ends when the lunges run out or the player is more than 200
                        // from the head, and a new cooldown of 500 to 999 ms starts.
                        if (this.SecondTimer < 1 || this.GetDistanceToPlayer() > 200.0)
                        {
                            this.Velocity = Vector3.Zero;
                            this.animation = PiranhaPlant.Animations.Idle;
                            this.SecondTimer = Game1.RandomNumber.Next(500, 1000);
                        }
                        else
                        {
                            this.Velocity = this.GetVelocityToPlayer(4.5f, 0, 0);
                            this.rotation = this.GetRotationToPlayer();
                            float angle = this.rotation + 2.3561945f;
                            this.rotInt = (int)(angle / 1.5707964f) - 1;
                        }
                    }
                }
            }
            // A head more than 220 from StartPosition is put back on that radius, keeping its
            // direction. The check runs before this update's movement, so the head can end an
            // update slightly past the radius.
            if ((double)Vector2.Distance(this.PositionV2(), new Vector2(this.StartPosition.X, this.StartPosition.Z + 0.0f)) > 220.0)
            {
                float angle = this.VectorToAngle(new Vector2(this.Position.X - this.StartPosition.X, (float)(this.Position.Z - (this.StartPosition.Z + 0.0))));
                Vector2 offset = this.AngleToVector(angle) * 220f;
                this.Position = this.StartPosition + new Vector3(offset.X, 0.0f, offset.Y);
            }
            // Angle and length are measured from the root, so the segments run from the root out
            // to the head.
            this.neckRotation = this.VectorToAngle(new Vector2(this.Position.X - this.StartPosition.X, (float)(this.Position.Z - (this.StartPosition.Z + 24.0))));
            this.neckVelocity = this.AngleToVector(this.neckRotation) * 1f;
            this.neckLength = (int)Vector2.Distance(this.PositionV2(), new Vector2(this.StartPosition.X, this.StartPosition.Z + 24f));
            this.PositionPlusVelocities(0.4f);
            this.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.StartPosition.X, (int)this.StartPosition.Z + 24), new Rectangle(this.TextureOffset.X + 156, this.TextureOffset.Y + this.baseFrame * 14, 22, 14), Color.White, 0.0f, new Vector2(11f, 7f), this.Scale, this.Se, 10f + this.Zdepth);
            // The head is lifted on screen by Position.Y. The next line draws its shadow from the
            // same frame in 30% black, 8 units lower, at depth 5.
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.DamageHeight + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, this.rotInt * 1.5707964f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z + 8), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.DamageHeight + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.Black * 0.3f, this.rotInt * 1.5707964f, this.Center, this.Scale, this.Se, 5f + this.Zdepth);
            int step = 0;
            while (step < this.neckLength)
            {
                Vector2 position = new Vector2((int)this.StartPosition.X + (int)(this.neckVelocity.X * step), (int)this.StartPosition.Z + 24 + (int)(this.neckVelocity.Y * step));
                // Segments sit 10 below the head's depth, and each one adds step/1000, so later
                // segments get a slightly larger depth.
                spriteBatch.Draw(this.Sprite, position, new Rectangle(this.TextureOffset.X + 156, this.TextureOffset.Y + 28, 8, 8), Color.White, 0.0f, new Vector2(4f), this.Scale, this.Se, this.Position.Z + this.Zdepth - 10f + step / 1000f);
                step += 16;
            }
        }

        public override void CollisionPlayer()
        {
            // Touching the player during a bite zeroes the lunge count, so the series ends when
            // the current bite's frames finish.
            if (this.animation == PiranhaPlant.Animations.Bite)
                this.SecondTimer = 0;
            base.CollisionPlayer();
        }

        public override void Die()
        {
            base.Die();
            // The remains are an animated tile near the root that is not saved with the map.
            AnimTile animTile = AnimationsTypes.ReturnTile("jungles/piranhaPlant-22x14x1");
            animTile.position = new Vector2(this.StartPosition.X - 44f, this.StartPosition.Z - 4f);
            animTile.saveToMap = false;
            animTile.zDepth = 4f;
            animTile.additionalZdepth = Game1.RandomFloat(1, 999, 1000f);
            Game1.CurrentLevel.Animations.Add(animTile);
        }
    }
}
