/*
 * Keeps an ordered pile of up to 25 card values with a face-down flag per card, plus a screen
 * position, style and value. newCard appends at index numCards, and cards leave from either end:
 * takeTop removes index 0 and shifts the rest down, takeBottom removes the last.
 */
namespace CardArcade6
{
	class McCardPile
	{
		int numCards;
		/// <summary>
		/// Fixed capacity: a 26th newCard without emptying the pile indexes past the array and
		/// throws IndexOutOfRangeException.
		/// </summary>
		int[] myCard = new int[25];
		/// <summary>
		/// True means face down, as faceDown sets it.
		/// </summary>
		bool[] amIFlipped = new bool[25];
		int myValue;
		int myStyle;
		int myX, myY;

		public McCardPile ()
		{
			myX = -1;
			myY = -1;
			myValue = -1;
			myStyle = 0;
			for (int i=0; i<25; i++)
			{
				myCard[i] = -1;
			    amIFlipped[i] = false;
			}
			numCards = 0;
		}

		public int whatCard (int x)
		{
			return myCard[x];
		}

		public int whatValue ()
		{
			return myValue;
		}

		public bool isEmpty ()
		{
			if (numCards == 0)
				return true;
			return false;
		}

		public bool isFlipped (int x)
		{
			return amIFlipped[x];
		}

		public int whatRank (int x)
		{
			// Cards are 0 to 51 with rank card % 13, e.g. 40 gives rank 1; an empty slot gives -1.
			if (myCard[x] != -1)
				return myCard[x] % 13;
			else
				return -1;
		}

		public int whatSuit (int x)
		{
			int suit = 0;
			// Counts how many times 13 can be subtracted, which equals card / 13: 40 → 27 → 14 → 1
			// gives suit 3.
			if (myCard[x] != -1)
				for (int i=myCard[x]; i > 12; i-=13)
					suit++;
			else
				suit = -1;
			return suit;
		}

		public int whatStyle ()
		{
			return myStyle;
		}

		public int howMany ()
		{
			return numCards;
		}

		public void faceDown (int x)
		{
			amIFlipped[x] = true;
		}

		public void faceUp (int x)
		{
			amIFlipped[x] = false;
		}

		public void newCard (int card, bool flip)
		{
			myCard [numCards] = card;
			amIFlipped [numCards] = flip;
			numCards++;
		}

		public void newValue (int value)
		{
			myValue = value;
		}

		public void emptyPile ()
		{
			// Only cards and flags are cleared; position, style and value stay.
			numCards = 0;
			for (int i=0; i<25; i++)
			{
				myCard[i] = -1;
			    amIFlipped[i] = false;
			}
		}

        /* Drops cards and returns the value of the top card */
		public int takeTop ( )
		{
			int toReturn = myCard[0];
			// Shifting keeps index 0 as the top; the freed last slot keeps its old value until
			// newCard overwrites it.
			for (int i=0; i<numCards-1; i++)
			{
				myCard[i] = myCard[i+1];
				amIFlipped[i] = amIFlipped[i+1];
			}
			numCards--;
			return (toReturn);
		}

		public int takeBottom ()
		{
			numCards--;
			int toReturn = myCard[numCards];
			return (toReturn);
		}

		public void setPositionAndStyle (int x, int y, int style)
		{
			myX = x;
			myY = y;
			myStyle = style;
		}

		public int returnX ()
		{
			return myX;
		}

		public int returnY ()
		{
			return myY;
		}
	}
}
