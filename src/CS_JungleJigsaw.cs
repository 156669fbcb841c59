/*
 * Runs a puzzle of nine draggable tiles, told apart by Row 5 to 13, that must be arranged in a 3×3
 * grid. Update samples the tiles every 100 ms into puzzle and checks that they line up. On success
 * it sets ArchJungle_State to 2 and starts a callback chain: focusOnArch pans to the NPC_2 object,
 * archtalk queues dialogue, backtoplayer snaps the grid and pans back, and giveShovel sets state 3
 * and gives the item. Init rebuilds the snapped layout once that state is reached.
 */
using System;
using Microsoft.Xna.Framework;
namespace BlossomTales2
{
public class CS_JungleJigsaw : CutScene
{
	
	public CS_JungleJigsaw()
	{
		Init();
	}
	
	/// <summary>
	/// Sampled tile positions indexed [column, row]: Rows 5–7 fill grid row 0, Rows 8–10 fill row 1
	/// and Rows 11–13 fill row 2. X holds world X and Y holds the second component of PositionV2.
	/// </summary>
	Vector2[,] puzzle = new Vector2[3, 3]{
		{Vector2.Zero,Vector2.Zero,Vector2.Zero},
		{Vector2.Zero,Vector2.Zero,Vector2.Zero},
		{Vector2.Zero,Vector2.Zero,Vector2.Zero},
	};
	int puzzleTimer;
	
	public override void Init()
	{
		// After the reward (state 3), the tiles are locked and laid out 92 apart around (856, 0,
		// 1968), from Row 5 at (764, 1876) to Row 13 at (948, 2060), the same layout snapPuzzle
		// gives with its default anchor.
		if (Game1.Globals.ArchJungle_State > 2)
		{
			
			foreach (LevelObject f in Game1.CurrentLevel.LevelObjects)
			{
				if (f is DragableGeneric)
				{
					(f as DragableGeneric).Locked = true;
					
					if (f.Row == 5)
					{
						f.Position = new Vector3(764,0,1876);
					}
					if (f.Row == 6)
					{
						f.Position = new Vector3(856,0,1876);
					}
					if (f.Row == 7)
					{
						f.Position = new Vector3(948,0,1876);
					}
					
					if (f.Row == 8)
					{
						f.Position = new Vector3(764,0,1968);
					}
					if (f.Row == 9)
					{
						f.Position = new Vector3(856,0,1968);
					}
					if (f.Row == 10)
					{
						f.Position = new Vector3(948,0,1968);
					}
					
					if (f.Row == 11)
					{
						f.Position = new Vector3(764,0,2060);
					}
					if (f.Row == 12)
					{
						f.Position = new Vector3(856,0,2060);
					}
					if (f.Row == 13)
					{
						f.Position = new Vector3(948,0,2060);
					}
				}
			}
		}
	}
	
	public void focusOnArch()
	{
		foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects) 
		{
			if (obj is NPC_2) 
			{
				// The camera target is the NPC shifted 64 up and left, with archtalk passed as the
				// callback.
				focusCameraOnTarget(obj.PositionV2() + new Vector2(-64, -64), 1, archtalk);
			}
		}
	}
	
	public void snapPuzzle()
	{
		Vector3 PuzzlePos = new Vector3(856, 0, 1968);
		// Row of the tile being dragged. It stays 0 when nothing is dragged, which matches no
		// tile, so the player is not moved.
		int k = 0;
		
		foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects) 
		{
			if (obj is DragableGeneric) 
			{
				if ((obj as DragableGeneric).Dragging)
				{
					k = obj.Row;
					(obj as DragableGeneric).Dragging = false;
					
					Game1.player.DraggingObject = false;
					
				}
				
				
				// The Row 9 tile, the grid centre, is the anchor. If it is absent, the default
				// (856, 0, 1968) is used.
				if (obj.Row == 9)
				{
					PuzzlePos = obj.Position;
				}
			}
		}
		
		// Every tile is locked and the other eight are placed at ±92 around the anchor; the Row 9
		// tile itself is not moved. Example: an anchor at (850, 0, 1970) puts Row 5 at (758, 0,
		// 1878).
		foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects) 
		{
			if (obj is DragableGeneric) 
			{
				
				(obj as DragableGeneric).Locked = true;
				
				if (obj.Row == 5)
				{
					obj.Position = PuzzlePos + new Vector3(-92, 0, -92);
					// The player is pushed off the tile they were dragging by twice its size plus
					// twice their own. Corner tiles choose the axis from Direction, and edge tiles
					// use their one outward side.
					if (k == obj.Row)
					{
						if (Game1.player.Direction == 2)
						{
							Game1.player.Position.X = obj.Position.X - obj.Size.X * 2 - Game1.player.Size.X * 2;
							
						}
						if (Game1.player.Direction == 3)
						{
							Game1.player.Position.Z = obj.Position.Z - obj.Size.Z * 2 - Game1.player.Size.Z * 2;
						}
					}
				}
				if (obj.Row == 6)
				{
					obj.Position = PuzzlePos + new Vector3(0, 0, -92);
					if (k == obj.Row)
					{
						Game1.player.Position.Z = obj.Position.Z - obj.Size.Z * 2 - Game1.player.Size.Z * 2;
					}
				}
				if (obj.Row == 7)
				{
					obj.Position = PuzzlePos + new Vector3(92,0,-92);
					if (k == obj.Row)
					{
						if (Game1.player.Direction == 4)
						{
							Game1.player.Position.X = obj.Position.X + obj.Size.X * 2 + Game1.player.Size.X * 2;
							
						}
						if (Game1.player.Direction == 3)
						{
							Game1.player.Position.Z = obj.Position.Z - obj.Size.Z * 2 - Game1.player.Size.Z * 2;
						}
					}
				}
				
				
				
				
				if (obj.Row == 8)
				{
					obj.Position = PuzzlePos + new Vector3(-92,0,0);
					if (k == obj.Row)
					{
						Game1.player.Position.X = obj.Position.X - obj.Size.X * 2 - Game1.player.Size.X * 2;
					}
				}
				if (obj.Row == 10)
				{
					obj.Position = PuzzlePos + new Vector3(92,0,0);
					if (k == obj.Row)
					{
						Game1.player.Position.X = obj.Position.X + obj.Size.X * 2 + Game1.player.Size.X * 2;
					}
				}
				
				
				
				if (obj.Row == 11)
				{
					obj.Position = PuzzlePos + new Vector3(-92, 0, 92);
					if (k == obj.Row)
					{
						if (Game1.player.Direction == 2)
						{
							Game1.player.Position.X = obj.Position.X - obj.Size.X * 2 - Game1.player.Size.X * 2;
							
						}
						if (Game1.player.Direction == 1)
						{
							Game1.player.Position.Z = obj.Position.Z + obj.Size.Z * 2 + Game1.player.Size.Z * 2;
						}
					}
				}
				if (obj.Row == 12)
				{
					obj.Position = PuzzlePos + new Vector3(0, 0, 92);
					if (k == obj.Row)
					{
						Game1.player.Position.Z = obj.Position.Z + obj.Size.Z * 2 + Game1.player.Size.Z * 2;
					}
				}
				if (obj.Row == 13)
				{
					obj.Position = PuzzlePos + new Vector3(92,0,92);
					if (k == obj.Row)
					{
						if (Game1.player.Direction == 4)
						{
							Game1.player.Position.X = obj.Position.X + obj.Size.X * 2 + Game1.player.Size.X * 2;
						}
						if (Game1.player.Direction == 1)
						{
							Game1.player.Position.Z = obj.Position.Z + obj.Size.Z * 2 + Game1.player.Size.Z * 2;
						}
					}
				}
			}
		}
	}
	
	public void archtalk()
	{
		Game1.Dialoger.AddLine("Archeologist: Oh my gosh! With this amazing discovery, I'll be world-famous!","");
		Game1.Dialoger.AddLine("Archeologist: I won't be needing this <R>Shovel anymore. Please take it as a token of my appreciation!",backtoplayer);
	
	
		// Locks every tile so none can be dragged from here on.
		foreach (LevelObject f in Game1.CurrentLevel.LevelObjects)
		{
			if (f is DragableGeneric)
			{
				(f as DragableGeneric).Locked = true;
			}
		}
	}
	
	public void backtoplayer()
	{
		snapPuzzle();
		focusCameraOnTarget(Game1.player.PositionV2() + new Vector2(0,-32), 1, giveShovel);
	}
	
	public void giveShovel()
	{
		// Releases the camera before the item is given. State 3 makes Init restore the snapped
		// layout on later loads.
		focusCam = false;
		Game1.player.CamOffset = Vector2.Zero;
		Game1.player.HasMoved = false;
		
		Game1.Globals.ArchJungle_State = 3;
		
		Game1.player.GiveItem(EquipableItem.ItemList.Shovel, true);
	}
	
	public override void Update(GameTime gameTime)
	{
		// Sampling stops once the puzzle is solved (state 2).
		if (Game1.Globals.ArchJungle_State < 2)
		{
			// Milliseconds is the millisecond part of the frame time, so this counter passes 100
			// after several frames rather than on each frame.
			puzzleTimer += gameTime.ElapsedGameTime.Milliseconds;
			
			if (puzzleTimer > 100)
			{
				puzzleTimer = 0;
				
				foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects) 
				{
					if (obj is DragableGeneric) 
					{
						if (obj.Row == 5)
						{
							puzzle[0, 0] = obj.PositionV2();
						}
						else if (obj.Row == 6)
						{
							puzzle[1, 0] = obj.PositionV2();
						}
						else if (obj.Row == 7)
						{
							puzzle[2, 0] = obj.PositionV2();
						}
						
						
						else if (obj.Row == 8)
						{
							puzzle[0, 1] = obj.PositionV2();
						}
						else if (obj.Row == 9)
						{
							puzzle[1, 1] = obj.PositionV2();
						}
						else if (obj.Row == 10)
						{
							puzzle[2, 1] = obj.PositionV2();
						}
						
						
						else if (obj.Row == 11)
						{
							puzzle[0, 2] = obj.PositionV2();
						}
						else if (obj.Row == 12)
						{
							puzzle[1, 2] = obj.PositionV2();
						}
						else if (obj.Row == 13)
						{
							puzzle[2, 2] = obj.PositionV2();
						}
					}
				}
				
				
				// Judge1–3 require each column's tiles to share X. Each adjacent difference is
				// cast to int and must lie strictly between −18 and 18. Example: X values 764, 770
				// and 760 give −6 and 10, which passes.
				bool Judge1 = false;
				int cut = (int)(puzzle[0, 0].X - puzzle[0, 1].X);
				if (cut < 18 &&cut > -18)
				{
					cut = (int)(puzzle[0, 1].X - puzzle[0, 2].X);
					if (cut < 18 && cut > -18)
					{
						Judge1 = true;
					}
				}
				// The other judges are evaluated only if the first column lines up.
				if (Judge1)
				{
					bool Judge2 = false;
					cut = (int)(puzzle[1, 0].X - puzzle[1, 1].X);
					if (cut < 18 &&cut > -18)
					{
						cut = (int)(puzzle[1, 1].X - puzzle[1, 2].X);
						if (cut < 18 && cut > -18)
						{
							Judge2 = true;
						}
					}
					
					bool Judge3 = false;
					cut = (int)(puzzle[2, 0].X - puzzle[2, 1].X);
					if (cut < 18 &&cut > -18)
					{
						cut = (int)(puzzle[2, 1].X - puzzle[2, 2].X);
						if (cut < 18 && cut > -18)
						{
							Judge3 = true;
						}
					}
					
					// Judge4–6 apply the same test to rows on Y; Judge5 and Judge6 are tested only
					// when the top row passes.
					bool Judge4 = false;
					cut = (int)(puzzle[0, 0].Y - puzzle[1, 0].Y);
					if (cut < 18 &&cut > -18)
					{
						cut = (int)(puzzle[1, 0].Y - puzzle[2, 0].Y);
						if (cut < 18 && cut > -18)
						{
							Judge4 = true;
						}
					}
					
					bool Judge5 = false;
					bool Judge6 = false;
					if (Judge4)
					{
						cut = (int)(puzzle[0, 1].Y - puzzle[1, 1].Y);
						if (cut < 18 &&cut > -18)
						{
							cut = (int)(puzzle[1, 1].Y - puzzle[2, 1].Y);
							if (cut < 18 && cut > -18)
							{
								Judge5 = true;
							}
						}
						
						cut = (int)(puzzle[0, 2].Y - puzzle[1, 2].Y);
						if (cut < 18 &&cut > -18)
						{
							cut = (int)(puzzle[1, 2].Y - puzzle[2, 2].Y);
							if (cut < 18 && cut > -18)
							{
								Judge6 = true;
							}
						}
					}
					
					bool Judge7 = false;
					// Judges 7 and 8 require the grid to be tight. With 92-unit spacing the span
					// from the first to the third tile is 184, so anything above 0 and under 194
					// passes, and this rules out widely spaced or out-of-order layouts.
					if (puzzle[2,0].X - puzzle[0,0].X < 194 && puzzle[2,0].X - puzzle[0,0].X > 0)
					{
						Judge7 = true;
					}
					bool Judge8 = false;
					if (puzzle[0,2].Y - puzzle[0,0].Y < 194 && puzzle[0,2].Y - puzzle[0,0].Y > 0)
					{
						Judge8 = true;
					}
					
					// Setting state 2 stops later samples, so this block runs once.
					if (Judge1 && Judge2 && Judge3 && Judge4 && Judge5 && Judge6 && Judge7 && Judge8)
					{
						Game1.Globals.ArchJungle_State = 2;
						Game1.playSoundCue("blank148");
						focusOnArch();
						Console.WriteLine("PUZZLE COMPLETE");
					}
				}
				
				
			}
		}
		base.Update(gameTime);
	}
}
}
