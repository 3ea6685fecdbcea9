/*
 * Keeps a stack of up to 52 card values whose top is the last filled index: addCard pushes and
 * nextCard pops at that top, while addOnBottom inserts at index 0.
 */
namespace CardArcade6
{
	class McStockPile
	{
		int myX, myY, numCards;
		int[] myCard = new int[52];
		bool amIRecommended;

	    public McStockPile ()
		{
			myX = -1;
			myY = -1;
			numCards = 0;
			amIRecommended = false;
		}
		
		public bool isEmpty ()
		{
			if (numCards == 0)
				return true;
			return false;
		}

		public int howMany ()
		{
			return numCards;
		}
		
		public bool isRecommended ()
		{
			return amIRecommended;
		}
		
		public int nextCard ()
		{
			numCards--;
			return myCard[numCards];
		}
		
		public void addCard (int card)
		{
			myCard[numCards] = card;
			numCards++;
		}
		
		public void addOnBottom (int card)
		{
			// Cards move up one place starting from the top end, so each is copied before its old
			// slot is overwritten; e.g. [a, b] becomes [x, a, b].
			for (int i=0; i<numCards; i++)
				myCard[numCards-i] = myCard[numCards-1-i];
			myCard[0] = card;
			numCards++;
		}
		
		public void setPosition (int x, int y)
		{
			myX = x;
			myY = y;
		}
		
		public int returnX ()
		{
			return myX;
		}
		
		public int returnY ()
		{
			return myY;
		}
		
		public void recommend ()
		{
			amIRecommended = true;
		}
		
		public void derecommend ()
		{
			amIRecommended = false;
		}

	}
}
