/*
 * Runs an enemy that alternates between wandering and casting a tracking laser, with Row serving
 * as both the sprite row and the state. In Row 0, AttackTimer counts up, stopping the mage at 1500
 * ms and switching to Row 1 at 2000 ms. In Row 1, laserTimer moves the beam through aiming,
 * growing, tracking and retracting, then wandering resumes with a new velocity. Update writes
 * laserEnd, laserLength, desLL and laserRotation, and Draw reads them to render the beam from a
 * point 32 units above the mage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2;
public class CrystalMage : Enemy
{
    private int laserTimer;
    private int laserLength;
    private float laserRotation;
    private Vector2 laserEnd = Vector2.Zero;
    private int desLL;
    public CrystalMage(Vector3 position)
    {
        Name = "CrystalMage";
        Position = position;
        StartPosition = position;
        Size = new Vector3(12f, 18f, 10f);
        Health = 6;
        DamageOffset = 64;
        // Starting at 1000 puts the first stop about 500 ms after spawn and the first cast about
        // 1000 ms after. Later cycles restart from 0.
        AttackTimer = 1000;
        if (Game1.USE_TAOS)
        {
            TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            return;
        }
        Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
    }
    public override void Update(GameTime gameTime)
    {
        tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
        if (Row == 0)
        {
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 100)
            {
                Timer = 0;
                Frame++;
                if (Frame > 3)
                {
                    Frame = 0;
                }
            }
            // Walk frames advance only while the mage moves; a stationary mage holds frame 0.
            if (Velocity == Vector3.Zero)
            {
                Frame = 0;
            }
            AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (AttackTimer > 1500)
            {
                Velocity = Vector3.Zero;
            }
            if (AttackTimer > 2000)
            {
                Row = 1;
                Frame = 0;
                Timer = 0;
                Velocity = Vector3.Zero;
            }
            // Movement is applied only in Row 0, so the mage stays put while casting.
            PositionPlusVelocities(0.4f);
        }
        else if (Row == 1)
        {
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                // Cast frames 0 to 5 play once, then frames 4 and 5 loop.
                if (Frame > 5)
                {
                    Frame = 4;
                }
            }
            laserTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (laserTimer > 5000)
            {
                // After 5000 ms the beam shrinks by 32 per scaled update. The else branch also
                // clears any negative overshoot before resetting to wandering.
                if (laserLength > 0)
                {
                    laserLength -= (int)(32f * Game1.TimeDelta);
                }
                else
                {
                    laserLength = 0;
                    laserTimer = 0;
                    Row = 0;
                    Frame = 0;
                    Timer = 0;
                    AttackTimer = 0;
                    Velocity = GetNewVelocity(2f);
                }
            }
            else
            {
                // For the first 750 ms the target follows the player exactly, and from 750 to 1500
                // ms it holds still. After 1500 ms it creeps toward the player at 3 units per
                // scaled update, stopping within 16 units.
                if (laserTimer < 750)
                {
                    laserEnd = Game1.player.PositionV2();
                }
                if (laserTimer > 1500)
                {
                    float angle = VectorToAngle(new Vector2(Game1.player.Position.X - laserEnd.X, Game1.player.Position.Z - laserEnd.Y));
                    Vector2 step = AngleToVector(angle) * 3f;
                    if ((int)Vector2.Distance(Game1.player.PositionV2(), laserEnd) > 16)
                    {
                        laserEnd.X += +step.X * Game1.TimeDelta;
                        laserEnd.Y += +step.Y * Game1.TimeDelta;
                    }
                }
                if (laserTimer > 1000)
                {
                    // desLL is the distance from the emitter to laserEnd, and the beam grows by 32
                    // and is clamped to it. For a target 100 away, the length goes 32, 64, 96,
                    // then clamps to 100.
                    desLL = (int)Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z - 32), laserEnd);
                    if (laserLength < desLL)
                    {
                        laserLength += (int)(32f * Game1.TimeDelta);
                    }
                    if (laserLength > desLL)
                    {
                        laserLength = desLL;
                    }
                    // Adding 32 to the Z difference measures the angle from the emitter instead of
                    // the feet.
                    laserRotation = VectorToAngle(new Vector2(laserEnd.X - Position.X, laserEnd.Y - Position.Z + 32f));
                }
            }
        }
        BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
    }
    public override void DamageMe(Vector3 otherPosition, int damage, float force)
    {
        // Hits count only while wandering, so the mage takes no damage during a cast.
        if (Row == 0)
        {
            base.DamageMe(otherPosition, damage, force);
        }
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 32, 32, 32), Color.White, 0f, new Vector2(16f, 21f), Scale, Se, Position.Z + Zdepth);
        if (laserTimer > 1000)
        {
            // Both beam rectangles have their origin at the bottom centre, so they extend
            // laserLength from the emitter along laserRotation. The 12-wide white core draws one
            // depth step above the 24-wide blue beam.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - 32), new Rectangle(0, 0, 24, laserLength), new Color(60, 188, 252), laserRotation, new Vector2(12f, laserLength), 1f, SpriteEffects.None, Position.Z + Zdepth + 1f);
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - 32), new Rectangle(0, 0, 12, laserLength), Color.White, laserRotation, new Vector2(6f, laserLength), 1f, SpriteEffects.None, Position.Z + Zdepth + 2f);
            // The end flare shows only while laserLength equals desLL. Its random scale is chosen
            // on every draw.
            if (laserLength == desLL)
            {
                float flareSize = Game1.RandomFloat(10, 15, 5f);
                spriteBatch.Draw(Game1.square, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(0, 0, 6, 6), new Color(60, 188, 252), MathHelper.PiOver2, new Vector2(3f, 3f), Scale + flareSize, Se, Position.Z + Zdepth + 1.1f);
                spriteBatch.Draw(Game1.square, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(0, 0, 4, 4), Color.White, MathHelper.PiOver2, new Vector2(2f, 2f), Scale + flareSize, Se, Position.Z + Zdepth + 1.2f);
            }
        }
    }
    public override void Draw(SpriteBatch spriteBatch, Vector2 position)
    {
        // Depth is the top edge of the camera view plus the mouse Y, so the preview sorts roughly
        // like an enemy standing under the cursor.
        float depth = (float)((int)Game1.Camera.Center.Y - Game1.CameraHeight / 2) + (float)Input.MousePosition.Y / 1f;
        if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
        {
            // Both operations are float, so this rounding step leaves depth unchanged.
            depth = depth / 64f * 64f;
        }
        spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0f, new Vector2(16f, 25f), Scale, SpriteEffects.None, depth);
    }
}
