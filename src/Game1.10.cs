using System;
using System.Resources;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
#if WINDOWS_PHONE
using Microsoft.Phone.Tasks;
#endif

namespace CardArcade6
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region xna draw/update loops
        private void UpdateRanking(GameTime gameTime)
        {
            int i;
            myrank = 20;

			if (progmode == 5)
			{
				if (this.score1 > this.curPlayerSave.highestGame[gamemode - 1] && gametype == 1)
					curPlayerSave.highestGame[gamemode - 1] = score1;
				progmode = 6;
				if (gametype == 1)						// three peaks
				{
					while (myrank > 0 && score1 > hs.highScores[(gamemode - 1) * 20 + myrank - 1])
						myrank--;
					if (myrank < 20)
					{
						needToSaveLocalScores = true;
						for (i = 19; i > myrank; i--)
						{
							hs.highScores[(gamemode - 1) * 20 + i] = hs.highScores[(gamemode - 1) * 20 + i - 1];
							hs.highscoresinit[(gamemode - 1) * 20 + i] = hs.highscoresinit[(gamemode - 1) * 20 + i - 1];
						}
						hs.highScores[(gamemode - 1) * 20 + myrank] = score1;
						hs.highscoresinit[(gamemode - 1) * 20 + myrank] = returnGamertag(this.curplayerindex);
					}
				}
				if (gametype == 3)							// challenge score attack mode
				{
					gamemode = challengecourse;
					while (myrank > 0 && score1 > hs.challengeHighScores[(gamemode - 1) * 20 + myrank - 1])
						myrank--;
					if (myrank < 20)
					{

						needToSaveLocalScores = true;
						for (i = 19; i > myrank; i--)
						{
							hs.challengeHighScores[(gamemode - 1) * 20 + i] = hs.challengeHighScores[(gamemode - 1) * 20 + i - 1];
							hs.chighscoresinit[(gamemode - 1) * 20 + i] = hs.chighscoresinit[(gamemode - 1) * 20 + i - 1];
						}
						hs.challengeHighScores[(gamemode - 1) * 20 + myrank] = score1;
						hs.chighscoresinit[(gamemode - 1) * 20 + myrank] = returnGamertag(this.curplayerindex);
					}

				}
				if (IRcapable && curPlayerSave.IRmode)
					UpdateNetworkRanking();
				if (gametype == 4)
				{
					if (!trialMode && !profilesDisabled)
						saveProfile(gameTime);
					System.Diagnostics.Debug.WriteLine("attempt save");
					p = 0;
					progmode = 0;
					SetupTitleScreen();
				}

            }

        }

        private void UpdateNetworkRanking()
        {
            int i;
            mynetworkrank = 10000;
            bool isRerun = false;
            if (challengemode)
            {
                gamemode = challengecourse;
                if (nhs.numberOfChallengeEntries[gamemode - 1] == 10000)
                    isRerun = true;
            }
            else
                if (nhs.numberOfEntries[gamemode - 1] == 10000)
                    isRerun = true;
            if (!challengemode && nhs.numberOfEntries[gamemode - 1] < 10000)
            {
                mynetworkrank = nhs.numberOfEntries[gamemode - 1];
            }
            if (challengemode && nhs.numberOfChallengeEntries[gamemode - 1] < 10000)
            {
                mynetworkrank = nhs.numberOfChallengeEntries[gamemode - 1];
            }
            bool playerAlreadyPresent = false;
            int oldRank = -1;
            int oldScore = -1;
            int localMax = nhs.numberOfEntries[gamemode - 1];
            if (challengemode)
                localMax = nhs.numberOfChallengeEntries[gamemode - 1];
            for (i = 0; i < localMax; i++)
            {
                if (!challengemode)
                {
                    if (nhs.highscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                    {
                        playerAlreadyPresent = true;
                        oldRank = i + 1;
                        mynetworkrank = oldRank;
                        oldScore = nhs.highScores[((gamemode - 1) * 10000) + i];
                    }
                }
                else
                {
                    if (nhs.chighscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                    {
                        playerAlreadyPresent = true;
                        oldRank = i + 1;
                        mynetworkrank = oldRank;
                        oldScore = nhs.challengeHighScores[((gamemode - 1) * 10000) + i];
                    }
                }
            }
            if ((playerAlreadyPresent && score1 > oldScore) || !playerAlreadyPresent)
            {
                if (playerAlreadyPresent && score1 > oldScore && (gametype == 1 || gametype == 3))
                {
                    if (!challengemode)
                    {
                        for (i = oldRank - 1; i < nhs.numberOfEntries[gamemode - 1] - 1; i++)
                        {
                            nhs.highScores[(gamemode - 1) * 10000 + i] = nhs.highScores[(gamemode - 1) * 10000 + i + 1];
                            nhs.highscoresinit[(gamemode - 1) * 10000 + i] = nhs.highscoresinit[(gamemode - 1) * 10000 + i + 1];
                        }
                        nhs.numberOfEntries[gamemode - 1]--;
                        isRerun = false;
                    }
                    else
                    {
                        for (i = oldRank - 1; i < nhs.numberOfChallengeEntries[gamemode - 1] - 1; i++)
                        {
                            nhs.challengeHighScores[(gamemode - 1) * 10000 + i] = nhs.challengeHighScores[(gamemode - 1) * 10000 + i + 1];
                            nhs.chighscoresinit[(gamemode - 1) * 10000 + i] = nhs.chighscoresinit[(gamemode - 1) * 10000 + i + 1];
                        }
                        nhs.numberOfChallengeEntries[gamemode - 1]--;
                        isRerun = false;
                    }
                }

                if (gametype == 1)						//  three peaks
                {
                    while (mynetworkrank > 0 && score1 > nhs.highScores[(gamemode - 1) * 10000 + mynetworkrank - 1])
                        mynetworkrank--;
                    if (mynetworkrank < 10000)
                    {
                        needToSaveNetworkScores = true;
                        if (!isRerun)
                            nhs.numberOfEntries[gamemode - 1]++;
                        for (i = nhs.numberOfEntries[gamemode - 1] - 1; i > mynetworkrank; i--)
                        {

                            nhs.highScores[(gamemode - 1) * 10000 + i] = nhs.highScores[(gamemode - 1) * 10000 + i - 1];
                            nhs.highscoresinit[(gamemode - 1) * 10000 + i] = nhs.highscoresinit[(gamemode - 1) * 10000 + i - 1];
                        }
                        nhs.highScores[(gamemode - 1) * 10000 + mynetworkrank] = score1;
                        nhs.highscoresinit[(gamemode - 1) * 10000 + mynetworkrank] = returnGamertag(this.curplayerindex);

                    }
                }
                if (gametype == 3)						// challenge mode
                {
                    while (mynetworkrank > 0 && score1 > nhs.challengeHighScores[(gamemode - 1) * 10000 + mynetworkrank - 1])
                        mynetworkrank--;
                    if (mynetworkrank < 10000)
                    {
                        needToSaveNetworkScores = true;
                        if (!isRerun)
                            nhs.numberOfChallengeEntries[gamemode - 1]++;
                        for (i = nhs.numberOfChallengeEntries[gamemode - 1] - 1; i > mynetworkrank; i--)
                        {

                            nhs.challengeHighScores[(gamemode - 1) * 10000 + i] = nhs.challengeHighScores[(gamemode - 1) * 10000 + i - 1];
                            nhs.chighscoresinit[(gamemode - 1) * 10000 + i] = nhs.chighscoresinit[(gamemode - 1) * 10000 + i - 1];
                        }
                        nhs.challengeHighScores[(gamemode - 1) * 10000 + mynetworkrank] = score1;
                        nhs.chighscoresinit[(gamemode - 1) * 10000 + mynetworkrank] = returnGamertag(this.curplayerindex);
                    }
                }
            }
        }
        private void UpdateNetworkRanking(int whichTable, bool isChallengeMode, int networkScore, string networkInit)
        {
            int i;
            int j;
            int mynetworkrank = 10000;
            bool isRerun = false;
            if (isChallengeMode)
            {
                if (nhs.numberOfChallengeEntries[whichTable] == 10000)
                    isRerun = true;
            }
            else
                if (nhs.numberOfEntries[whichTable] == 10000)
                    isRerun = true;
            if (!isChallengeMode && nhs.numberOfEntries[whichTable] < 10000)
            {
                mynetworkrank = nhs.numberOfEntries[whichTable];
            }
            if (isChallengeMode && nhs.numberOfChallengeEntries[whichTable] < 10000)
            {
                mynetworkrank = nhs.numberOfChallengeEntries[whichTable];
            }
            bool playerAlreadyPresent = false;
            int oldRank = -1;
            int oldScore = -1;
            int localMax = nhs.numberOfEntries[whichTable];
            if (isChallengeMode)
                localMax = nhs.numberOfChallengeEntries[whichTable];
            for (i = 0; i < localMax; i++)
            {
                if (!isChallengeMode)
                {
                    if (nhs.highscoresinit[whichTable * 10000 + i] == networkInit)
                    {
                        playerAlreadyPresent = true;
                        oldRank = i + 1;
                        mynetworkrank = oldRank;
                        oldScore = nhs.highScores[(whichTable * 10000) + i];
                    }
                }
                else
                {
                    if (nhs.chighscoresinit[whichTable * 10000 + i] == networkInit)
                    {
                        playerAlreadyPresent = true;
                        oldRank = i + 1;
                        mynetworkrank = oldRank;
                        oldScore = nhs.challengeHighScores[(whichTable * 10000) + i];
                    }
                }
            }
            if ((playerAlreadyPresent && networkScore > oldScore) || !playerAlreadyPresent)
            {
                if (playerAlreadyPresent && networkScore > oldScore)
                {
                    if (!isChallengeMode)
                    {
                        for (i = oldRank - 1; i < nhs.numberOfEntries[whichTable] - 1; i++)
                        {
                            nhs.highScores[whichTable * 10000 + i] = nhs.highScores[whichTable * 10000 + i + 1];
                            nhs.highscoresinit[whichTable * 10000 + i] = nhs.highscoresinit[whichTable * 10000 + i + 1];
                        }
                        nhs.numberOfEntries[whichTable]--;
                        isRerun = false;
                    }
                    else
                    {
                        for (i = oldRank - 1; i < nhs.numberOfChallengeEntries[whichTable] - 1; i++)
                        {
                            nhs.challengeHighScores[whichTable * 10000 + i] = nhs.challengeHighScores[whichTable * 10000 + i + 1];
                            nhs.chighscoresinit[whichTable * 10000 + i] = nhs.chighscoresinit[whichTable * 10000 + i + 1];
                        }
                        nhs.numberOfChallengeEntries[whichTable]--;
                        isRerun = false;
                    }
                }
                if (!isChallengeMode)
                {
                    while (mynetworkrank > 0 && networkScore > nhs.highScores[whichTable * 10000 + mynetworkrank - 1])
                        mynetworkrank--;
                    if (mynetworkrank < 10000)
                    {
                        needToSaveNetworkScores = true;
                        if (!isRerun)
                            nhs.numberOfEntries[whichTable]++;
                        for (j = nhs.numberOfEntries[whichTable] - 1; j > mynetworkrank; j--)
                        {

                            nhs.highScores[whichTable * 10000 + j] = nhs.highScores[whichTable * 10000 + j - 1];
                            nhs.highscoresinit[whichTable * 10000 + j] = nhs.highscoresinit[whichTable * 10000 + j - 1];
                        }
                        nhs.highScores[whichTable * 10000 + mynetworkrank] = networkScore;
                        nhs.highscoresinit[whichTable * 10000 + mynetworkrank] = networkInit;

                    }
                }
                else
                {
                    while (mynetworkrank > 0 && networkScore > nhs.challengeHighScores[whichTable * 10000 + mynetworkrank - 1])
                        mynetworkrank--;
                    if (mynetworkrank < 10000)
                    {
                        needToSaveNetworkScores = true;
                        if (!isRerun)
                            nhs.numberOfChallengeEntries[whichTable]++;
                        for (j = nhs.numberOfChallengeEntries[whichTable] - 1; j > mynetworkrank; j--)
                        {

                            nhs.challengeHighScores[whichTable * 10000 + j] = nhs.challengeHighScores[whichTable * 10000 + j - 1];
                            nhs.chighscoresinit[whichTable * 10000 + j] = nhs.chighscoresinit[whichTable * 10000 + j - 1];
                        }
                        nhs.challengeHighScores[whichTable * 10000 + mynetworkrank] = networkScore;
                        nhs.chighscoresinit[whichTable * 10000 + mynetworkrank] = networkInit;
                    }

                }
            }

        }

        void DrawRanking()
        {
            int i;
            Color col;
            int yextra = 451;
            if (!inMenu)
            {
                FillSolidRect(127, 41, 388, yextra - 45, Color.Black, true);
                DrawRect(126, 40, 515, yextra - 2, Color.White);
            }
            String s;
            String s2;
            if (challengemode)
            {
                s = "Challenge Mode";
                s2 = coursename[gamemode - 1];
            }
            else
            {
                s = "Arcade Mode";
                s2 = gamename[gamemode - 1];
            }
            printtradstring(-1, 57, s, Color.White, false);
            printtradstring(-1, 70, s2, Color.White, false);
            if (!inMenu)
            {
                s = "Score ranking (local)";
                printtradstring(-1, 83, s, Color.White, false);
            }
            int yspace = 16;
            if (inMenu) yspace -= 2;
            String extra;
            for (i = 0; i < 20; i++)
            {
                extra = "th";
                if (i == 0) extra = "st";
                if (i == 1) extra = "nd";
                if (i == 2) extra = "rd";
                if (!challengemode)
                {
                    col = Color.White;
                    if (hs.highScores[(gamemode - 1) * 20 + i] > goalScoreTargets[gamemode-1,2])
                        col = new Color(224, 128, 64);
                    if (hs.highScores[(gamemode - 1) * 20 + i] > goalScoreTargets[gamemode-1,1])
                        col = new Color(192, 192, 192);
                    if (hs.highScores[(gamemode - 1) * 20 + i] > goalScoreTargets[gamemode-1,0])
                        col = new Color(200, 200, 0);
                    if (myrank == i && !inMenu && !inScriptedDemo)
                        col = new Color(0, 200, 0);
                }
                else
                {
                    if (myrank == i && !inMenu && !inScriptedDemo)
                        col = new Color(0, 200, 0);
                    else
                        col = Color.White;
                }

                printtradstringRJ(218 + 4, 109 + yspace * i, (i + 1).ToString() + extra, col, false);
                
                if (!challengemode)
                {
                    printtradstringRJ(303 + 11, 109 + yspace * i, hs.highScores[(gamemode - 1) * 20 + i].ToString(), col, false);
                    printtradstring(319 + 15, 109 + yspace * i, hs.highscoresinit[(gamemode - 1) * 20 + i].ToString(), col, false);
                }
                else
                {
                    printtradstringRJ(303 + 11, 109 + yspace * i, hs.challengeHighScores[(gamemode - 1) * 20 + i].ToString(), col, false);
                    printtradstring(319 + 15, 109 + yspace * i, hs.chighscoresinit[(gamemode - 1) * 20 + i].ToString(), col, false);
                }
            }
        }
        void DrawNetworkRanking(int startAt)
        {
            int i;
            Color col;
            int yextra = 451;
            if (!inMenu)
            {
                FillSolidRect(127, 41, 388, yextra - 45, Color.Black, true);
                DrawRect(126, 40, 515, yextra - 2, Color.White);
            }
            String s;
            String s2;
            if (challengemode)
            {
                s = "Challenge Mode";
                s2 = coursename[gamemode - 1];
            }
            else
            {
                s = "Arcade Mode";
                s2 = gamename[gamemode - 1];
            }
            printtradstring(-1, 57, s, Color.White, false);
            printtradstring(-1, 70, s2, Color.White, false);

            if (!inMenu)
            {
                s = "Network Ranking";
                printtradstring(-1, 83, s, Color.White, false);
            }
            int yspace = 16;
            if (inMenu) yspace -= 2;
            String extra;
            for (i = startAt; i < startAt + 20; i++)
            {
                extra = "th";
                if (i % 10 == 0 && i % 100 != 10)
                    extra = "st";
                if (i % 10 == 1 && i % 100 != 11)
                    extra = "nd";
                if (i % 10 == 2 && i % 100 != 12)
                    extra = "rd";
                if (!challengemode)
                {
                    col = Color.White;
                    if (nhs.highScores[(gamemode - 1) * 10000 + i] > goalScoreTargets[gamemode - 1, 2])
                        col = new Color(224, 128, 64);
                    if (nhs.highScores[(gamemode - 1) * 10000 + i] > goalScoreTargets[gamemode - 1, 1])
                        col = new Color(192, 192, 192);
                    if (nhs.highScores[(gamemode - 1) * 10000 + i] > goalScoreTargets[gamemode - 1, 0])
                        col = new Color(200, 200, 0);
                    if (nhs.highscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                        col = new Color(0, 200, 0);

                }
                else
                {
                    if (nhs.chighscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                        col = new Color(0, 200, 0);
                    else
                        col = Color.White;
                }

                printtradstringRJ(218 + 4, 109 + yspace * (i-startAt), (i + 1).ToString() + extra, col, false);

                if (!challengemode)
                {
                    printtradstringRJ(303 + 11, 109 + yspace * (i - startAt), nhs.highScores[(gamemode - 1) * 10000 + i].ToString(), col, false);
                    printtradstring(319 + 15, 109 + yspace * (i - startAt), nhs.highscoresinit[(gamemode - 1) * 10000 + i].ToString(), col, false);
                }
                else
                {
                    printtradstringRJ(303 + 11, 109 + yspace * (i - startAt), nhs.challengeHighScores[(gamemode - 1) * 10000 + i].ToString(), col, false);
                    printtradstring(319 + 15, 109 + yspace * (i - startAt), nhs.chighscoresinit[(gamemode - 1) * 10000 + i].ToString(), col, false);
                }
            }
        }


        void SetupModeMenu()
        {
            for (int i = 0; i < 5; i++)
            {
                button[i].enable();
                switch(i)
                {
                    case 0:
                        button[i].setLabel("arcade mode");
                        break;
                    case 1:
                        button[i].setLabel("free play mode");
                        break;
                    case 2:
                        button[i].setLabel("challenge mode");
                        break;
                    case 3:
                        button[i].setLabel("how to play");
                        break;
                    case 4:
                        button[i].setLabel("back");
                        break;
                }
                button[i].setPositionAndDim(300 - (5 * (button[i].returnLabel().Length)), 110 + (55 * i), 40 + (10 * (button[i].returnLabel().Length)), 45);
            }
            inModeMenu = true;
            inGameMenu = false;
            altInputSetup();
        }
        void DrawModeMenu()
        {
            int i;
            int yextra = 451;
            FillSolidRect(92, 41, 458, yextra - 45, Color.Black, true);
            DrawRect(91, 40, 550, yextra - 2, Color.White);
            printtradstring(-1, 50, "new game", Color.White, false);
            printtradstring(-1, 80, "-  select mode  -", Color.White, false);
            string s = "";
            string s2 = "";
            for (i = 0; i < 5; i++)
            {
                button[i].disable();
                int mx = (int)mousePosition.X;
                int my = (int)mousePosition.Y;
                if (mx >= button[i].returnX() && mx < button[i].returnX() + button[i].returnWidth() &&
                my >= button[i].returnY() && my < button[i].returnY() + button[i].returnHeight())
                {
                    switch (i)
                    {
                        case 0:
                            button[0].enable();
                            s = "choose a game and play two rounds.";
                            s2 = "earn a third with a high score!";
                            break;
                        case 1:
                            if (!trialMode)
                                button[1].enable();
                            if (!trialMode)
                            {
                                s = "pick a game and play unlimited rounds!";
                                s2 = "full statistics will be kept.";
                            }
                            else
                            {
                                s = "please purchase the full version";
                                s2 = "of cardarcade to play this mode!";
                            }
                            break;
                        case 2:
                            if (!trialMode)
                                button[2].enable();
                            if (!trialMode)
                            {
                                s = "play three different games in one shot!";
                                s2 = "go for the overall high score!";
                            }
                            else
                            {
                                s = "please purchase the full version";
                                s2 = "of cardarcade to play this mode!";
                            }
                            break;
                        case 3:
                            button[3].enable();
                            s = "learn how to play the cardarcade";
                            s2 = "games with a guided tour!";
                            break;
                        case 4:
                            button[4].enable();
                            s = "return to the main menu.";
                            s2 = "";
                            break;
                    }
                }
                printtradstring(-1, 400, s, Color.White, false);
                printtradstring(-1, 415, s2, Color.White, false);
                DrawButton(i);
            }
        }
        void SetupGameMenu()
        {
            for (int i = 0; i < 6; i++)
            {
                button[i].enable();
                switch (i)
                {
                    
                    case 5:
                        button[i].setLabel("back");
                        break;
                    default:
                        if (gametype != 3)
                        {
                            button[i].setLabel(gamename[i]);
                        }
                        else
                        {
                            button[i].setLabel(coursename[i]);
                        }
                        break;
                }
                if (gametype != 3)
                    button[i].setPositionAndDim(150 - (5 * ("three peaks".Length)), 110 + (45 * i),
                        40 + 10 * "three peaks".Length, 35);
                else
                    button[i].setPositionAndDim(310 - (5 * ("three peaksss".Length)), 110 + (45 * i),
    40 + 10 * "three peaks".Length, 35);

            }
            inModeMenu = false;
            inGameMenu = true;
            altInputSetup();
        }
        void DrawGameMenu()
        {
            int i;
            int yextra = 451;
            FillSolidRect(32, 41, 578, yextra - 45, Color.Black, true);
            DrawRect(31, 40,610, yextra - 2, Color.White);
            String s = "arcade mode";
            if (gametype == 2) s = "free play mode";
            if (gametype == 3) s = "challenge mode";
            if (gametype == 4) s = "how to play";
            printtradstring(-1, 50, s, Color.White, false);
            s = "-  select game  -";
            if (gametype == 3) s = "-  select course  -";
            printtradstring(-1, 80, s, Color.White, false);
            string s1 = "";
            string s2 = "";
            for (i = 0; i < 6; i++)
            {
                button[i].disable();
                int mx = (int)mousePosition.X;
                int my = (int)mousePosition.Y;
                if (mx >= button[i].returnX() && mx < button[i].returnX() + button[i].returnWidth() &&
                my >= button[i].returnY() && my < button[i].returnY() + button[i].returnHeight())
                {
                    if (gametype != 3)
                    {
                        switch (i)
                        {
                            case 0:
                                button[0].enable();
                                DrawRect(350, 125, 550, 365, Color.White);
                                s1 = "work your way to the top by clicking";
                                s2 = "cards with consecutive rank values!";
                                DrawCard(350 + 24, 285, 6);
                                DrawCard(350 + 78, 285, 20);
                                DrawCard(350 + 132, 285, 34);
                                DrawCard(350 + 51, 215, -1);
                                DrawCard(350 + 105, 215, -1);
                                DrawCard(350 + 78, 145, -1);
                                break;
                            case 1:
                                if (gametype != 1 || !trialMode)
                                {
                                    button[1].enable();
                                    s1 = "match cards by suit to score points,";
                                    s2 = "or match by rank to raise the stakes!";
                                }
                                else
                                {
                                    s1 = "to enjoy this game in arcade mode,";
                                    s2 = "please purchase the full version!";
                                }
                                DrawRect(350, 125, 550, 365, Color.White);
                                DrawCard(350 + 78, 285, 43);
                                DrawCard(350 + 24, 185, 49);
                                DrawCard(350 + 78, 185, 30);
                                DrawRect(350 + 132, 185, 350 + 177, 246, Color.White);
                                break;
                            case 2:
                                if (gametype != 1 || !trialMode)
                                {
                                    button[2].enable();
                                    s1 = "form hands worth 21 points, but don't";
                                    s2 = "go over...inspired by blackjack!";
                                }
                                else
                                {
                                    s1 = "to enjoy this game in arcade mode,";
                                    s2 = "please purchase the full version!";
                                }
                                DrawRect(350, 125, 550, 365, Color.White);
                                DrawCard(350 + 78, 195, 3);
                                DrawCard(350 + 78, 220, 23);
                                DrawCard(350 + 78, 245, 30);
                                DrawRect(350 + 132, 195, 350 + 177, 256, Color.White);
                                DrawRect(350 + 24, 195, 350 + 69, 256, Color.White);
                                break;
                            case 3:
                                if (gametype != 1 || !trialMode)
                                {
                                    button[3].enable();
                                    s1 = "create up to ten poker hands by carefully";
                                    s2 = "placing cards, and rack up the points!";
                                }
                                else
                                {
                                    s1 = "to enjoy this game in arcade mode,";
                                    s2 = "please purchase the full version!";
                                }
                                DrawRect(350, 125, 550, 365, Color.White);
                                DrawCard(350 + 24, 145, 36);
                                DrawCard(350 + 24, 215, 23);
                                DrawCard(350 + 24, 285, 10);
                                DrawCard(350 + 78, 285, 11);
                                DrawCard(350 + 132, 285, 12);
                                DrawRect(350 + 132, 145, 350 + 177, 206, Color.White);
                                DrawRect(350 + 78, 145, 350 + 123, 206, Color.White);
                                DrawRect(350 + 132, 215, 350 + 177, 276, Color.White);
                                DrawRect(350 + 78, 215, 350 + 123, 276, Color.White);
                                break;
                            case 4:
                                if (gametype != 1 || !trialMode)
                                {
                                    button[4].enable();
                                    s1 = "form groups of cards that total 11 points!";
                                    s2 = "take all cards from the playfield to win!";
                                }
                                else
                                {
                                    s1 = "to enjoy this game in arcade mode,";
                                    s2 = "please purchase the full version!";
                                }
                                DrawRect(350, 125, 550, 365, Color.White);
                                DrawCard(350 + 24, 245, 3);
                                DrawCard(350 + 78, 245, 51);
                                DrawCard(350 + 132, 245, 29);
                                DrawCard(350 + 51, 175, -1);
                                DrawCard(350 + 105, 175, -1);
                                break;

                            case 5:
                                button[5].enable();
                                s1 = "return to the mode menu.";
                                s2 = "";
                                break;
                        }
                    }
                    else
                    {
                        s1 = "this course contains these games:";
                        switch (i)
                        {
                            case 0:
                                button[0].enable();
                                s2 = "three peaks, 5-on-3, 21";
                                break;
                            case 1:
                                button[1].enable();
                                s2 = "5x5 Poker, form-11, three peaks";
                                break;
                            case 2:
                                button[2].enable();
                                s2 = "21, 5x5 poker, 5-on-3";
                                break;
                            case 3:
                                button[3].enable();
                                s2 = "three peaks, 21, form-11";
                                break;
                            case 4:
                                button[4].enable();
                                s2 = "???, ???, ???";
                                break;

                            case 5:
                                button[5].enable();
                                s1 = "return to the mode menu.";
                                s2 = "";
                                break;
                        }
                    }
                }
                printtradstring(-1, 400, s1, Color.White, false);
                printtradstring(-1, 415, s2, Color.White, false);
                DrawButton(i);
            }
        }
        #endregion

    }
}
