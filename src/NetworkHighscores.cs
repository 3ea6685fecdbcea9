/*
 * Stores score lists for five games and five challenge courses. Each list sits in its own
 * 10000-slot region of flat arrays indexed as game * 10000 + entry, with a count of filled entries
 * per list and a record per game. The constructor and wipeHighScores both reset every count, score
 * and initials slot. returnCopy copies only the counted entries into a fresh instance.
 */
using System;
using System.Xml.Serialization;

namespace CardArcade6
{
	[Serializable]
	public class NetworkHighscores
	{
		const int numberOfGames = 5;
		const int numberOfChallengeCourses = 5;

		// number of entries currently in each list
		public int[] numberOfEntries = new int[numberOfGames];
		/// <summary>
		/// Sized by numberOfGames; both constants are 5, so challenge lists line up with
		/// numberOfChallengeCourses.
		/// </summary>
		public int[] numberOfChallengeEntries = new int[numberOfGames];

		// the actual arrays
		public int[] highScores = new int[numberOfGames * 10000];
		public int[] challengeHighScores = new int[numberOfGames * 10000];
		public string[] highscoresinit = new string[numberOfGames * 10000];
		public string[] chighscoresinit = new string[numberOfGames * 10000];
				
		// what is the record for each game within Loon Network?
		public int[] gamerecord = new int[numberOfGames];

		public NetworkHighscores ()
		{
			int i;
			for (i = 0; i < numberOfGames; i++)
			{
				numberOfEntries[i] = 0;
				gamerecord [i] = 0;
			}
			for (i = 0; i < numberOfGames * 10000; i++)
			{
				highScores [i] = 0;
				// Initials are set to empty strings rather than left null.
				highscoresinit [i] = "";
			}
			for (i = 0; i < numberOfGames; i++)
				numberOfChallengeEntries[i] = 0;
			for (i = 0; i < numberOfGames * 10000; i++)
			{
				challengeHighScores [i] = 0;
				chighscoresinit [i] = "";
			}
		}

	    public void wipeHighScores ()
		{
			int i;
			for (i = 0; i < numberOfGames; i++)
			{
				numberOfEntries[i] = 0;
				gamerecord [i] = 0;
			}
			for (i = 0; i < numberOfGames * 10000; i++)
			{
				highScores [i] = 0;
				highscoresinit [i] = "";
			}
			for (i = 0; i < numberOfGames; i++)
				numberOfChallengeEntries[i] = 0;
			for (i = 0; i < numberOfGames * 10000; i++)
			{
				challengeHighScores [i] = 0;
				chighscoresinit [i] = "";
			}
		}

		public NetworkHighscores returnCopy ()
		{
			NetworkHighscores theCopy = new NetworkHighscores ();
			int j;
            for (int i = 0; i < numberOfGames; i++)
			{
				theCopy.numberOfEntries[i] = numberOfEntries[i];
				// Only the first numberOfEntries slots of each list are copied; later slots keep
				// the fresh instance's zeros and empty strings, e.g. a list with 3 entries copies
				// indices i*10000 to i*10000+2.
				for (j = 0; j < numberOfEntries[i]; j++)
				{
					theCopy.highScores[i * 10000 + j] = highScores[i*10000+j];
					theCopy.highscoresinit[i * 10000 + j] = highscoresinit[i*10000+j];
				}
				theCopy.gamerecord [i] = gamerecord [i];
			}
            for (int i = 0; i < numberOfChallengeCourses; i++)
			{
				theCopy.numberOfChallengeEntries[i] = numberOfChallengeEntries[i];
				// Challenge lists are copied the same way, bounded by their own counts.
				for (j = 0; j < numberOfChallengeEntries[i]; j++)
				{
					theCopy.challengeHighScores[i * 10000 + j] = challengeHighScores[i*10000+j];
					theCopy.chighscoresinit[i * 10000 + j] = chighscoresinit[i*10000+j];
				}
			}
			return theCopy;
		}
	}
}
