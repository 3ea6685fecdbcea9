/*
 * Holds the state of an on-screen button: its label, colour, rectangle and an enabled flag, each
 * set through a setter and read back through a matching return method. Nothing here draws the
 * button or tests input against it.
 */
using Microsoft.Xna.Framework;

namespace CardArcade6
{
	class McButton
	{
		string myLabel;
		int myX, myY, myWidth, myHeight;
		Color myColor;
		bool isActive;

		public McButton ()
		{
			myColor = new Color (8, 8, 8);
			// -1 in position and size marks a button that setPositionAndDim has not placed yet; a
			// new button also starts disabled with an empty label.
			myX = -1;
			myY = -1;
			myWidth = -1;
			myHeight = -1;
			myLabel = "";
			isActive = false;
		}

		public void setLabel (string newLabel)
		{
			myLabel = newLabel;
		}

		public void setColor (Color newColor)
		{
			myColor = newColor;
		}
		
		public void enable ()
		{
			isActive = true;
		}
		
		public void disable ()
		{
			isActive = false;
		}

		public void setPositionAndDim (int x, int y, int width, int height)
		{
			myX = x;
			myY = y;
			myWidth = width;
			myHeight = height;
		}

		public bool isEnabled ()
		{
			return isActive;
		}

		public int returnX ()
		{
			return myX;
		}

		public int returnY ()
		{
			return myY;
		}

		public int returnWidth ()
		{
			return myWidth;
		}

		public int returnHeight ()
		{
			return myHeight;
		}

		public string returnLabel ()
		{
			return myLabel;
		}

		public Color returnColor ()
		{
			return myColor;
		}
	}
}
