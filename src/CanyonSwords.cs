/*
 * Runs one sword-wielding enemy as a three-state machine held in animation: idle pauses, random
 * walks, and a looping slash attack when the player comes within 200 units. Timer paces frames in
 * scaled milliseconds. SecondTimer means something different in each state: a tick counter in
 * Idle, a millisecond countdown in Walk and a loop counter in Attack, so every state change resets
 * it. Each Update then flips the sprite to face its movement, applies velocity, runs the shared
 * enemy update and dies once Health drops below 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2;
public class CanyonSwords : Enemy
{
    private new enum Animations { Idle = 0, Walk = 1, Attack = 2 }
    private CanyonSwords.Animations animation = CanyonSwords.Animations.Idle;
    public CanyonSwords(Vector3 position)
    {
        Name = "CanyonSwords";
        Health = 5;
        Position = position;
        StartPosition = position;
        Size = new Vector3(14, 16, 8);
        FrameSize = new Point(38, 40);
        Center = new Vector2(19, 26);
        DamageOffset = 2 * FrameSize.Y;
        // The random start of 0 to 3 staggers the first walk, which comes when the counter passes
        // 4. A start of 3 needs two 250 ms ticks (about 500 ms), while a start of 0 needs five
        // (about 1250 ms).
        SecondTimer = Game1.RandomNumber.Next(4);
        puffOffset = 16;
        if (Game1.USE_TAOS)
        {
            TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            return;
        }
        Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
    }
    public override void Update(GameTime gameTime)
    {
        if (animation == CanyonSwords.Animations.Idle)
        {
            VelocityToZero(0.15f);
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 250)
            {
                Timer = 0;
                SecondTimer++;
                if (SecondTimer > 4)
                {
                    Velocity = GetNewVelocity(2f);
                    animation = CanyonSwords.Animations.Walk;
                    Row = 0;
                    Frame = 0;
                    // From here SecondTimer is a walk countdown of 1500 to 2499 ms, and Walk stops
                    // once it goes below zero.
                    SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                }
            }
        }
        else if (animation == CanyonSwords.Animations.Walk)
        {
            SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                if (Frame == 2)
                {
                    Game1.Particles.Add(new P_DustWalk(Position + new Vector3(0f, 0f, 4f), new Vector3(0f, 0.5f, 0f), new Vector3(1f, 0f, 1f), Color.White));
                }
                if (Frame > 8)
                {
                    Frame = 1;
                }
                // The stop and player checks run only on an 80 ms frame step. The attack check
                // comes second, so it wins when both hold.
                if (SecondTimer < 0)
                {
                    animation = CanyonSwords.Animations.Idle;
                    Row = 0;
                    Frame = 0;
                    Timer = 0;
                    SecondTimer = 0;
                }
                if (GetDistanceToPlayer() < 200f)
                {
                    animation = CanyonSwords.Animations.Attack;
                    Row = 1;
                    Frame = 0;
                    Timer = 0;
                    SecondTimer = 0;
                    Velocity = Vector3.Zero;
                }
            }
        }
        else if (animation == CanyonSwords.Animations.Attack)
        {
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60)
            {
                Timer = 0;
                Frame++;
                if (Frame == 8)
                {
                    Game1.playSoundCue("slash_6");
                }
                if (Frame == 9)
                {
                    Game1.Particles.Add(new P_DustWalk(Position + new Vector3(0f, 0f, 4f), new Vector3(0f, 0.5f, 0f), new Vector3(1f, 0f, 1f), Color.White));
                }
                // SecondTimer counts finished 7-to-10 loops, so the lunge toward the player
                // happens on every other loop, starting with the first.
                if (Frame == 10 && SecondTimer % 2 == 0)
                {
                    Velocity = GetVelocityToPlayer(3f, 0, 0);
                }
                // After one pass through frames 0 to 10, frames 7 to 10 repeat. The loop end that
                // raises SecondTimer to 10 returns to Idle.
                if (Frame > 10)
                {
                    Frame = 7;
                    SecondTimer++;
                    if (SecondTimer > 9)
                    {
                        animation = CanyonSwords.Animations.Idle;
                        Row = 0;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;
                    }
                }
            }
            if (Frame > 6)
            {
                if (GetDistanceToPlayer() < 80f)
                {
                    Game1.player.DamageMe(Position, 2, 8f);
                    // A hit raises the loop count to 8, so at most two more loops run: the next
                    // loop end makes it 9, and the one after makes it 10, ending the attack.
                    if (SecondTimer < 8)
                    {
                        SecondTimer = 8;
                    }
                }
                foreach (Projectile current in Game1.Projectiles)
                {
                    // Distance uses X and Z only, truncated to int. Arrows within 90 units are
                    // removed while frames 7 to 10 show.
                    if (current is Arrow && (int)Vector2.Distance(PositionV2(), new Vector2(current.Position.X, current.Position.Z)) < 90f)
                    {
                        current.Die();
                    }
                }
            }
        }
        if (Velocity.X < 0f)
        {
            Se = SpriteEffects.FlipHorizontally;
        }
        else if (Velocity.X > 0f)
        {
            Se = SpriteEffects.None;
        }
        PositionPlusVelocities(0.4f);
        BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        if (Health < 1)
        {
            Die();
        }
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
        // The second pass draws column 9 of row 0 at 30% opacity with a fixed depth of 4 plus
        // Zdepth.
        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 9 * FrameSize.X, TextureOffset.Y + DamageHeight + 0, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, Center, Scale, Se, 4f + Zdepth);
    }
    public override void DamageMe(Vector3 otherPosition, int damage, float force)
    {
        base.DamageMe(otherPosition, damage, force);
    }
    public override void HitSomething()
    {
        // Caps the walk countdown at 800 ms so a hit cuts a long walk short. In Idle or Attack,
        // SecondTimer stays far below 800, so the cap changes nothing there.
        if (SecondTimer > 800)
        {
            SecondTimer = 800;
        }
        base.HitSomething();
    }
}
