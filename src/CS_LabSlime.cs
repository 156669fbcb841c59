/*
 * Switches a sewer level between slime and plain tiles and animations, and drives the reward,
 * keyed on Game1.Globals.labSlimeState. At state 0, Init (called by the constructor) puts in the
 * slime variants. Update waits for the sewer's last enemy, flashes the screen and half a second
 * later calls clearSlime, which swaps everything back and sets state 1. On the overworld level at
 * state 1, Update queues the villager's thanks once the player passes Z 512, and getHeart gives
 * the item and sets state 2.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
public class CS_LabSlime : CutScene
{
	
	/// <summary>
	/// Set when clearing starts, so the 0.5 s delay does not queue it again while the state is
	/// still 0.
	/// </summary>
	public bool hasCompleted;
	
	public CS_LabSlime()
	{
		Init();
	}
	
	public override void Init()
	{
		if (Game1.Globals.labSlimeState == 0)
		{
			for (int k = 0; k < Game1.CurrentLevel.Height; k++)
			{
				for (int l = 0; l < Game1.CurrentLevel.Width; l++)
				{
					
					// Each listed id in layer 0 of Grid_2 becomes its counterpart. clearSlime maps
					// whole counterpart ranges, such as 2741 to 2745, back to the single id.
					if (Game1.CurrentLevel.Grid_2[k][l][0] == 2785)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 2741;
					}
					if (Game1.CurrentLevel.Grid_2[k][l][0] == 2845)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 2801;
					}
					if (Game1.CurrentLevel.Grid_2[k][l][0] == 2905)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 2861;
					}
					if (Game1.CurrentLevel.Grid_2[k][l][0] == 194)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 160;
					}
					
					
					
				}
			}
			
			// Count is reread each pass, so animations appended here are also visited. Their names
			// match no branch, so the loop still ends.
			for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
			{
				AnimTile animTile = Game1.CurrentLevel.Animations[i];
				if (animTile.name == "labyrinth/waterFall-16x16x8")
				{
					// The replacement copies position, depth and fps and is marked not to be saved
					// to the map. The original is hidden with opacity 0, not removed.
					AnimTile anim = AnimationsTypes.ReturnTile("labyrinth/slimeFall-16x16x8");
					anim.position = animTile.position;
					anim.saveToMap = false;
					Game1.CurrentLevel.Animations.Add(anim);
					anim.zDepth = animTile.zDepth;
					anim.fps = animTile.fps;
					anim.additionalZdepth = animTile.additionalZdepth;
					anim.zflipAddition = animTile.zflipAddition;
					animTile.opacity = 0;
				}
				else if (animTile.name == "Overworld/singlePillar-7x29x1")
				{
					AnimTile anim = AnimationsTypes.ReturnTile("labyrinth/slimePillar-7x29x1");
					anim.position = animTile.position;
					anim.saveToMap = false;
					Game1.CurrentLevel.Animations.Add(anim);
					
					anim.zDepth = animTile.zDepth;
					anim.fps = animTile.fps;
					anim.additionalZdepth = animTile.additionalZdepth;
					anim.zflipAddition = animTile.zflipAddition;
					animTile.opacity = 0;
				}
				else if (animTile.name == "labyrinth/waterPipe-28x30x1")
				{
					AnimTile anim =AnimationsTypes.ReturnTile("labyrinth/slimeWaterPipe-28x30x1");
					anim.position = animTile.position;
					anim.saveToMap = false;
					Game1.CurrentLevel.Animations.Add(anim);
					anim.zDepth = animTile.zDepth;
					anim.fps = animTile.fps;
					anim.additionalZdepth = animTile.additionalZdepth;
					anim.zflipAddition = animTile.zflipAddition;
					animTile.opacity = 0;
				}
				
			}
		}
		else if (Game1.Globals.labSlimeState == 1 && Game1.CurrentLevel.Name == "overworld-16x17.tmx")
		{
			// This branch is checked first, so at state 1 on the overworld level enemies are not
			// killed; only the thank-you is armed.
			giveHeart = true;
		}
		else if (Game1.Globals.labSlimeState == 1 || Game1.Globals.labSlimeState == 2)
		{
			// Elsewhere after clearing, every enemy and particle is marked dead so the fight does
			// not resume.
			foreach (Enemy en in Game1.CurrentLevel.Enemies)
			{
				en.Alive = false;
			}
			foreach (Particle f in Game1.Particles)
			{
				f.Alive = false;
			}
		}
	}
	
	public void talkAboutSlime()
	{
		Game1.Dialoger.AddLine("Villager: Hey, Miss Knight! Nasty slime has infested our sewers!","");
		Game1.Dialoger.AddLine("Villager: Could you help us out?","");
	}
	
	
	public void clearSlime()
	{
		Game1.playSoundCue("blank148");
		Game1.Globals.labSlimeState = 1;
		
		for (int k = 0; k < Game1.CurrentLevel.Height; k++)
			{
				for (int l = 0; l < Game1.CurrentLevel.Width; l++)
				{
					
					// This reverses Init's swap, but each five-id range collapses onto one id.
					if (Game1.CurrentLevel.Grid_2[k][l][0] >= 2741 && Game1.CurrentLevel.Grid_2[k][l][0] <= 2745)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 2785;
					}
					if (Game1.CurrentLevel.Grid_2[k][l][0] >= 2801 && Game1.CurrentLevel.Grid_2[k][l][0] <= 2805)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 2845;
					}
					if (Game1.CurrentLevel.Grid_2[k][l][0] >= 2861 && Game1.CurrentLevel.Grid_2[k][l][0] <= 2865)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 2905;
					}
					if (Game1.CurrentLevel.Grid_2[k][l][0] >= 160 && Game1.CurrentLevel.Grid_2[k][l][0] <= 164)
					{
						Game1.CurrentLevel.Grid_2[k][l][0] = 194;
					}
					
				}
			}
		
		// The slime animations are hidden and plain ones added on top. The originals that Init hid
		// stay in the list at opacity 0.
		for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
				{
					AnimTile animTile = Game1.CurrentLevel.Animations[i];
					if (animTile.name == "labyrinth/slimeFall-16x16x8")
					{
						AnimTile anim = AnimationsTypes.ReturnTile("labyrinth/waterFall-16x16x8");
						anim.position = animTile.position;
						anim.saveToMap = false;
						Game1.CurrentLevel.Animations.Add(anim);
						anim.zDepth = animTile.zDepth;
						anim.fps = animTile.fps;
						anim.additionalZdepth = animTile.additionalZdepth;
						anim.zflipAddition = animTile.zflipAddition;
						animTile.opacity = 0;
					}
					else if (animTile.name == "labyrinth/slimePillar-7x29x1")
					{
						AnimTile anim = AnimationsTypes.ReturnTile("Overworld/singlePillar-7x29x1");
						anim.position = animTile.position;
						anim.saveToMap = false;
						Game1.CurrentLevel.Animations.Add(anim);
						
						anim.zDepth = animTile.zDepth;
						anim.fps = animTile.fps;
						anim.additionalZdepth = animTile.additionalZdepth;
						anim.zflipAddition = animTile.zflipAddition;
						animTile.opacity = 0;
					}
					else if (animTile.name == "labyrinth/slimeWaterPipe-28x30x1")
					{
						AnimTile anim =AnimationsTypes.ReturnTile("labyrinth/waterPipe-28x30x1");
						anim.position = animTile.position;
						anim.saveToMap = false;
						Game1.CurrentLevel.Animations.Add(anim);
						anim.zDepth = animTile.zDepth;
						anim.fps = animTile.fps;
						anim.additionalZdepth = animTile.additionalZdepth;
						anim.zflipAddition = animTile.zflipAddition;
						animTile.opacity = 0;
					}
				}
	}
	
	
	public bool giveHeart;
	
	public void giveHeartPiece()
	{
		Game1.Dialoger.AddLine("Villager: Look at the water! It's so beautiful and clear!!! You've done it!","");
		Game1.Dialoger.AddLine("Villager: Take this as a token of our appreciation.",getHeart);
	}
	
	public void getHeart()
	{
		Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1, true);
		Game1.Globals.labSlimeState = 2;
	}
	
	
	public override void Update(GameTime gameTime)
	{
		if (giveHeart)
		{
			// This fires once, because giveHeart is cleared right away; the dialogue's last line
			// calls getHeart.
			if (Game1.player.Position.Z > 512)
			{
				giveHeartPiece();
				giveHeart = false;
			}
		}
		
		// The level name limits this check to the sewer. hasCompleted blocks a repeat during the
		// 0.5 s timer before clearSlime sets state 1.
		if (Game1.CurrentLevel.Enemies.Count == 0 && !hasCompleted && Game1.Globals.labSlimeState == 0 && Game1.CurrentLevel.Name == "overworld-16x17-sewer.tmx")
		{
			hasCompleted = true;
			Game1.fadeController.flashScreen(Color.White, null, 0,  1, 0.5f, true, 1);
			tweener.Timer(0.5f, 0).OnComplete(clearSlime);
		}
		
		base.Update(gameTime);
	}
	
	public void goPlayer()
	{
		focusCam = false;
		Game1.player.RemovePlayerControls = false;
		Game1.player.ClearPlayer();
		Game1.player.Direction = 3;
	}
}
}
