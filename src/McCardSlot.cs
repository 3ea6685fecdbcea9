/*
 * Holds one card position on the table: a card value where -1 means empty, flags for face down,
 * selected and recommended, a value, and a screen position and style. Rank and suit are derived
 * from the card value.
 */
namespace CardArcade6
{
	class McCardSlot
	{
		int myCard, myValue, myStyle;
		bool amIFlipped, amISelected, amIRecommended;
		int myX, myY;

	    public McCardSlot ()
		{
			myX = -1;
			myY = -1;
			myCard = -1;
			// A new slot starts empty and face down, neither selected nor recommended.
			amIFlipped = true;
			amISelected = false;
			amIRecommended = false;
			myValue = -1;
			myStyle = 0;
		}
		
		public int whatCard ()
		{
			return myCard;
		}
		
		public int whatValue ()
		{
			return myValue;
		}
		
		public bool isEmpty ()
		{
			if (myCard == -1)
				return true;
			return false;
		}
		
		public bool isFlipped ()
		{
			return amIFlipped;
		}
		
		public bool isSelected ()
		{
			return amISelected;
		}
		
		public bool isRecommended ()
		{
			return amIRecommended;
		}

		public int whatRank ()
		{
			// Same scheme as McCardPile: rank is card % 13 and suit is card / 13, e.g. card 25 is
			// rank 12, suit 1; both are -1 for an empty slot.
			if (myCard != -1)
				return myCard % 13;
			else
				return -1;
		}

		public int whatSuit ()
		{
			int suit = 0;
			if (myCard != -1)
				for (int i=myCard; i > 12; i-=13)
					suit++;
			else
				suit = -1;
			return suit;
		}
		
		public int whatStyle ()
		{
			return myStyle;
		}

		public void faceDown ()
		{
			amIFlipped = true;
		}
		
		public void faceUp ()
		{
			amIFlipped = false;
		}
		
		public void select ()
		{
			amISelected = true;
		}
		
		public void deselect ()
		{
			amISelected = false;
		}
		
		public void recommend ()
		{
			amIRecommended = true;
		}

		public void derecommend ()
		{
			amIRecommended = false;
		}

		/// <summary>
		/// Replaces the card without touching the flip, selection or recommendation flags; passing
		/// -1 empties the slot.
		/// </summary>
		public void newCard (int card)
		{
			myCard = card;
		}
		
		public void newValue (int value)
		{
			myValue = value;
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
