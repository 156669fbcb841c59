/*
 * Runs a burrowing enemy that surfaces near the player, fires arrows, then sinks and waits. State
 * 0 waits out a cooldown and watches for the player within 400 units. State 1 lowers posY and
 * fades alpha in, and state 3 raises posY and fades out before returning to state 0 with a 3000 ms
 * cooldown. Frame animation and firing run only while the worm is visible and not recoiling, and
 * the count of idle cycles triggers both the attack and the retreat. Timer serves both the state 0
 * countdown and frame pacing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2;
public class CanyonWorm : Enemy
{
    private bool attacking;
    private int state;
    private float alpha;
    private float posY = 32f;
    public CanyonWorm(Vector3 position)
    {
        Name = "CanyonWorm";
        Position = position;
        StartPosition = position;
        Size = new Vector3(12f, 15f, 12f);
        Health = 3;
        GrappleOutcome = 3;
        CollWithEnemies = false;
        CollisionInts = new int[0];
        FrameSize = new Point(32, 32);
        Center = new Vector2(16f, 20f);
        DamageOffset = FrameSize.Y;
        puffOffset = 0;
        if (Game1.USE_TAOS)
        {
            TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            return;
        }
        Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
    }
    public override bool CanAttack()
    {
        // posY steps by 1 per update, so this is true only at 1 or 0, when the worm is nearly or
        // fully up.
        return posY < 2f;
    }
    public override void Update(GameTime gameTime)
    {
        tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
        if (state == 0)
        {
            if (Timer > 0)
            {
                Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            else if (GetDistanceToPlayer() < 400f)
            {
                state = 1;
                Game1.playSoundCue("blank050", Position);
                SecondTimer = 0;
                Se = SpriteEffects.None;
                if (Game1.player.Position.X < Position.X)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
            }
        }
        else if (state == 1)
        {
            // posY drops by 1 per update from 32 to 0 while alpha rises by 0.02, so the body is up
            // after 32 updates and fully opaque after about 50.
            if (posY > 0f)
            {
                posY -= 1f;
            }
            if (alpha < 1f)
            {
                alpha += 0.02f;
            }
        }
        else if (state == 3)
        {
            if (posY < 32f)
            {
                posY += 1f;
            }
            if (alpha > 0f)
            {
                alpha -= 0.02f;
            }
            else
            {
                // Once alpha is no longer positive, the animation block below stops, and the 3000
                // ms Timer must count down before the player check runs again.
                state = 0;
                Timer = 3000;
            }
        }
        // Animation and firing pause during damage recoil and while the worm is fully faded.
        if (DamageTimer < 1 && alpha > 0f)
        {
            if (attacking)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame == 8)
                    {
                        Vector3 velocityToPlayer = GetVelocityToPlayer(1f, 0, 0);
                        Game1.playSoundCue("blank171");
                        // The arrow starts at height 28, 48 units out along the unit direction to
                        // the player, and moves 8 units per step that way.
                        Game1.Projectiles.Add(new B_Arrow(new Vector3(Position.X, 28f, Position.Z + 8f) + velocityToPlayer * 48f, velocityToPlayer * 8f, GetRotationToPlayer()));
                    }
                    if (Frame > 10)
                    {
                        Frame = 0;
                        attacking = false;
                    }
                }
            }
            else
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 140)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        SecondTimer++;
                        // SecondTimer counts idle cycles since surfacing; attack cycles are not
                        // counted. Cycle 4 starts the attack if the player is within 400 units,
                        // and cycle 9 starts the retreat, which the state < 3 check keeps from
                        // restarting.
                        if (SecondTimer == 4 && GetDistanceToPlayer() < 400f)
                        {
                            attacking = true;
                            Frame = 4;
                        }
                        if (SecondTimer > 8 && state < 3)
                        {
                            state = 3;
                        }
                        Se = SpriteEffects.None;
                        if (Game1.player.Position.X < Position.X)
                        {
                            Se = SpriteEffects.FlipHorizontally;
                        }
                    }
                }
            }
        }
        // Clearing damage knockback every update keeps the worm fixed in place when hit.
        DamageVelocity = Vector3.Zero;
        BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
        if (Game1.enemyEditor.debugging)
        {
            // The editor view draws frame 0 without the posY offset, so the worm shows even while
            // hidden.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 0, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y), Color.White * 0.7f, 0f, Center, Scale, Se, Position.Z + Zdepth);
            return;
        }
        if (alpha > 0f)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + posY), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y), Color.White * alpha, 0f, Center, Scale, Se, Position.Z + Zdepth);
        }
    }
}
