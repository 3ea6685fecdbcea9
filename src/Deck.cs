/*
 * Holds a shuffled deck of the values 0 to 51 and deals from it in order, reshuffling itself once
 * the last card has been dealt.
 */
using System;

namespace CardArcade6
{
	class Deck
	{
		int[] cards = new int[52];
		int cardUpto;

		public Deck ()
		{
			resetDeck();
		}

		public void resetDeck ()
		{
			int i;
			// Every position is marked -1 so the shuffle below can recognise free slots.
			for (i=0; i<52; i++)
				cards[i] = -1;

			Random generator = new Random ();
			// Each value i goes into a random free position; when the chosen position is already
			// taken, i-- retries the same value, so the result is a permutation of 0 to 51.
			for (i=0; i<52; i++)
			{
				int newCard = generator.Next (52);
				if (cards[newCard] != -1)
					i--;
				else
					cards[newCard] = i;
			}
			cardUpto = 0;
		}

		public int returnCard ()
		{
			int toReturn = cards[cardUpto];
			cardUpto++;
			// After the 52nd deal the deck reshuffles, so cardUpto never passes the end; the card
			// already read is still returned.
			if (cardUpto == 52)
				resetDeck();
			return toReturn;
		}

		// return all the aces and face cards from the older version of McDonald's
		public void resetDeckForm11 ()
		{
			int i;
			for (i=0; i<52; i++)
				cards[i] = -1;

			Random generator = new Random ();
			for (i=0; i<52; i++)
			{
				int newCard = generator.Next (52);
				if (cards[newCard] != -1)
					i--;
				else
					cards[newCard] = i;
			}
			// The shuffle above is the same as resetDeck's; this pass then swaps listed values for
			// others, e.g. both 8 and 10 become 25, so some values repeat and the replaced ones no
			// longer appear.
			for (i=0; i<52; i++)
			{
				switch (cards[i]){
					case 8:  cards[i] = 25; break;
					case 9:  cards[i] = 12; break;
					case 10: cards[i] = 25; break;
					case 11: cards[i] = 38; break;
					case 20: cards[i] =  0; break;
					case 22: cards[i] = 51; break;
					case 23: cards[i] = 12; break;
					case 24: cards[i] = 13; break;
					case 32: cards[i] = 40; break;
					case 35: cards[i] = 26; break;
					case 36: cards[i] = 39; break;
					case 37: cards[i] = 27; break;
					case 48: cards[i] = 51; break;
					case 49: cards[i] =  1; break;
					case 50: cards[i] = 14; break;
				}
			}
			cardUpto = 0;
		}
	}
}
