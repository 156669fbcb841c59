/*
 * Runs a hovering enemy through Idle, Walk and Attack, held in a state enum. Two animations run
 * every update in any state: a tweened ypos bob and a six-frame lower-body loop. AttackTimer
 * counts down the whole time and gates the attack, which starts from Walk when the player is
 * within 400 units and fires two flames during a looping wind-up. SecondTimer is reused as an idle
 * cycle counter, a walk countdown in milliseconds and a wind-up loop counter, and each state
 * change resets it. Die may drop a pickup before the shared death handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2;
public class Djinn : Enemy
{
    private new enum Animations { Idle = 0, Walk = 1, Attack = 2 }
    private Djinn.Animations animation = Djinn.Animations.Idle;
    private int bottomFrame;
    private int bottomTimer;
    private float ypos;
    public Djinn(Vector3 position)
    {
        Name = "Djinn";
        Health = 5;
        Position = position;
        StartPosition = position;
        Size = new Vector3(14, 16, 8);
        FrameSize = new Point(32, 32);
        Center = new Vector2(16, 30);
        DamageOffset = 80;
        // A start of 2 or 3 already exceeds the Idle limit of 1, so those djinn walk on their
        // first 180 ms frame step. A start of 1 waits one full five-frame cycle, and a start of 0
        // waits two.
        SecondTimer = Game1.RandomNumber.Next(4);
        puffOffset = 16;
        AttackTimer = Game1.RandomNumber.Next(800, 2000);
        if (Game1.USE_TAOS)
        {
            TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
        }
        else
        {
            Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }
        // ypos eases toward 12 with a sine curve, reflecting back and repeating. Draw subtracts it
        // from the screen Y, so the body bobs up and down.
        tweener.Tween(this, new { ypos = 12 }, 4f, 0.1f).Ease(Ease.SineInOut).Reflect().Repeat();
    }
    public override void Update(GameTime gameTime)
    {
        tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
        // The lower-body loop has its own timer, so it keeps cycling frames 0 to 5 every 100 ms in
        // every state.
        bottomTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
        if (bottomTimer > 100)
        {
            bottomTimer = 0;
            bottomFrame++;
            if (bottomFrame > 5)
            {
                bottomFrame = 0;
            }
        }
        if (AttackTimer > 0)
        {
            AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
        }
        if (animation == Djinn.Animations.Idle)
        {
            VelocityToZero(0.1f);
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 180)
            {
                Timer = 0;
                Frame++;
                if (Frame > 4)
                {
                    SecondTimer++;
                    Frame = 0;
                }
                // This check runs on every frame step, not only at the end of a cycle.
                if (SecondTimer > 1)
                {
                    Velocity = GetNewVelocity(2.3f);
                    animation = Djinn.Animations.Walk;
                    Frame = 2;
                    SecondTimer = Game1.RandomNumber.Next(1500, 3000);
                }
            }
        }
        else if (animation == Djinn.Animations.Walk)
        {
            SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                if (Frame > 4)
                {
                    Frame = 0;
                }
                if (SecondTimer < 0)
                {
                    animation = Djinn.Animations.Idle;
                    Row = 0;
                    Frame = 0;
                    Timer = 0;
                    SecondTimer = 0;
                }
            }
            // Checked on every update rather than per frame step, so the attack begins as soon as
            // the cooldown ends with the player in range.
            if (GetDistanceToPlayer() < 400f && AttackTimer < 1)
            {
                Velocity = Vector3.Zero;
                animation = Djinn.Animations.Attack;
                Game1.playSoundCue("blank072", Position);
                Row = 1;
                Frame = 0;
                Timer = 0;
                SecondTimer = 0;
                if (Game1.player.Position.X < Position.X)
                {
                    // Unflipped art faces left, which matches the velocity flip below, where
                    // moving right flips the sprite.
                    Se = SpriteEffects.None;
                }
                else
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
            }
        }
        else if (animation == Djinn.Animations.Attack)
        {
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 100)
            {
                Timer = 0;
                Frame++;
                // Frames 0 to 4 play first. Then each time the frame passes 3 it drops back to 2
                // and the loop count rises. Counts 2 and 4 fire, so each attack releases exactly
                // two flames, with a burst on the left and then the right. After count 4, frames
                // run on to 8 and the djinn returns to Idle.
                if (Frame > 3 && SecondTimer < 4)
                {
                    Frame = 2;
                    SecondTimer++;
                    if (SecondTimer == 2 || SecondTimer == 4)
                    {
                        Game1.playSoundCue("blank096", Position);
                        if (SecondTimer == 2)
                        {
                            Game1.makeParticleExplosion_Circle(new Vector3(Position.X - 48f, Position.Y, Position.Z - 80f), new Color(255, 222, 0), 10, 5, 0.15f);
                        }
                        if (SecondTimer == 4)
                        {
                            Game1.makeParticleExplosion_Circle(new Vector3(Position.X + 48f, Position.Y, Position.Z - 80f), new Color(255, 222, 0), 10, 5, 0.15f);
                        }
                        // Each flame starts at height 64, aimed at the player at speed 7 with
                        // random X and Z spread and an upward Y of 4.
                        Game1.Projectiles.Add(new B_DjinnFlame(new Vector3(Position.X, 64f, Position.Z), GetVelocityToPlayer(7f, 0, 0) + new Vector3(Game1.RandomFloat(-10, 10, 7f), 4f, Game1.RandomFloat(-10, 10, 7f))));
                    }
                }
                if (Frame > 7)
                {
                    animation = Djinn.Animations.Idle;
                    Row = 0;
                    Frame = 0;
                    Timer = 0;
                    SecondTimer = 0;
                    // The cooldown before the next attack is 2500 to 3499 ms.
                    AttackTimer = Game1.RandomNumber.Next(2500, 3500);
                }
            }
        }
        if (Velocity.X > 0f)
        {
            Se = SpriteEffects.FlipHorizontally;
        }
        else if (Velocity.X < 0f)
        {
            Se = SpriteEffects.None;
        }
        PositionPlusVelocities(0.4f);
        BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - ypos), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
        // The lower body comes from row 2, 16 pixels tall, animated by bottomFrame and drawn one
        // depth step behind the upper body.
        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - ypos), new Rectangle(TextureOffset.X + bottomFrame * FrameSize.X, TextureOffset.Y + DamageHeight + 2 * FrameSize.Y, FrameSize.X, 16), Color.White, 0f, new Vector2(16f, 11f), Scale, Se, Position.Z + Zdepth - 1f);
        // Column 5 of row 0 is drawn at 30% opacity at ground level, ignoring Position.Y and ypos,
        // at a fixed depth.
        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 5 * FrameSize.X, TextureOffset.Y + DamageHeight + 0, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, new Vector2(16f, 25f), Scale, Se, 4f + Zdepth);
    }
    public override void Die()
    {
        // Next(100) returns 0 to 99, so only 91 to 99 drop an item, which is 9 chances in 100.
        if (Game1.RandomNumber.Next(100) > 90f)
        {
            PickUpItem pickUpItem = new PickUpItem(Position);
            pickUpItem.Position.Y = 16f;
            pickUpItem.Velocity = GetRandomVelocity(2, 5, 2, 3);
            pickUpItem.Scale = 2f;
            pickUpItem.scaleThis(4f, 0.3f);
            // The dropped item starts 16 units up with a random velocity and is marked not to save
            // with the map.
            pickUpItem.SaveToMap = false;
            pickUpItem.IDNumber = 38;
            Game1.CurrentLevel.LevelObjects.Add(pickUpItem);
        }
        base.Die();
    }
    public override void DamageMe(Vector3 otherPosition, int damage, float force)
    {
        base.DamageMe(otherPosition, damage, force);
    }
}
