/*
 * Holds one player profile: per-game statistics for nine games, twelve goal flags, and settings
 * for sound, timer, card display and alternative input. The constructor and wipeProfile set the
 * same defaults, field by field. returnCopy builds a separate instance and copies every public
 * field into it. A field added here therefore has to be handled in all three places, or it will
 * not be reset or copied.
 */
using System;
using System.Xml.Serialization;

namespace CardArcade6
{
	[Serializable]
	public class Savedata
	{
        // these constants must match the enum of Alt-Button values:
        const int RB = 60;
        const int LB = 61;
        const int Y = 62;
        const int NONE = 63;
		
		const int numberOfGames = 9;
		const int numberOfChallengeCourses = 9;

		// which of these games have I played, and which games have I won in?
		public int[] roundsplayed = new int[numberOfGames];
		public int[] roundswon = new int[numberOfGames];
		public long[] totalscore = new long[numberOfGames];
		/// <summary>
		/// lowest starts high at 999999 while highest starts at 0; the constructor and wipeProfile
		/// both restore these starting values.
		/// </summary>
		public int[] lowest = new int[numberOfGames];
		public int[] highest = new int[numberOfGames];
		public int[] highestGame = new int[numberOfGames];
		/// <summary>
		/// These initializers repeat the volumes the constructor sets again.
		/// </summary>
		public float soundVolume = 1.0f;
        public float musicVolume = 0.8f;
		/// <summary>
		/// Twelve flags, a count fixed separately from numberOfGames; the reset and copy loops also
		/// use 12.
		/// </summary>
		public bool[] goalsUnlocked = new bool[12];
		public bool[] earnedBonusRound = new bool[numberOfGames];
		public int timedifficulty, bonusset;
		public bool sound, timerset;
		public int cardback;
		public bool useHiResCards, useBackgrounds;
		public string curplayer;
        public bool IRmode;
        public bool altInputDigital, altInputLStick, altInputRStick;
        /// <summary>
        /// Holds one of the button constants above and defaults to RB, which is 60.
        /// </summary>
        public int shortcutButton = RB;

		public Savedata ()
		{
			int i;
            for (i = 0; i < numberOfGames; i++)
			{
				roundsplayed[i] = 0;
				roundswon[i] = 0;
				totalscore[i] = 0;
				lowest[i] = 999999;
				highest[i] = 0;
				highestGame[i] = 0;
				earnedBonusRound[i] = false;
			}
			for (i = 0; i < 12; i++)
				goalsUnlocked[i] = false;

			// Default settings; wipeProfile repeats the same values, so a change to one should be
			// made in the other.
			timedifficulty = 4;
			bonusset = 80000;
			sound = true;
			timerset = true;
			cardback = 0;
            IRmode = true;
            useHiResCards = false;
            useBackgrounds = true;
			curplayer = "1UP";
			soundVolume = 1.0f;
			musicVolume = 0.8f;
            altInputDigital = true;
            altInputLStick = true;
            altInputRStick = false;
            shortcutButton = RB;
		}

		public void wipeProfile ()
		{
			for (int i = 0; i < numberOfGames; i++)
			{
				roundsplayed[i] = 0;
				roundswon[i] = 0;
				totalscore[i] = 0;
				lowest[i] = 999999;
				highest[i] = 0;
				highestGame[i] = 0;
				earnedBonusRound[i] = false;
			}
			for (int i = 0; i < 12; i++)
				goalsUnlocked[i] = false;

			timedifficulty = 4;
			bonusset = 80000;
			sound = true;
			timerset = true;
			cardback = 0;
			curplayer = "1UP";
			useBackgrounds = true;
			useHiResCards = false;
            IRmode = true;
			soundVolume = 1.0f;
			musicVolume = 0.8f;
            altInputDigital = true;
            altInputLStick = true;
            altInputRStick = false;
            shortcutButton = RB;
		}

		public Savedata returnCopy ()
		{
			// Starting from a new instance gives the copy its own arrays; each value is then
			// copied over the defaults, and curplayer refers to the same immutable string.
			Savedata theCopy = new Savedata ();
			int i;
			for (i = 0; i < numberOfGames; i++)
			{
				theCopy.roundsplayed[i] = this.roundsplayed[i];
				theCopy.roundswon[i] = this.roundswon[i];
				theCopy.totalscore[i] = this.totalscore[i];
				theCopy.lowest[i] = this.lowest[i];
				theCopy.highest[i] = this.highest[i];
				theCopy.highestGame[i] = this.highestGame[i];
				theCopy.earnedBonusRound[i] = this.earnedBonusRound[i];
			}
			for (i = 0; i < 12; i++)
				theCopy.goalsUnlocked[i] = this.goalsUnlocked[i];

			theCopy.timedifficulty = this.timedifficulty;
			theCopy.bonusset = this.bonusset;
			theCopy.sound = this.sound;
			theCopy.timerset = this.timerset;
			theCopy.cardback = this.cardback;
			theCopy.curplayer = this.curplayer;
            theCopy.IRmode = this.IRmode;
            theCopy.useHiResCards = this.useHiResCards;
            theCopy.useBackgrounds = this.useBackgrounds;
			theCopy.soundVolume = this.soundVolume;
			theCopy.musicVolume = this.musicVolume;
            theCopy.altInputDigital = this.altInputDigital;
            theCopy.altInputLStick = this.altInputLStick;
            theCopy.altInputRStick = this.altInputRStick;
            theCopy.shortcutButton = this.shortcutButton;
			return theCopy;
		}
	}
}
