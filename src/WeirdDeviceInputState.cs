/*
 * Holds one reading of a gamepad-like device: face, shoulder, trigger, start, select and d-pad
 * buttons as booleans, plus the X and Y axes of two sticks as integers.
 */
namespace BlossomTales2
{
	public class WeirdDeviceInputState
	{
		public WeirdDeviceInputState()
		{
		}

		public bool B_A;
		public bool B_B;
		public bool B_X;
		public bool B_Y;
		public bool B_Start;
		public bool B_Select;
		public bool B_LBumper;
		public bool B_RBumper;
		public bool B_LTrigger;
		public bool B_RTrigger;
		public bool D_Up;
		public bool D_Down;
		public bool D_Left;
		public bool D_Right;
		public int Stick1X;
		public int Stick1Y;
		public int Stick2X;
		public int Stick2Y;
	}
}
