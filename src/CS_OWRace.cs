/*
 * Runs a timed race through the 25 flags in flagPositions while Game1.Globals.OWRace_State is 1.
 * StartFlagGame sets a 45000 ms clock and shows the first flag. Update pauses while dialogue lines
 * are queued. Otherwise it animates the flag, advances flagCount when the player comes within 32
 * units, counts the clock down, and then either queues the reward after the last flag or ends the
 * race when time runs out. Draw shows the current flag, and OverlayDraw shows the clock and count.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
public class CS_OWRace : CutScene
{
	int totalFlags;
	Vector2[] flagPositions = new Vector2[]{
		new Vector2(1076, 672),
		new Vector2(1548, 732),
		new Vector2(1836, 444),
		new Vector2(2068, 652),
		new Vector2(1924, 908),
		new Vector2(1564, 904),
		new Vector2(1572, 1120),
		new Vector2(1864, 1376),
		new Vector2(2004, 1676),
		new Vector2(1944, 1964),
		new Vector2(1592, 2080),
		new Vector2(1272, 2104),
		new Vector2(1088, 2240),
		new Vector2(888, 2100),
		new Vector2(1072, 1864),
		new Vector2(1304, 1988),
		new Vector2(1596, 1984),
		new Vector2(1904, 1848),
		new Vector2(2192, 1716),
		new Vector2(2260, 1448),
		new Vector2(2056, 1132),
		new Vector2(1796, 1064),
		new Vector2(1444, 1024),
		new Vector2(1184, 876),
		new Vector2(908, 592),
	};
	/// <summary>
	/// 0 when idle. It is set to 500 when the last flag is taken and then counts up past 1000, so
	/// the reward comes about 500 ms later.
	/// </summary>
	public int flagTimer;
	public int flagCount;
	int flagFrame;
	int flagFrameTimer;
	/// <summary>
	/// Remaining time in ms. It keeps falling below zero until −4000, when the overlay disappears.
	/// </summary>
	public int TimerTimer;
	string TimerString = "";
	
	/// <summary>
	/// True while no timed race can still run out. StartFlagGame clears it, and the time-up branch
	/// sets it so that branch runs once.
	/// </summary>
	bool pooflastflag = true;
	
	public CS_OWRace()
	{
		Init();
	}
	
	public override void Init()
	{
		totalFlags = flagPositions.Length;
		// A race left at state 1 is reset to 0 when the cutscene is rebuilt, so it does not
		// resume.
		if (Game1.Globals.OWRace_State == 1)
		{
			Game1.Globals.OWRace_State = 0;
		}
	}
	
	
	public void StartFlagGame()
	{
		Game1.Globals.OWRace_State = 1;
		TimerTimer = 45000;
		flagCount = 0;
		
		pooflastflag = false;
		
		Game1.playSoundCue("poof");
		Game1.SwitchBGMusic("BT2_MiniGame", 0.02f, 1f);
		Game1.Particles.Add(new SmokePuff(new Vector3(flagPositions[flagCount].X, 24, flagPositions[flagCount].Y), 4, 4, false));
	}
	
	
	public override void Update(GameTime gameTime)
	{
		tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
		
		// Requiring an empty dialogue queue freezes the clock and flag checks while any line is
		// showing.
		if (Game1.Dialoger.DLines.Count == 0 && Game1.Globals.OWRace_State == 1)
		{
			
			if (flagTimer > 0)
			{
				flagTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			}
			
			if (flagTimer > 1000)
			{
				// Back to idle, so the reward line is queued once.
				flagTimer = 0;
				Game1.SControl.playSounds(new List<string>{"blank023","blank023","blank023","blank023"}, new List<int>{0,100,100,100}, false);
				Game1.SwitchBGMusic("BT2_Festival", 0.02f, 1f);
				
				Game1.player.ClearPlayer();
				Game1.Dialoger.AddLine("Radical Rob: Wow! I guess you really are the fastest person in <M>Blossomdale. Your reward.","race_crystal");
			}
			
			flagFrameTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			// The flag animation loops through four frames, 80 ms each.
			if (flagFrameTimer > 80)
			{
				flagFrameTimer = 0;
				flagFrame ++;
				if (flagFrame > 3)
				{
					flagFrame = 0;
				}
			}
			
			if (flagCount < totalFlags)
			{
				if (TimerTimer >= 0)
				{
					// Only the current flag is tested. Once flagCount reaches totalFlags, no more
					// flags are checked.
					if (Vector2.Distance(new Vector2(flagPositions[flagCount].X, flagPositions[flagCount].Y), Game1.player.PositionV2()) < 32)
					{
						flagCount++;
						if (flagCount < totalFlags)
						{
							Game1.Particles.Add(new SmokePuff(new Vector3(flagPositions[flagCount].X, 24, flagPositions[flagCount].Y), 4, 4, false));
							Game1.playSoundCue("poof");
						}
						else
						{
							Game1.playSoundCue("poof");
							if (TimerTimer >= 0)
							{
								flagTimer = 500;
							}
						}
					}
				}
				
				
			}
			
			if (TimerTimer > -4000)
			{
				TimerTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (TimerTimer < 0)
				{
					if (flagCount < totalFlags && !pooflastflag)
					{
						pooflastflag = true;
						Game1.Particles.Add(new SmokePuff(new Vector3(flagPositions[flagCount].X, 24, flagPositions[flagCount].Y), 4, 4, false));
						Game1.SwitchBGMusic("BT2_Festival", 0.02f, 1f);
						Game1.SControl.playSounds(new List<string>{"blank023","blank023","blank023","blank023"}, new List<int>{0,100,100,100}, false);
						Game1.Dialoger.AddLine("Fair Guy: Time's up.","");
						// −3900 is still above −4000, so about 100 ms more countdown runs before
						// the overlay hides.
						TimerTimer = -3900;
						
					}
				}
			}
			
			if (TimerTimer >= 0)
			{
				// The clock shows whole seconds, zero-padded: 45000 gives "0:45" and 7500 gives
				// "0:07". Below zero, the last string is kept.
				TimerString = (TimerTimer/1000).ToString();
				if (TimerString.Length < 2)
				{
					TimerString = "0:0"+TimerString;
				}
				else
				{
					TimerString = "0:"+TimerString;
				}
			}
		}
		
		base.Update(gameTime);
	}
	
	public override void Draw(SpriteBatch spriteBatch)
	{
		if (Game1.Globals.OWRace_State == 1)
		{
			if (TimerTimer > 0)
			{
				if (flagCount < totalFlags)
				{
					// The source frame shifts 16 pixels per flagFrame, and the layer depth follows
					// the flag's Y.
					spriteBatch.Draw(Game1.masterTileset, new Vector2(flagPositions[flagCount].X, flagPositions[flagCount].Y), new Rectangle(736 +flagFrame*16, 304, 16, 16),Color.White,0, new Vector2(8, 12), 4f, SpriteEffects.None, flagPositions[flagCount].Y+0.431f);
				}
				
			}
		}
	}
	
	public override void OverlayDraw(SpriteBatch spriteBatch)
	{
		if (Game1.Globals.OWRace_State == 1)
		{
			if (TimerTimer > -4000)
			{
				spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth/2, 80), new Rectangle(0, 0, 230, 40), new Color(84, 51, 23),0, new Vector2(110, 20), 1f, SpriteEffects.None, 1);
				spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth/2, 80), new Rectangle(0, 0, 238, 32), new Color(84, 51, 23),0, new Vector2(114, 16), 1f, SpriteEffects.None, 1);
				
				// In the last five seconds, the time is drawn only while Game1.OneSecondTimer is
				// at least 300.
				if (TimerTimer >= 5000 || Game1.OneSecondTimer >= 300)
				{
					spriteBatch.DrawString(Game1.font0b, TimerString, new Vector2(Game1.ScreenWidth/2, 100) + new Vector2(-100, -34), Color.White*1f, 0, Vector2.Zero, 2f, SpriteEffects.None, 1);
				}
				
				spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth/2 - 100 + 92, 80), new Rectangle(736, 320, 16, 16),Color.White*1f,0, new Vector2(8, 6), 3f, SpriteEffects.None, 1);
				
				spriteBatch.DrawString(Game1.font0b, flagCount.ToString(), new Vector2(Game1.ScreenWidth/2, 100) + new Vector2(14, -34), Color.White*1f, 0, Vector2.Zero, 2f, SpriteEffects.None, 1);
				
				spriteBatch.DrawString(Game1.font0b, "/"+totalFlags, new Vector2(Game1.ScreenWidth/2, 100) + new Vector2(46, -34), Color.White*1f, 0, Vector2.Zero, 2f, SpriteEffects.None, 1);
			}
		}
		
	}
}
}
