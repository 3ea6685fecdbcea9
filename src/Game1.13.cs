/*
 * Turns a click on a menu button into navigation, a setting change or a game action, and runs the
 * staged loading and saving of a player's profile and score tables. ProcessMenu switches first on
 * whichMenu and then on the clicked button index. Moving to another menu means calling LeaveMenu
 * to clear buttons 10 up to MENU_HOWTOPLAYTHREEPEAKS, then setting whichMenu, then calling
 * SetupMenu. UpdateStats folds the score of the round just played into curPlayerSave, which
 * saveProfile later writes out. loadProfile and saveProfile are meant to be called again and
 * again: flags such as stallingForTime, waitingForGuide, waitingForSignin, waitingForStorage and
 * the two announced flags carry their progress between calls. Both use the Guide for sign-in and
 * storage-device selection, and XmlSerializer for the Savedata, Highscores and NetworkHighscores
 * files.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using System.Xml.Serialization;
using System.IO;
#endregion

namespace CardArcade6
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Handles one menu click. whichclicked is a button index, and menu buttons start at 10.
        /// When exitingMenu is set, the click is replaced by the index of that menu's back or close
        /// button, so one branch serves both a real click and a forced exit. Most branches either
        /// change a curPlayerSave value in place and leave the menu open, or close it with
        /// LeaveMenu and open another through whichMenu and SetupMenu. LeaveMenu clears inMenu and
        /// wipes the button range, so it has to run before SetupMenu.
        /// </summary>
        private void ProcessMenu(GameTime gameTime, int whichclicked)
        {
            // The click cue plays before any branch runs. It is heard on every call while sound is
            // on, including forced back actions and indexes that no branch handles.
            if (curPlayerSave.sound == true)
            {
                effectssoundbank.PlayCue("stock");
            }

            // A whichMenu value with no case falls to default and does nothing; the exitingMenu
            // reset at the end still runs.
            switch (whichMenu)
            {
                //pause menu
                case 10:
                    // On the pause menu the forced action is button 10, resume, whatever was
                    // actually clicked.
                    if(exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            // Resume closes the menu, clears the same button range a second time,
                            // rebuilds the alternate input layout and restores the pointer.
                            LeaveMenu();

                            //disable/hide other paused menu buttons
                            for (int i = 10; i < MENU_HOWTOPLAYTHREEPEAKS; i++)
                            {
                                button[i].setLabel("");
                                button[i].disable();
                                button[i].setPositionAndDim(-1, -1, 0, 0);
                                button[i].setColor(Color.Black);
                            }

                            altInputSetup();
                            // The pointer goes back to the position kept in mousePositionPaused,
                            // not to wherever it was left while the menu was in use.
                            mousePosition = mousePositionPaused;
                            break;

                        case 11:
                            LeaveMenu();
                            altInputSetup();

                            //do stuff here to end the round
                            endround = 4;
                            // Ending the round from the pause menu sets endround to 4. UpdateStats
                            // treats 4 as neither a win nor one of the 1 to 3 outcomes that update
                            // the lowest and highest scores. progmode, waitingforbonus and
                            // roundEndTime are all set before EndRound is called; roundEndTime is
                            // the current total game time in milliseconds.
                            progmode = 4;
                            waitingforbonus = true;
                            roundEndTime = gameTime.TotalGameTime.TotalMilliseconds;
                            EndRound();
                            break;

                        case 12:
                            LeaveMenu();
                            // The pause menu opens settings (11). Backing out of settings returns
                            // here only while progmode is 3.
                            whichMenu = 11;
                            SetupMenu();
                            break;

                        case 13:
                            LeaveMenu();
                            UpdateStats(gameTime);
                            // With an IR-capable machine and IRmode on in the profile, this only
                            // raises networkStopRequested; the stop itself is not done here.
                            if (IRcapable == true && curPlayerSave.IRmode == true) { networkStopRequested = true; }
                            // UpdateStats runs first, so curPlayerSave already holds this round's
                            // figures when saveProfile is reached. Trial mode and disabled
                            // profiles skip the save. While playerSavingAnnounced is false,
                            // saveProfile writes nothing and only puts up the saving message.
                            if (trialMode == false && profilesDisabled == false)
                            {
                                saveProfile(gameTime);
                            }
                            p = 0;
                            // Setting progmode to 0 and calling SetupTitleScreen sends play back
                            // to the title screen.
                            progmode = 0;
                            SetupTitleScreen();
                            break;
                    }
                    break;

                //settings menu
                case 11:
                    // Settings menu: buttons 10 to 13 open menus 12 to 15, button 14 opens the
                    // how-to-play menu, and button 15 is back, which exitingMenu forces.
                    if (exitingMenu == true)
                    {
                        whichclicked = 15;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = 12;
                            SetupMenu();
                            break;

                        case 11:
                            LeaveMenu();
                            whichMenu = 13;
                            SetupMenu();
                            break;

                        case 12:
                            LeaveMenu();
                            whichMenu = 14;
                            SetupMenu();
                            break;

                        case 13:
                            LeaveMenu();
                            whichMenu = 15;
                            SetupMenu();
                            break;

                        case 14:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY;
                            SetupMenu();
                            break;

                        case 15:
                            LeaveMenu();
                            // Back from settings reopens the pause menu (10) when progmode is 3.
                            // Otherwise the menus close and altInputSetup runs.
                            if (progmode == 3)
                            {
                                whichMenu = 10;
                                SetupMenu();
                            }
                            else
                            {
                                altInputSetup();
                            }
                            break;
                    }
                    break;

                //game options menu
                case 12:
                    if (exitingMenu == true)
                    {
                        whichclicked = 14;
                    }

                    // While progmode is 3, the state in which leaving settings returns to the
                    // pause menu, the option buttons do nothing and only back (14) is honoured.
                    if (progmode != 3)
                    {
                        switch (whichclicked)
                        {
                            case 10:
                                curPlayerSave.timedifficulty++;
                                // timedifficulty cycles from 1 to 8. From 8 the increment gives 9,
                                // which wraps to 1.
                                if (curPlayerSave.timedifficulty == 9) { curPlayerSave.timedifficulty = 1; }
                                break;
                            case 11:
                                // bonusset steps by 10000 through 70000, 80000 and 90000. From
                                // 90000 it reaches 100000 and wraps back to 70000.
                                curPlayerSave.bonusset = curPlayerSave.bonusset + 10000;
                                if (curPlayerSave.bonusset == 100000) { curPlayerSave.bonusset = 70000; }
                                break;
                            case 12:
                                // Toggle buttons flip a curPlayerSave flag and keep the menu open;
                                // this method calls no SetupMenu for them.
                                if (curPlayerSave.timerset == true) { curPlayerSave.timerset = false; }
                                else { curPlayerSave.timerset = true; }
                                break;
                            case 13:
                                if (curPlayerSave.IRmode == true) { curPlayerSave.IRmode = false; }
                                else { curPlayerSave.IRmode = true; }
                                break;
                            case 14:
                                LeaveMenu();
                                whichMenu = 11;
                                SetupMenu();
                                break;
                        }
                    }
                    else if (whichclicked == 14)
                    { 
                        // In progmode 3 the back button has the same effect as case 14 above.
                        LeaveMenu(); 
                        whichMenu = 11; 
                        SetupMenu(); 
                    }

                    break;

                //card and background settings menu
                case 13:
                    // Card and background menu: back is button 13, which exitingMenu also forces.
                    if (exitingMenu == true)
                    {
                        whichclicked = 13;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            if (curPlayerSave.useHiResCards == true) { curPlayerSave.useHiResCards = false; }
                            else { curPlayerSave.useHiResCards = true; }
                            break;
                        case 11:
                            curPlayerSave.cardback++;
                            // cardback cycles from 0 to 7. The increment from 7 gives 8, which
                            // wraps to 0.
                            if (curPlayerSave.cardback == 8) { curPlayerSave.cardback = 0; }
                            break;
                        case 12:
                            if (curPlayerSave.useBackgrounds == true) { curPlayerSave.useBackgrounds = false; }
                            else { curPlayerSave.useBackgrounds = true; }
                            break;
                        case 13:
                            LeaveMenu();
                            whichMenu = 11;
                            SetupMenu();
                            break;
                    }
                    break;

                //sound menu
                case 14:
                    if (exitingMenu == true)
                    {
                        // Sound menu: button 10 changes the volume and button 11 is back.
                        whichclicked = 11;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            // Volume climbs by 0.1f per press and resets to 0.0f once the sum
                            // reaches 1.1f or more. The top step is therefore about 1.0, and the
                            // next press mutes the effects.
                            curPlayerSave.soundVolume = curPlayerSave.soundVolume + 0.1f;
                            if ((curPlayerSave.soundVolume) >= 1.1f) { curPlayerSave.soundVolume = 0.0f; }
                            // The new volume goes to effectsCategory at once, so the click cue on
                            // the next press already plays at it.
                            effectsCategory.SetVolume(curPlayerSave.soundVolume);
                            break;
                        case 11:
                            LeaveMenu();
                            whichMenu = 11;
                            SetupMenu();
                            break;
                    }
                    break;

                //input method selection screen 
                case 15:
                    if (exitingMenu == true)
                    {
                        // Input method menu: back is button 14.
                        whichclicked = 14;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            // The digital, left-stick and right-stick alternate inputs toggle
                            // independently, so any mix of them can be on at once.
                            if (curPlayerSave.altInputDigital == true) { curPlayerSave.altInputDigital = false; }
                            else { curPlayerSave.altInputDigital = true; }
                            break;
                        case 11:
                            if (curPlayerSave.altInputLStick == true) { curPlayerSave.altInputLStick = false; }
                            else { curPlayerSave.altInputLStick = true; }
                            break;
                        case 12:
                            if (curPlayerSave.altInputRStick == true) { curPlayerSave.altInputRStick = false; }
                            else { curPlayerSave.altInputRStick = true; }
                            break;
                        case 13:
                            // shortcutButton steps up by one through the button constants, and any
                            // value above NONE wraps to RB.
                            curPlayerSave.shortcutButton++;
                            if (curPlayerSave.shortcutButton > NONE) { curPlayerSave.shortcutButton = RB; }
                            break;
                        case 14:
                            LeaveMenu();
                            whichMenu = 11;
                            SetupMenu();
                            break;
                    }
                    break;

                //how to play menu 
                case 16:
                    // How-to-play menu: buttons 10 to 14 open one page per game, and button 15
                    // returns to settings (11).
                    if (exitingMenu == true)
                    {
                        whichclicked = 15;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAYTHREEPEAKS;
                            SetupMenu();
                            break;
                        case 11:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY5ON3;
                            SetupMenu();
                            break;
                        case 12:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY21;
                            SetupMenu();
                            break;
                        case 13:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY5X5POKER;
                            SetupMenu();
                            break;
                        case 14:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAYFORM11;
                            SetupMenu();
                            break;
                        case 15:
                            LeaveMenu();
                            whichMenu = 11;
                            SetupMenu();
                            break;
                    }
                    break;

                // Menus 20 to 24 have a single button, 10, which returns to the how-to-play menu;
                // exitingMenu maps to the same action.
                case 20:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY;
                            SetupMenu();
                            break;
                    }
                    break;

                case 21:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY;
                            SetupMenu();
                            break;
                    }
                    break;

                case 22:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY;
                            SetupMenu();
                            break;
                    }
                    break;

                case 23:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY;
                            SetupMenu();
                            break;
                    }
                    break;

                case 24:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_HOWTOPLAY;
                            SetupMenu();
                            break;
                    }
                    break;

                //extras menu
                case 17:
                    // Extras menu: buttons 10 to 14 open the goal board, statistics, local
                    // ranking, network ranking and credits menus. Button 15 closes the menus and
                    // restores the alternate input layout.
                    if (exitingMenu == true)
                    {
                        whichclicked = 15;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_GOALBOARD;
                            SetupMenu();
                            break;
                        case 11:
                            LeaveMenu();
                            whichMenu = MENU_STATISTICS;
                            SetupMenu();
                            break;
                        case 12:
                            LeaveMenu();
                            whichMenu = MENU_LOCALRANKING;
                            SetupMenu();
                            break;
                        case 13:
                            LeaveMenu();
                            whichMenu = MENU_NETWORKRANKING;
                            SetupMenu();
                            break;
                        case 14:
                            LeaveMenu();
                            whichMenu = MENU_CREDITS;
                            SetupMenu();
                            break;
                        case 15:
                            LeaveMenu();
                            altInputSetup();
                            break;
                    }
                    break;

                case 31:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            // On the ranking and extras pages, button 10 returns to MENU_EXTRAS.
                            whichMenu = MENU_EXTRAS;
                            SetupMenu();
                            break;
                        case 11:
                            // Buttons 11 and 12 move gamemode within 1 to 5, and wrapping past
                            // either end flips challengemode. Paging therefore runs through the
                            // five modes with one challengemode value, then the five with the
                            // other. Example: gamemode 5 with challengemode false and a press on
                            // 12 gives 6, which wraps to 1 and sets challengemode true.
                            gamemode--;
                            if (gamemode == 0)
                            {
                                gamemode = 5;
                                if (challengemode == false)
                                {
                                    challengemode = true;
                                }
                                else
                                {
                                    challengemode = false;
                                }
                            }
                            break;
                        case 12:
                            gamemode++;
                            if (gamemode == 6)
                            {
                                gamemode = 1;
                                if (challengemode == false)
                                {
                                    challengemode = true;
                                }
                                else
                                {
                                    challengemode = false;
                                }
                            }
                            break;
                    }
                    break;
     
                //network high scores menu
                case 32:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_EXTRAS;
                            SetupMenu();
                            break;
                        case 11:
                            gamemode--;
                            if (gamemode == 0)
                            {
                                gamemode = 5;
                                if (challengemode == false)
                                {
                                    challengemode = true;
                                }
                                else
                                {
                                    challengemode = false;
                                }
                            }
                            break;
                        case 12:
                            gamemode++;
                            if (gamemode == 6)
                            {
                                gamemode = 1;
                                if (challengemode == false)
                                {
                                    challengemode = true;
                                }
                                else
                                {
                                    challengemode = false;
                                }
                            }
                            break;
                        case 13:
                            // Paging moves networkRankingAt by the value of
                            // MENU_HOWTOPLAYTHREEPEAKS, the same constant that bounds the button
                            // range. The result is clamped to 0 at the low end.
                            networkRankingAt = networkRankingAt - MENU_HOWTOPLAYTHREEPEAKS;
                            if (networkRankingAt < 0) { networkRankingAt = 0; }
                            break;
                        case 14:
                            networkRankingAt = networkRankingAt + MENU_HOWTOPLAYTHREEPEAKS;
                            // The high end is clamped to 9980.
                            if (networkRankingAt > 9980) { networkRankingAt = 9980; }
                            break;
                        case 15:
                            // Button 15 jumps back to the start of the ranking.
                            networkRankingAt = 0;
                            break;
                        case 16:
                            bool foundplayer = false;
                            // Button 16 searches the current mode's table for currentGamertag.
                            // challengemode picks both the entry count and the table, normal or
                            // challenge. Entries for mode m sit at (m - 1) * 10000 + i, so mode 2,
                            // entry 5 is index 10005. The scan keeps going after a match, so the
                            // last match wins.
                            int tempnumofentries = nhs.numberOfEntries[gamemode - 1];
                            if (challengemode == true) 
                            { 
                                tempnumofentries = nhs.numberOfChallengeEntries[gamemode - 1]; 
                            }
                            for (int i = 0; i < tempnumofentries; i++)
                            {
                                if (challengemode == false)
                                {
                                    if (nhs.highscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                                    {
                                        foundplayer = true;
                                        // The view starts ten entries above the player. A match at
                                        // entry 3 gives -7, which is clamped to 0 below; a match
                                        // at entry 9995 gives 9985, which is clamped to 9980.
                                        networkRankingAt = i - 10;
                                    }
                                }
                                else
                                {
                                    if (nhs.chighscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                                    {
                                        foundplayer = true;
                                        networkRankingAt = i - 10;
                                    }
                                }
                            }
                            // With no match the view returns to the top; the two clamps repeat the
                            // paging bounds.
                            if (foundplayer == false) { networkRankingAt = 0; }
                            if (networkRankingAt < 0) { networkRankingAt = 0; }
                            if (networkRankingAt > 9980) { networkRankingAt = 9980; }
                            break;
                    }
                    break;   

                case 33:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            // This screen allows gamemode 6, so leaving it resets 6 to 1. That
                            // keeps gamemode within 1 to 5, the range the other screens here cycle
                            // through.
                            if (gamemode == 6)
                            {
                                gamemode = 1;
                            }
                            LeaveMenu();
                            whichMenu = MENU_EXTRAS;
                            SetupMenu();
                            break;
                        case 11:
                            // Here gamemode cycles from 1 to 6 without touching challengemode.
                            // From 1 the decrement gives 0, which wraps to 6; from 6 the increment
                            // gives 7, which wraps to 1.
                            gamemode--;
                            if (gamemode == 0)
                            {
                                gamemode = 6;
                            }
                            break;
                        case 12:
                            gamemode++;
                            if (gamemode == 7)
                            {
                                gamemode = 1;
                            }
                            break;
                    }
                    break;

                case 30:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_EXTRAS;
                            SetupMenu();
                            break;
                        case 11:
                            // Menu 30 cycles gamemode from 1 to 5 and never flips challengemode.
                            gamemode--;
                            if (gamemode == 0)
                            {
                                gamemode = 5;
                            }
                            break;
                        case 12:
                            gamemode++;
                            if (gamemode == 6)
                            {
                                gamemode = 1;
                            }
                            break;
                    }
                    break;
                    
                case 34:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    switch (whichclicked)
                    {
                        // Menu 34 has only the back button.
                        case 10:
                            LeaveMenu();
                            whichMenu = MENU_EXTRAS;
                            SetupMenu();
                            break;
                    }
                    break;
                    
                //exit menu
                case 35:
                    if (exitingMenu == true)
                    {
                        whichclicked = 10;
                    }
                    // Exit menu: button 10 closes it, button 11 opens the marketplace and button
                    // 12 quits.
                    switch (whichclicked)
                    {
                        case 10:
                            LeaveMenu();
                            altInputSetup();
                            break;
                        case 11:
                            // gamerIsSignedOut turns true only when a gamer is signed in at
                            // curplayerindex and their privileges allow buying content; in that
                            // case the marketplace opens for that controller. With no such gamer,
                            // or one without the privilege, the flag stays false.
                            bool gamerIsSignedOut = false;
                            foreach (SignedInGamer s in SignedInGamer.SignedInGamers)
                            {
                                PlayerIndex index = s.PlayerIndex;
                                if (curplayerindex == index)
                                {
                                    if (s.Privileges.AllowPurchaseContent)
                                    {
                                        gamerIsSignedOut = true;
                                        Guide.ShowMarketplace(curplayerindex);
                                    }
                                }
                            }

                            // Both failure cases show the same sign-in message, and
                            // notificationTime records when it was raised.
                            if (gamerIsSignedOut == false)
                            {
                                notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                                notificationString[0] = "your profile is not signed into xbox live.";
                                notificationString[1] = "please connect to xbox live and try again.";
                            }
                            break;
                        case 12:
                            // base.Exit ends the game; nothing is saved on this path in this
                            // method.
                            base.Exit();
                            break;
                    }
                    break;
                    
                default: break;
            }

            // exitingMenu is cleared at the end of the dispatch, so a forced back action applies
            // to a single call.
            exitingMenu = false;
        }

        /// <summary>
        /// Clears the menu state and resets buttons 10 up to but not including
        /// MENU_HOWTOPLAYTHREEPEAKS. Each one gets an empty label, is disabled, is moved to -1,-1
        /// with zero size and is turned black. Buttons below 10 are left alone.
        /// </summary>
        private void LeaveMenu()
        {
            inMenu = false;
            for (int i = 10; i < MENU_HOWTOPLAYTHREEPEAKS; i++)
            {
                button[i].setLabel("");
                button[i].disable();
                button[i].setPositionAndDim(-1, -1, 0, 0);
                button[i].setColor(Color.Black);
            }
        }

        /// <summary>
        /// Folds the round just played into curPlayerSave and into the running current* figures
        /// (currenttotal, currentvictories, currentlowest, currenthighest). The per-mode arrays are
        /// indexed with gamemode - 1, so gamemode must be at least 1.
        /// </summary>
        private void UpdateStats(GameTime gameTime)
        {
            // currentscore becomes a difference. If it held 1200 and score1 is 1500, it becomes
            // 300, and that 300 is what the totals below receive.
            currentscore = score1 - currentscore;

            // gametype 4 is left out of the statistics, although currentscore has already been
            // changed above.
            if (gametype != 4)
            {
                curPlayerSave.roundsplayed[gamemode - 1]++;
                curPlayerSave.totalscore[gamemode - 1] = curPlayerSave.totalscore[gamemode - 1] + currentscore;
                currenttotal += currentscore;

                // Only endround 1 counts as a win.
                if (endround == 1)
                {
                    curPlayerSave.roundswon[gamemode - 1]++;
                    currentvictories++;
                }

                // Lowest and highest are updated only for endround 1, 2 or 3. Other values, such
                // as the 4 set from the pause menu, still count as a round played and add to the
                // total.
                if (endround == 1 || endround == 2 || endround == 3)
                {
                    if (currentscore < curPlayerSave.lowest[gamemode - 1])
                    {
                        curPlayerSave.lowest[gamemode - 1] = currentscore;
                    }
                    if (currentscore < currentlowest)
                    {
                        currentlowest = currentscore;
                    }

                    if (currentscore > curPlayerSave.highest[gamemode - 1])
                    {
                        curPlayerSave.highest[gamemode - 1] = currentscore;
                    }
                    if (currentscore > currenthighest)
                    {
                        currenthighest = currentscore;
                    }
                }

                //unlock goal if all modes together have 5+ million total points
                long gettotalscore = 0;
                // Goal 11 unlocks once the five mode totals, indexes 0 to 4, add up to 5,000,000
                // or more. The sum is a long, and unlockGoal is called again on each later call
                // that is still past the threshold.
                for (int i = 0; i < 5; i++)
                {
                    gettotalscore = gettotalscore + curPlayerSave.totalscore[i];
                }
                if (gettotalscore >= 5000000) { unlockGoal(11, gameTime); }
            }
        }

        /// <summary>
        /// Returns the gamertag of the gamer signed in at the given controller index; if more than
        /// one entry matches, the last one wins.
        /// </summary>
        private string returnGamertag(PlayerIndex whichPlayerIndex)
        {
            string gamertag = "";
            foreach (SignedInGamer s in SignedInGamer.SignedInGamers)
            {
                PlayerIndex index = s.PlayerIndex;
                if (index == whichPlayerIndex)
                {
                    gamertag = s.Gamertag;
                }
            }

            // An empty result is replaced by "guest", so callers see "guest" rather than "" when
            // no one is signed in at that index.
            if (gamertag == "") { gamertag = "guest"; }
            return gamertag;
        }

        /// <summary>
        /// Loads the profile for curplayerindex in stages over repeated calls. Each call reads the
        /// current gamertag and the Guide state and moves the flags one step: ask to sign in, wait
        /// for the guide to open and close, start the storage selector, wait for it, then read the
        /// profile, local high scores and network ranking. It returns at once when currentGamertag
        /// already matches, and that early return is how a finished load stops repeating.
        /// </summary>
        void loadProfile(GameTime gameTime)
        {
            string gamertag = returnGamertag(curplayerindex);

            if (currentGamertag == gamertag) { return; }

            // The first call raises the stalling screen and sets playerLoading; later calls keep
            // whatever stallingString an earlier stage set.
            if (stallingForTime == false)
            {
                stallingForTime = true;
                playerLoading = true;
                stallingString = "preparing to load profile...";
            }

            //if we don't have a gamertag, ask to sign in
            if (gamertag == "" || gamertag == "guest")
            {
                if (!Guide.IsVisible && !waitingForGuide)
                {
                    // No signed-in gamer: open the sign-in guide with one pane and without
                    // restricting it to online profiles. waitingForGuide keeps later calls from
                    // opening it again while it is up. The message numbers the player as
                    // controller + 1.
                    Guide.ShowSignIn(1, false);
                    stallingForTime = true;
                    waitingForGuide = true;
                    stallingString = "player " + (controller + 1) + " is signing in.";
                    waitingForSignin = false;
                }
            }

            //no gamertag; detect when the signin menu appears & disappears
            if (gamertag == "" || gamertag == "guest")
            {
                // waitingForSignin turns true only after the guide has actually been seen open.
                // This keeps the checks below from reading the calls before it appears as a closed
                // guide.
                if (Guide.IsVisible && waitingForGuide && waitingForSignin == false)
                {
                    waitingForSignin = true;
                }
            }

            //check for gamertag
            if (waitingForSignin == true)
            {
                if (gamertag == "" || gamertag == "guest")
                {
                    //if we don't have a gamertag and the menu is invisible, disable profile features for the game
                    if (!Guide.IsVisible)
                    {
                        // The guide is closed and there is still no gamertag, so sign-in was
                        // declined. profilesDisabled is set, the stalling screen is dropped and a
                        // notice explains that nothing will be loaded or saved.
                        waitingForSignin = false;
                        playerLoading = false;
                        stallingForTime = false;
                        waitingForGuide = false;
                        profilesDisabled = true;
                        notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                        notificationString[0] = "sign in declined.";
                        notificationString[1] = "data will not be loaded or saved.";
                    }
                }
            }

            //if we got a gamertag and the guide is invisible, let the game continue
            if (waitingForSignin == true)
            {
                // A gamertag with the guide closed means sign-in succeeded. Clearing
                // waitingForGuide lets the storage step below start on this same call.
                if (gamertag != "" && gamertag != "guest" && !Guide.IsVisible)
                {
                    waitingForGuide = false;
                    waitingForSignin = false;
                }
            }

            //wait for storage selection box
            if (gamertag != "" && gamertag != "guest" &&  !Guide.IsVisible && waitingForGuide == false)
            {
                // In trial mode or with profiles disabled, the load ends here without touching
                // storage. currentGamertag stays unset, so later calls come back to this return.
                if (trialMode == true || profilesDisabled == true)
                {
                    playerLoading = false;
                    stallingForTime = false;
                    return;
                }
                // The storage selector runs asynchronously; its IAsyncResult is kept in result and
                // polled below. Setting waitingForGuide keeps this block from starting a second
                // selector while the first is pending.
                result = Guide.BeginShowStorageDeviceSelector(curplayerindex, null, null);
                stallingForTime = true;
                waitingForGuide = true;
                waitingForStorage = true;
                // Once the loading message is up, it is kept rather than replaced by the selecting
                // message.
                if (stallingString != "loading profile... do not remove storage device.")
                {
                    stallingString = gamertag + " is selecting a storage device.";
                }
                // Long gamertags shrink the text. Above 6 characters the size drops by 0.005625
                // per extra character, so a 10-character tag gives 0.5 - 0.0225 = 0.4775.
                if (gamertag.Length > 6) { stallingStringSize = 0.5f - (0.005625f * (gamertag.Length - 6)); }
                else { stallingStringSize = 0.5f; }
            }

            //once result is complete and the guide is no longer visible, load main game
            if (waitingForStorage == true && gamertag != "" && gamertag != "guest" && result.IsCompleted && !Guide.IsVisible)
            {
                // Loading takes at least two calls after the selector completes. While
                // playerLoadingAnnounced is false, only the loading message is set and sized:
                // above 8 characters it loses 0.0075 per character, so 12 characters give 0.47.
                // The reads run on a call where playerLoadingAnnounced is true.
                if (playerLoadingAnnounced == false)
                {
                    stallingString = "loading profile... do not remove storage device.";
                    if (gamertag.Length > 8) { stallingStringSize = 0.5f - (0.0075f * (gamertag.Length - 8)); }
                    else { stallingStringSize = 0.5f; }
                }
                else
                {
                    stallingStringSize = 0.5f;
                    waitingForStorage = false;
                    // EndShowStorageDeviceSelector returns the chosen device, or null if the
                    // selection was cancelled. waitingForStorage is cleared first so this branch
                    // does not run again for the same selector.
                    StorageDevice device = Guide.EndShowStorageDeviceSelector(result);
                    if (device != null)
                    {
                        //load profile
                        if (device.IsConnected)
                        {
                            storageDevice = device;
                            // storageDevice is kept for saveProfile to use.
                            StorageContainer container = device.OpenContainer("CardArcade Profile Data");
                            bool shouldDisposeContainer = false;
                            // The profile file is <gamertag>.sav in the profile container, the
                            // same name saveProfile writes.
                            string filePath = Path.Combine(container.Path, gamertag + ".sav");

                            //if the player doesn't have a save, make a new one
                            if (!File.Exists(filePath))
                            {
                                // No save file yet: start from a wiped profile and mark the load
                                // done by setting currentGamertag. Nothing is written to the
                                // device here.
                                curPlayerSave.wipeProfile();
                                stallingString = "creating  " + gamertag + "'s  profile...";
                                stallingForTime = false;
                                playerLoading = false;
                                waitingForGuide = false;
                                currentGamertag = gamertag;
                                effectsCategory.SetVolume(curPlayerSave.soundVolume);
                            }
                            else //otherwise load profile
                            {
                                stallingString = "loading  " + gamertag + "'s  data...";
                                using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                                {
                                    try
                                    {
                                        XmlSerializer serializer = new XmlSerializer(typeof(Savedata));
                                        // Deserializing replaces curPlayerSave with a new Savedata
                                        // object.
                                        curPlayerSave = (Savedata)serializer.Deserialize(stream);
                                    }
                                    catch (Exception ex)
                                    {
                                        stream.Close();
                                        notificationString[0] = "profile load failed.";
                                        notificationString[1] = ex.Message;
                                        notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                                        stallingForTime = false;
                                        playerLoading = false;
                                        // A read or parse failure shows the exception message and
                                        // falls back to a wiped profile.
                                        curPlayerSave.wipeProfile();
                                    }
                                    finally
                                    {
                                        stream.Close();
                                        stallingForTime = false;
                                        waitingForGuide = false;
                                        playerLoading = false;
                                        // The finally block runs after success or failure.
                                        // currentGamertag is set either way, so later calls return
                                        // early instead of retrying, and the volume is applied
                                        // from whichever profile resulted.
                                        currentGamertag = gamertag;
                                        effectsCategory.SetVolume(curPlayerSave.soundVolume);
                                    }
                                }
                            }

                            if (!shouldDisposeContainer)
                            {
                                container.Dispose();
                            }

                            //load local high scores
                            if (needToLoadLocalScores == true)
                            {
                                // Local high scores are read only while needToLoadLocalScores is
                                // set. A missing file just clears the flag and keeps the current
                                // hs.
                                container = device.OpenContainer("CardArcade High Scores");
                                shouldDisposeContainer = false;
                                filePath = Path.Combine(container.Path, "highscores.hs");

                                //if the player doesn't have an existing high scores file, just skip it
                                if (!File.Exists(filePath))
                                {
                                    needToLoadLocalScores = false;
                                }
                                else //otherwise load high score file
                                {
                                    stallingString = "loading local high scores";
                                    using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                                    {
                                        try
                                        {
                                            XmlSerializer serializer = new XmlSerializer(typeof(Highscores));
                                            // If deserialization throws, the assignment does not
                                            // happen and hs keeps its previous contents. finally
                                            // still clears the flag, so there is no retry.
                                            hs = (Highscores)serializer.Deserialize(stream);
                                        }
                                        catch (Exception ex)
                                        {
                                            stream.Close();
                                            notificationString[0] = "high scores load failed.";
                                            notificationString[1] = ex.Message;
                                            notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                                            stallingForTime = false;
                                            playerLoading = false;
                                        }
                                        finally
                                        {
                                            stream.Close();
                                            stallingForTime = false;
                                            waitingForGuide = false;
                                            playerLoading = false;
                                            needToLoadLocalScores = false;
                                        }
                                    }
                                }

                                if (!shouldDisposeContainer)
                                {
                                    container.Dispose();
                                }
                            }

                            //load network ranking
                            if (needToLoadNetworkScores == true)
                            {
                                // The network ranking follows the same pattern in its own
                                // container. Without a file, or on a failed read, nhs keeps its
                                // current contents.
                                container = device.OpenContainer("CardArcade Network Ranking");
                                shouldDisposeContainer = false;
                                filePath = Path.Combine(container.Path, "networkranking.hs");

                                //if the network ranking doesn't exist, just skip it and use the default ranking
                                if (!File.Exists(filePath))
                                {
                                    needToLoadNetworkScores = false;
                                }
                                else //otherwise load network ranking
                                {
                                    stallingString = "loading network high scores";
                                    using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                                    {
                                        try
                                        {
                                            XmlSerializer serializer = new XmlSerializer(typeof(NetworkHighscores));
                                            nhs = (NetworkHighscores)serializer.Deserialize(stream);
                                        }
                                        catch (Exception ex)
                                        {
                                            stream.Close();
                                            notificationString[0] = "network high scores load failed.";
                                            notificationString[1] = ex.Message;
                                            notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                                            stallingForTime = false;
                                            playerLoading = false;
                                        }
                                        finally
                                        {
                                            stream.Close();
                                            stallingForTime = false;
                                            waitingForGuide = false;
                                            playerLoading = false;
                                            needToLoadNetworkScores = false;
                                        }
                                    }
                                }

                                if (!shouldDisposeContainer)
                                {
                                    container.Dispose();
                                }
                            }
                        }
                        else //they selected a device that's been removed
                        {
                            // The chosen device is no longer connected, so profile features are
                            // switched off and nothing is read.
                            playerLoading = false;
                            stallingForTime = false;
                            waitingForGuide = false;
                            profilesDisabled = true;
                            notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                            notificationString[0] = "invalid storage device selected.";
                            notificationString[1] = "data will not be loaded or saved.";
                        }
                    }
                    else //if they canceled the device selection and accepted the sign in
                    {
                        // Selector cancelled: with profilesDisabled set, later calls end at the
                        // trial or profilesDisabled return above.
                        playerLoading = false;
                        stallingForTime = false;
                        waitingForGuide = false;
                        profilesDisabled = true;
                        notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                        notificationString[0] = "storage device not selected.";
                        notificationString[1] = "data will not be loaded or saved.";
                    }
                }
            }
        }

        /// <summary>
        /// Saves curPlayerSave, plus the score tables when flagged, to storageDevice in stages. It
        /// needs storageDevice, which a completed loadProfile stores.
        /// </summary>
        public void saveProfile(GameTime gameTime)
        {
            playerSaving = true;
            if (stallingForTime == false)
            {
                stallingForTime = true;
                stallingString = "preparing to save profile...";
            }
            
            // While playerSavingAnnounced is false this call only shows the saving message; the
            // write happens on a call where it is true.
            if (playerSavingAnnounced == false)
            {
                stallingString = "saving profile... do not remove storage device.";
            }
            else
            {
                stallingStringSize = 0.5f;

                // The save goes ahead only if a gamer is still signed in at curplayerindex and the
                // device is still connected.
                bool gamertagIsStillSignedIn = false;
                foreach (SignedInGamer s in SignedInGamer.SignedInGamers)
                {
                    PlayerIndex index = s.PlayerIndex;
                    if (curplayerindex == index)
                    {
                        gamertagIsStillSignedIn = true;
                    }
                }

                if (storageDevice.IsConnected && gamertagIsStillSignedIn != false)
                {
                    //save profile
                    StorageContainer container = storageDevice.OpenContainer("CardArcade Profile Data");
                    // The file name comes from the gamertag signed in now and matches the
                    // <gamertag>.sav name loadProfile reads. FileMode.Create replaces any existing
                    // file.
                    string filePath = Path.Combine(container.Path, returnGamertag(curplayerindex) + ".sav");
                    using (FileStream stream = File.Open(filePath, FileMode.Create, FileAccess.Write))
                    {
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Savedata));
                            serializer.Serialize(stream, curPlayerSave);
                        }
                        catch
                        {
                            stream.Close();
                            // Any exception becomes the generic "device full or unknown" notice;
                            // the exception detail is not shown.
                            notificationString[0] = returnGamertag(curplayerindex) + ": profile save failed.";
                            notificationString[1] = "storage device full or unknown error.";
                            notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                            stallingForTime = false;
                            playerSaving = false;
                        }
                        finally
                        {
                            stream.Close();
                            stallingForTime = false;
                            playerSaving = false;
                        }
                    }
                    // Each container is disposed after its write, before the next one is opened.
                    container.Dispose();

                    // Local high scores and the network ranking are written only when their
                    // needToSave flags are set. finally clears each flag whether the write
                    // succeeded or not.
                    if (needToSaveLocalScores == true)
                    {
                        container = storageDevice.OpenContainer("CardArcade High Scores");
                        filePath = Path.Combine(container.Path, "highscores.hs");
                        using (FileStream stream = File.Open(filePath, FileMode.Create, FileAccess.Write))
                        {
                            try
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(Highscores));
                                serializer.Serialize(stream, hs);
                            }
                            catch
                            {
                                stream.Close();
                                notificationString[0] = "high scores save failed.";
                                notificationString[1] = "storage device full or unknown error.";
                                notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                                stallingForTime = false;
                                playerSaving = false;
                            }
                            finally
                            {
                                stream.Close();
                                stallingForTime = false;
                                playerSaving = false;
                                needToSaveLocalScores = false;
                            }
                        }
                        container.Dispose();
                    }

                    //save network ranking
                    if (needToSaveNetworkScores == true)
                    {
                        container = storageDevice.OpenContainer("CardArcade Network Ranking");
                        filePath = Path.Combine(container.Path, "networkranking.hs");
                        using (FileStream stream = File.Open(filePath, FileMode.Create, FileAccess.Write))
                        {
                            try
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(NetworkHighscores));
                                serializer.Serialize(stream, nhs);
                            }
                            catch
                            {
                                stream.Close();
                                notificationString[0] = "network ranking save failed.";
                                notificationString[1] = "storage device full or unknown error.";
                                notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                                stallingForTime = false;
                                playerSaving = false;
                            }
                            finally
                            {
                                stream.Close();
                                stallingForTime = false;
                                playerSaving = false;
                                needToSaveNetworkScores = false;
                            }
                        }
                        container.Dispose();
                    }
                }
                else
                {
                    // The message starts with the combined reason and then narrows it. Signed in
                    // but disconnected gives "storage device removed."; connected but signed out
                    // gives "player signed out."; if both checks fail, the combined text stays.
                    notificationString[0] = "profile and high score save failed.";
                    notificationString[1] = "storage device removed or player signed out.";
                    if (gamertagIsStillSignedIn == true) { notificationString[1] = "storage device removed."; }
                    if (storageDevice.IsConnected == true) { notificationString[1] = "player signed out."; }
                    notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                    stallingForTime = false;
                    playerSaving = false;
                }
            }
        }
    }
}
