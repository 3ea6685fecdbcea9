/*
 * Stores the local high-score tables: 20 scores with initials for each game and each challenge
 * course, plus one record number per game. All tables are flat arrays indexed as course * 20 +
 * rank. The constructor fills default tables, wipeHighScores overwrites them with a flat default,
 * and returnCopy produces an instance with its own arrays.
 */
using System;
using System.Xml.Serialization;

namespace CardArcade6
{
	[Serializable]
    public class Highscores
	{
		const int numberOfGames = 9;
		const int numberOfChallengeCourses = 9;

		// a list of the top 20 scores in each game
		public int[] highScores = new int[numberOfGames * 20];
		public int[] challengeHighScores = new int[numberOfChallengeCourses * 20];
		/// <summary>
		/// Initials line up entry for entry with highScores, and challenge initials with
		/// challengeHighScores.
		/// </summary>
		public string[] highscoresinit = new string[numberOfGames * 20];
		public string[] chighscoresinit = new string[numberOfChallengeCourses * 20];
		
		// what is the record for each game within CardArcade?
		public int[] gamerecord = new int[numberOfGames];

		public Highscores ()
		{
			int i, j;
            for (i = 0; i < numberOfGames; i++)
			{
				for (j = 0; j < 20; j++)
				{
					// Defaults fall by 3500 per rank: rank 0 is 76500 and rank 19 is 76500 - 19 ×
					// 3500 = 10000.
					highScores[i * 20 + j] = 76500 - (j * 3500);
					highscoresinit[i * 20 + j] = "ABC";
				}
				gamerecord [i] = 5;
			}
            for (i = 0; i < numberOfChallengeCourses; i++)
			{
				for (j = 0; j < 20; j++)
				{
					challengeHighScores[i * 20 + j] = 76500 - (j * 3500);
					chighscoresinit[i * 20 + j] = "ABC";
				}
			}
		}

		public void wipeHighScores ()
		{
			int i, j;
            for (i = 0; i < numberOfGames; i++)
			{
				for (j = 0; j < 20; j++)
				{
					// Unlike the constructor, every rank is set to the same 76500.
					highScores[i * 20 + j] = 76500;
					highscoresinit[i * 20 + j] = "ABC";
				}
				gamerecord [i] = 5;
			}
            for (i = 0; i < numberOfChallengeCourses; i++)
			{
				for (j = 0; j < 20; j++)
				{
					challengeHighScores[i * 20 + j] = 76500;
					chighscoresinit[i * 20 + j] = "ABC";
				}
			}
		}

		public Highscores returnCopy ()
		{
			// The new instance already holds defaults; every slot is then overwritten, so the copy
			// shares no array with this one.
			Highscores theCopy = new Highscores ();
			int j;
            for (int i = 0; i < numberOfGames; i++)
			{
				for (j = 0; j < 20; j++)
				{
					theCopy.highScores[i * 20 + j] = highScores[i*20+j];
					theCopy.highscoresinit[i * 20 + j] = highscoresinit[i*20+j];
				}
				theCopy.gamerecord [i] = gamerecord [i];
			}
            for (int i = 0; i < numberOfChallengeCourses; i++)
			{
				for (j = 0; j < 20; j++)
				{
					theCopy.challengeHighScores[i * 20 + j] = challengeHighScores[i*20+j];
					theCopy.chighscoresinit[i * 20 + j] = chighscoresinit[i*20+j];
				}
			}
			return theCopy;
		}
	}
}
