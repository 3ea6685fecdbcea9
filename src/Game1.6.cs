/*
 * Handles left mouse clicks and builds the table for each new game and each new round.
 * OnLButtonDown hit-tests the cursor against card slots, piles, the stock, the give-up area and
 * buttons. Depending on progmode, it then passes play clicks to ProcessInput, shortens
 * end-of-round or game-over waits, or acts on title, mode, game and overlay menu choices. A
 * game-menu pick sets gamemode and calls StartGame, which resets per-game counters, fills
 * challengegames for challenge runs, sets progmode to 2 and calls StartRound. StartRound clears
 * every slot, pile and button, lays out the current gamemode, and leaves progmode at 3 with the
 * round box showing.
 */
using System;
using System.Timers;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CardArcade6
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Takes the cursor from the mousePosition field; gameTime only supplies timestamps. Every
        /// hit test uses a half-open rectangle (x &gt;= left and x &lt; left + width). So a 49 by
        /// 67 card whose returnX is 100 covers x 100 through 148 and no further.
        /// </summary>
        private void OnLButtonDown(GameTime gameTime)
        {
            // The casts truncate any fractional part of the cursor position toward zero.
            int cursorX = (int)mousePosition.X;
            int cursorY = (int)mousePosition.Y;

            debugX = cursorX;
            debugY = cursorY;

            int i, j, c;
            // Progmode 3 is the state StartRound leaves the game in, so this branch handles clicks
            // during a round in play.
            if (progmode == 3)
            {
                // StartRound sets timeticking to false, so the round clock's lastTick is taken
                // from the first click of the round rather than from when the round was dealt.
                if (timeticking == false)
                {
                    timeticking = true;
                    lastTick = gameTime.TotalGameTime.TotalMilliseconds;
                }

                // Both fields are reset first, so a click on empty table leaves whatclickedon at 0
                // and ProcessInput is not called.
                whatclickedon = 0;
                whichclickedon = -1;
                // An X of -1 marks a slot the current mode does not use, because StartRound parks
                // every slot at -1,-1 before laying out. Later matches overwrite earlier ones, so
                // overlapping rectangles resolve in favour of the highest index, and then of
                // piles, stock, give-up and buttons, in that order. Example: slot 30 at 342,390
                // and a click at 360,400 give whatclickedon 1 and whichclickedon 30.
                for (i = 0; i < 40; ++i)
                {
                    if ((slot[i].returnX() != -1) && (cursorX >= slot[i].returnX()) && 
                        (cursorX < slot[i].returnX() + 49) && (cursorY >= slot[i].returnY()) && 
                        (cursorY < slot[i].returnY() + 67))
                    {
                        whatclickedon = 1;
                        whichclickedon = i;
                    }
                }
                // Pile hits use the same 49 by 67 card rectangle and report the pile index in
                // whichclickedon.
                for (i = 0; i < 5; ++i)
                {
                    if ((pile[i].returnX() != -1) && (cursorX >= pile[i].returnX()) && 
                        (cursorX < pile[i].returnX() + 49) && (cursorY >= pile[i].returnY()) && 
                        (cursorY < pile[i].returnY() + 67))
                    {
                        whatclickedon = 2;
                        whichclickedon = i;
                    }
                }
                // The stock hit sets only whatclickedon to 3. whichclickedon keeps whatever index
                // an earlier test wrote, or -1.
                if ((stock.returnX() != -1) && (cursorX >= stock.returnX()) && 
                    (cursorX < stock.returnX() + 49) && (cursorY >= stock.returnY()) && 
                    (cursorY < stock.returnY() + 67))
                {
                    whatclickedon = 3;
                }
                // The give-up area is a fixed 70 by 40 rectangle whose corner StartRound places
                // for each mode. A giveupx of -1 hides it.
                if ((giveupx != -1) && (cursorX >= giveupx) && (cursorX < giveupx + 70) && (cursorY >= giveupy) && (cursorY < giveupy + 40))
                {
                    whatclickedon = 4;
                }
                // During play, a button counts by position alone; its enabled state is not
                // checked. StartRound parks every button at -1 and places only the ones the mode
                // uses.
                for (i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; ++i)
                {
                    if ((button[i].returnX() != -1) && (cursorX >= button[i].returnX()) && 
                        (cursorX < button[i].returnX() + button[i].returnWidth()) && 
                        (cursorY >= button[i].returnY()) && (cursorY < button[i].returnY() + button[i].returnHeight()))
                    {
                        whatclickedon = 5;
                        whichclickedon = i;
                    }
                }

                // ProcessInput reads the whatclickedon and whichclickedon fields set above. It is
                // skipped while an in-round menu is open, and that menu is then handled by the
                // block further down.
                if ((whatclickedon != 0) && (inMenu == false))
                {
                    ProcessInput(gameTime);
                }
            }
            // This is the box shown after a round in gametype 2. The left area, x 208 to 333 and y
            // 355 to 386, starts the next round with score1 cleared. The right area, x 368 to 429,
            // saves the profile when allowed and returns to the title screen.
            if ((progmode == 4) && (gametype == 2) && (boxvisible == true))
            {
                if ((cursorX >= 208) && (cursorX < ((208 + 126)))
                 && (cursorY >= 355) && (cursorY < ((355 + 32))))
                {
                    // Progmode 2 is only passed through here: StartRound ends by setting progmode
                    // to 3.
                    progmode = 2;
                    round++;
                    score1 = 0;
                    boxvisible = false;
                    StartRound(gameTime);
                }
                if ((cursorX >= 368) && (cursorX < ((368 + 62)))
                 && (cursorY >= 355) && (cursorY < ((355 + 32))))
                {
                    if (trialMode == false && profilesDisabled == false)
                    {
                        saveProfile(gameTime);
                    }
                    // StartRound runs SetupScriptedDemo whenever p is 0, so clearing p here
                    // affects the next round that is dealt.
                    p = 0;
                    progmode = 0;
                    boxvisible = false;
                    SetupTitleScreen();
                }
            }
            if (progmode == 5)
            {
                // A click backdates gameOverTime by 2500 ms, so anything timed from it behaves as
                // if 2.5 seconds have already passed.
                gameOverTime = gameTime.TotalGameTime.TotalMilliseconds - 2500;
            }
            if (progmode == 6)
            {
                // Progmode 6 backdates further: 8500 ms normally, or 14500 ms while the network
                // ranking is on screen.
                if (networkRankingOnScreen == false)
                {
                    gameOverTime = gameTime.TotalGameTime.TotalMilliseconds - 8500;
                }
                else
                {
                    gameOverTime = gameTime.TotalGameTime.TotalMilliseconds - 14500;
                }
            }

            // A click during the end-of-round pause jumps ahead by moving roundEndTime back. The
            // pause only counts when no bonus is pending and no box is up, and the click must land
            // between 1000 ms and the target delay.
            if ((progmode == 4) && (waitingforbonus == false) && (boxvisible == false))
            {
                if ((gameTime.TotalGameTime.TotalMilliseconds > roundEndTime + 1000) && 
                    (gameTime.TotalGameTime.TotalMilliseconds < roundEndTime + 4500))
                {
                    // Rounds that continue use a 4500 ms target: challenge rounds 1 and 2,
                    // gametype 1 round 1, and gametype 1 round 2 with score1 at or above bonusset.
                    // Example: roundEndTime 10000 and a click at 12000 in challenge round 1 set
                    // roundEndTime to 7500, making elapsed time exactly 4500.
                    if (((gametype == 3) && (round < 3)) ||
                        ((gametype == 1) && ((round == 1) ||
                        ((round == 2) && (score1 >= curPlayerSave.bonusset)))))
                    {
                        roundEndTime = gameTime.TotalGameTime.TotalMilliseconds - 4500;
                    }
                }
                // In the example above, this second window test also passes (12000 lies between
                // 8500 and 12500). The condition below is false for that case, though, so
                // roundEndTime is moved only once.
                if  ((gameTime.TotalGameTime.TotalMilliseconds > roundEndTime + 1000) &&
                    (gameTime.TotalGameTime.TotalMilliseconds < roundEndTime + 5000))
                {
                    // Cases that end the game use a 5000 ms target: challenge round 3, gametypes 2
                    // and 4, gametype 1 round 3, and gametype 1 round 2 with score1 below
                    // bonusset. These cases do not overlap with the 4500 ms ones.
                    if (((gametype == 3) && (round == 3)) ||
                           ((gametype == 2) || 
                           (gametype == 4) || 
                           ((gametype == 1) &&
                            ((round == 3) ||
                            ((round == 2) && (score1 < curPlayerSave.bonusset))))))
                    {
                        roundEndTime = gameTime.TotalGameTime.TotalMilliseconds - 5000;
                    }
                }
            }

            // Unlike the in-play test, a menu click must land on an enabled button. menuClick
            // stays 0 when nothing enabled was hit, so none of the blocks below act.
            if ((progmode == 0) || (inMenu == true))
            {
                int menuClick = 0;
                int menuItem = -1;
                for (i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; ++i)
                {
                    if ((button[i].returnX() != -1) && (cursorX >= button[i].returnX()) && (cursorX < button[i].returnX() + button[i].returnWidth())
                        && (cursorY >= button[i].returnY()) && (cursorY < button[i].returnY() + button[i].returnHeight()) && (button[i].isEnabled()))
                    {
                        menuClick = 5;
                        menuItem = i;
                    }
                }
                // This is the title-screen menu in trial mode. Items 0 to 2 match the full
                // version; item 3 opens the purchase screen and item 4 opens the advertisement
                // menu.
                if ((menuClick == 5) && (inModeMenu == false)
                    && (inGameMenu == false) && (inMenu == false)
                    && (progmode == 0) && (trialMode == true))
                {
                    // The "stock" cue is played as click feedback only when the player's sound
                    // setting is on.
                    if (curPlayerSave.sound==true)
                    {
                        effectssoundbank.PlayCue("stock");
                    }
                    c = menuItem;
                    switch (c)
                    {
                        case 0:
                            OnFileStartnewgame(gameTime);
                            break;

                        case 1:
                            whichMenu = 11;
                            SetupMenu();
                            break;

                        case 2:
                            whichMenu = MENU_EXTRAS;
                            SetupMenu();
                            break;

                        case 3:
                            bool allowed = false;
                            // Only the signed-in gamer whose PlayerIndex equals curplayerindex and
                            // who may purchase content opens the marketplace. If none qualifies,
                            // allowed stays false.
                            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
                            {
                                PlayerIndex i2;
                                i2 = gamer.PlayerIndex;
                                if ((curplayerindex == i2) && (gamer.Privileges.AllowPurchaseContent == true))
                                {
                                    allowed = true;
                                    Guide.ShowMarketplace(curplayerindex);
                                }
                            }
                            if (allowed == false)
                            {
                                // notificationTime marks when the two-line message appears, for
                                // the code that draws and times it out.
                                notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                                notificationString[0] = "your profile is not signed into xbox live.";
                                notificationString[1] = "please connect to xbox live and try again.";
                            }
                            break;

                        case 4:
                            whichMenu = MENU_ADVERTISEMENT;
                            // ADVERTISEMENT
                            SetupMenu();
                            break;
                    }
                    // Setting menuClick to -1 stops the later blocks in this method from acting on
                    // the same click. Without it, a setup call that sets inModeMenu or inGameMenu
                    // could pass the click on to the next block.
                    menuItem = -1;
                    menuClick = -1;
                }
                // This is the title-screen menu in the full version, where item 3 exits the game
                // instead of opening the purchase screen.
                if ((menuClick == 5) && (inModeMenu == false) && (inGameMenu == false) && (inMenu == false) &&
                    (progmode == 0) && (trialMode == false))
                {
                    if (curPlayerSave.sound == true)
                    {
                        effectssoundbank.PlayCue("stock");
                    }
                    c = menuItem;
                    switch (c)
                    {
                        case 0:
                            OnFileStartnewgame(gameTime);
                            break;

                        case 1:
                            whichMenu = 11;
                            SetupMenu();
                            break;

                        case 2:
                            whichMenu = MENU_EXTRAS;
                            SetupMenu();
                            break;

                        case 3:
                            Exit();
                            break;
                    }
                    menuItem = -1;
                    menuClick = -1;
                }
                // In the mode menu, items 0 to 3 choose gametype 1 to 4 and open the game menu;
                // item 4 goes back to the title screen.
                if ((menuClick == 5) && (inModeMenu == true))
                {
                    if (curPlayerSave.sound==true)
                    {
                        effectssoundbank.PlayCue("stock");
                    }
                    c = menuItem;
                    switch (c)
                    {
                        case 0:
                            gametype = 1;
                            SetupGameMenu();
                            break;

                        case 1:
                            gametype = 2;
                            SetupGameMenu();
                            break;

                        case 2:
                            gametype = 3;
                            SetupGameMenu();
                            break;

                        case 3:
                            gametype = 4;
                            SetupGameMenu();
                            break;

                        case 4:
                            inModeMenu = false;
                            SetupTitleScreen();
                            break;
                    }
                    menuItem = -1;
                    menuClick = -1;
                }
                // In the game menu, items 0 to 4 choose gamemode 1 to 5; item 5 returns to the
                // mode menu.
                if ((menuClick == 5) && (inGameMenu == true))
                {
                    if (curPlayerSave.sound==true)
                    {
                        effectssoundbank.PlayCue("stock");
                    }
                    // The load flag holds back StartGame until after the menu indexes are cleared
                    // and inGameMenu is turned off.
                    var load = false;
                    c = menuItem;
                    switch (c)
                    {
                        case 0:
                            gamemode = 1;
                            load = true;
                            break;

                        case 1:
                            gamemode = 2;
                            load = true;
                            break;

                        case 2:
                            gamemode = 3;
                            load = true;
                            break;

                        case 3:
                            gamemode = 4;
                            load = true;
                            break;

                        case 4:
                            gamemode = 5;
                            load = true;
                            break;

                        case 5:
                            // RETURN TO GAME MENU
                            SetupModeMenu();
                            break;
                    }

                    menuItem = -1;
                    menuClick = -1;

                    if (load == true)
                    {
                        // StartGame itself moves progmode on to 2, and StartRound then sets it to
                        // 3.
                        progmode = 1;
                        inGameMenu = false;
                        StartGame(gameTime);
                    }

                }
                // Any open overlay menu hands the chosen button index to ProcessMenu.
                if ((menuClick == 5) && (inMenu == true))
                {
                    ProcessMenu(gameTime, menuItem);
                    menuItem = -1;
                }
            }
        }

        /// <summary>
        /// Starting a new game only opens the mode menu. The actual start happens later, when a
        /// game is chosen in the game menu.
        /// </summary>
        private void OnFileStartnewgame(GameTime gameTime)
        {
            SetupModeMenu();
            return;
        }

        /// <summary>
        /// Resets the per-game counters, picks the high score to beat and, for challenge runs, the
        /// three gamemodes to play, then deals round 1 through StartRound.
        /// </summary>
        private void StartGame(GameTime gameTime)
        {
            playerSavingAnnounced = false;
            networkDisabled = false;
            score1 = 0;
            networkRankingOnScreen = false;
            networkSessionsThisGame = 0;
            numberOfGamesPlayed++;
            // The shared tables are indexed with a stride of 20 per gamemode. For example,
            // gamemode 3 reads index 40, the first entry of that mode's block. Gametype 2 instead
            // uses the player's own highest array.
            if (gametype == 1)
            {
                highscore = hs.highScores[((gamemode - 1) * 20)];
            }
            else if (gametype == 2)
            {
                highscore = curPlayerSave.highest[gamemode - 1];
            }
            else
            {
                highscore = hs.challengeHighScores[((gamemode - 1) * 20)];
            }
            round = 1;
            // Gametype 4 starts at round 0. StartRound treats round 0 of gametype 4 like p == 0
            // and runs the scripted demo.
            if (gametype == 4)
            {
                round = 0;
            }
            goalPerfectRounds = 0;
            timeleft = 0;
            currentvictories = 0;
            currenttotal = 0;
            // The lowest-value tracker starts at 99999, so the first real value recorded is lower
            // than it.
            currentlowest = 99999;
            currenthighest = 0;
            boxvisible = false;
            challengemode = false;

            // In a challenge run, gamemode names the course (1 to 5). challengegames holds the
            // gamemode for each of the three rounds, and StartRound reads it as
            // challengegames[round - 1].
            if (gametype == 3)
            {
                challengemode = true;
                challengecourse = gamemode;
                switch (gamemode)
                {
                    case 1:
                        challengegames[0] = 1;
                        challengegames[1] = 2;
                        challengegames[2] = 3;
                        break;

                    case 2:
                        challengegames[0] = 4;
                        challengegames[1] = 5;
                        challengegames[2] = 1;
                        break;

                    case 3:
                        challengegames[0] = 3;
                        challengegames[1] = 4;
                        challengegames[2] = 2;
                        break;

                    case 4:
                        challengegames[0] = 1;
                        challengegames[1] = 3;
                        challengegames[2] = 5;
                        break;

                    case 5:
                        {
                            // Random.Next(5) + 1 yields 1 to 5, so course 5 picks each round's
                            // gamemode independently and may repeat one.
                            Random random = new Random();
                            challengegames[0] = random.Next(5) + 1;
                            challengegames[1] = random.Next(5) + 1;
                            challengegames[2] = random.Next(5) + 1;
                        }
                        break;
                }
            }
            progmode = 2;

            StartRound(gameTime);
        }

        /// <summary>
        /// Deals one round for the current gamemode. Everything is cleared first, so hit testing
        /// ignores whatever the chosen layout does not place.
        /// </summary>
        private void StartRound(GameTime gameTime)
        {
            // Uses a fresh Random on each call; whichBackground is one of 0 to 7.
            Random rand = new Random();

            whichBackground = rand.Next(8);

            roundStartTime = gameTime.TotalGameTime.TotalMilliseconds;

            deck.resetDeck();

            // The stock is drained card by card after the deck reset, so it starts empty before a
            // mode refills it from the deck.
            while (!(stock.isEmpty()))
            {
                stock.nextCard();
            }

            stock.setPosition(-1, -1);

            int i;
            // All 40 slots, 6 piles and the menu buttons are blanked and moved to -1,-1, and the
            // give-up area is hidden as well.
            for (i = 0; i < 40; ++i)
            {
                slot[i].newCard(-1);
                slot[i].faceDown();
                slot[i].newValue(-1);
                slot[i].setPositionAndStyle(-1, -1, 0);
                slot[i].deselect();
                slot[i].derecommend();
            }

            stock.derecommend();
            for (i = 0; i < 6; ++i)
            {
                pile[i].emptyPile();
                pile[i].newValue(-1);
                pile[i].setPositionAndStyle(-1, -1, 0);
            }

            for (i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; ++i)
            {
                button[i].setLabel("");
                button[i].disable();
                button[i].setPositionAndDim(-1, -1, 0, 0);
                button[i].setColor(Color.Black);
            }
            giveupx = -1;
            giveupy = -1;

            endround = 0;
            // currentscore records score1 as it stood when the round began.
            currentscore = score1;
            scored = -1;
            if (challengemode)
            {
                // Challenge mode overrides gamemode per round; for example, round 2 plays
                // challengegames[1].
                gamemode = challengegames[round - 1];
            }
            // Modes 1 and 6 deal 30 slots as three peaks of 10 slots each, with peak k using slots
            // k*10 to k*10+9. Within a peak, offsets 0 to 3 form the bottom row at y 300, 4 to 6
            // the row at y 230, 7 and 8 the row at y 160, and 9 the top at y 90.
            if ((gamemode == 1) || (gamemode == 6))
            {
                for (i = 0; i < 30; ++i)
                {
                    slot[i].newCard(deck.returnCard());
                }

                int l = 0;
                var k1 = 0;
                var k2 = 0;
                for (var k = 0; k < 3; ++k)
                {
                    // l shifts the left peak 20 pixels right and the right peak 20 pixels left.
                    // Example: k 2 and j 3 give slot 23 at x 416 + 13 + 141 - 20 = 550.
                    if (k == 0) { l = 20; }
                    else if (k == 1) { l = 0; }
                    else if (k == 2) { l = 0 - 20; }
                    for (var j = 0; j < 4; ++j)
                    {
                        k1 = (k * 10 + j);
                        slot[k1].faceUp();
                        k2 = (k * 208 + 13 + (j * 47) + l);
                        slot[k1].setPositionAndStyle(k2, 300, 1);
                    }
                }

                for (i = 0; i < 3; ++i)
                {
                    l = 0;
                    if (i == 0) { l = 20; }
                    else if (i == 1) { l = 0; }
                    else if (i == 2) { l = 0 - 20; }
                    for (var j = 0; j < 3; ++j)
                    {
                        // Example: i 1 and j 0 place slot 14 at x 208 + 39 = 247, y 230.
                        slot[(i * 10) + j + 4].setPositionAndStyle(i * 208 + 39 + (j * 47) + l, 230, 1);
                    }
                }

                for (i = 0; i < 3; ++i)
                {
                    l = 0;
                    if (i == 0) { l = 20; }
                    else if (i == 1) { l = 0; }
                    else if (i == 2) { l = 0 - 20; }
                    for (var j = 0; j < 2; ++j)
                    {
                        slot[i * 10 + j + 7].setPositionAndStyle(i * 208 + 65 + (j * 47) + l, 160, 1);
                    }
                }

                for (i = 0; i < 3; ++i)
                {
                    l = 0;
                    if (i == 0) { l = 20; }
                    else if (i == 1) { l = 0; }
                    else if (i == 2) { l = 0 - 20; }
                    // (i + 1) * 10 - 1 gives the peak tops 9, 19 and 29; the left one sits at x 91
                    // + 20 = 111.
                    slot[((i + 1) * 10) - 1].setPositionAndStyle(i * 208 + 91 + l, 90, 1);
                }
                stock.setPosition(238, 390);
                // The 30 dealt slots plus 22 stock cards make 52 cards. Slot 30 becomes the
                // face-up waste card taken from the stock, leaving 21 cards there.
                for (var j = 0; j < 22; ++j)
                {
                    stock.addCard(deck.returnCard());
                }

                slot[30].setPositionAndStyle(342, 390, 0);
                slot[30].faceUp();
                slot[30].newCard(stock.nextCard());

                if (gamemode == 6)
                {
                    giveupx = 45;
                    giveupy = 395;
                }
                else
                {
                    giveupx = 121;
                    giveupy = 408;
                }

                if (curPlayerSave.timerset == true)
                {
                    // The time allowance falls by 30 per difficulty step. Example: timedifficulty
                    // 5 gives 60 + 3 * 30 = 150; a timedifficulty of 8 leaves the base 60.
                    timeleft = (60 + (8 - curPlayerSave.timedifficulty) * 30);
                }
                else
                {
                    timeleft = 0;
                }

                towersclear = 0;
                currun = 0;
                undoUsed = true;
                noMoreMoves = false;
                // lastmove is set to -2 at the start of a round; noMoreMoves and undoUsed are
                // reset alongside it.
                lastmove = -2;
                cardsleft = 0;
            }
            int j1, j2;
            // Modes 2 and 7 use slots 0 to 2 as three targets at x 200, 300 and 400, holding the
            // values 600, 400 and 300. They then fill a 30-card stock and deal five face-up cards
            // into slots 3 to 7.
            if ((gamemode == 2) || (gamemode == 7))
            {
                for (j1 = 0; j1 < 3; ++j1)
                {
                    slot[j1].setPositionAndStyle(((j1 + 1) * 100) + 100, 140, 2);
                    slot[j1].faceUp();
                }

                if (gamemode == 2)
                {
                    slot[0].newValue(600);
                    slot[1].newValue(400);
                    slot[2].newValue(300);
                }
                else
                {
                    slot[0].newValue(600);
                    slot[1].newValue(400);
                    slot[2].newValue(300);
                }
                for (j1 = 0; j1 < 3; ++j1)
                {
                    if (gamemode == 2)
                    {
                        stock.setPosition(50, 300);
                    }
                    else
                    {
                        stock.setPosition(50, 210);
                    }
                }
                for (j2 = 0; j2 < 30; ++j2)
                {
                    stock.addCard(deck.returnCard());
                }
                for (j1 = 3; j1 < 8; ++j1)
                {
                    // Slots 3 to 7 land at x 150, 225, 300, 375 and 450; dealing them leaves 25
                    // cards in the stock.
                    slot[j1].setPositionAndStyle(75 + ((j1 - 2) * 75), 300, 1);
                    slot[j1].faceUp();
                    slot[j1].newCard(stock.nextCard());
                }
                undoUsed = true;
                noMoreMoves = false;
                lastmove = -2;
                scored = 0;
                cardsleft = 0;
                for (j1 = 0; j1 < 3; ++j1)
                {
                    pilepitch[j1] = 0;
                }
                if (gamemode == 7)
                {
                    giveupx = 45;
                    giveupy = 395;
                }
                else
                {
                    giveupx = 135;
                    giveupy = 408;
                }
                selected = -1;
                if (curPlayerSave.timerset)
                {
                    // Modes 2 and 7 start from a larger base of 120 before the same per-difficulty
                    // adjustment.
                    timeleft = 120 + (8 - curPlayerSave.timedifficulty) * 30;
                }
                else
                {
                    timeleft = 0;
                }
            }
            int n;
            // Modes 3 and 8 use four piles starting at value 0, spaced 100 pixels apart at y 180.
            // Each pile has an "Add" button 10 pixels to its left at y 85. Example: with o = 200,
            // the piles sit at x 200 to 500 and the buttons at x 190 to 490.
            if ((gamemode == 3) || (gamemode == 8))
            {
                int o = 200;
                if (gamemode == 8) { o = 130; }

                for (var j = 0; j < 4; j++)
                {
                    pile[j].setPositionAndStyle(o + j * 100, 180, 2);
                    pile[j].newValue(0);
                }
                for (var j = 0; j < 4; j++)
                {
                    button[j].enable();
                    button[j].setPositionAndDim(o + j * 100 - 10, 85, 69, 40);
                    button[j].setLabel("Add");
                }
                // Mode 8 adds pile 4 with value -2, pile 5 below it and a Skip button. Pile 4
                // receives two cards straight from the deck, outside the stock.
                if (gamemode == 8)
                {
                    pile[4].setPositionAndStyle(580, 180, 0);
                    pile[4].newValue(-2);
                    pile[5].setPositionAndStyle(580, 350, 0);
                    button[4].enable();
                    button[4].setPositionAndDim(500, 350, 71, 41);
                    button[4].setLabel("Skip");
                }
                stock.setPosition(45, 260);
                n = 30;
                // Mode 8 stocks 35 cards instead of 30; slot 0 then takes the first stock card as
                // the face-up card to play.
                if (gamemode == 8) { n = 35; }
                for (var j = 0; j < n; ++j)
                {
                    stock.addCard(deck.returnCard());
                }

                slot[0].setPositionAndStyle(45, 180, 0);
                slot[0].faceUp();
                slot[0].newCard(stock.nextCard());
                giveupx = 135;
                giveupy = 408;
                currun = 0;
                if (curPlayerSave.timerset == true)
                {
                    timeleft = 60 + (8 - curPlayerSave.timedifficulty) * 30;
                }
                else
                {
                    timeleft = 0;
                }
                if (gamemode == 8)
                {
                    for (var j = 0; j < 2; ++j)
                    {
                        pile[4].newCard(deck.returnCard(), false);
                    }
                    pile[4].faceDown(0);
                }
            }
            // Mode 4 lays out a 5 by 5 grid in slots 0 to 24, with slot row*5+col at x 177 +
            // col*57 and y 82 + row*66. Example: slot 13 (row 2, col 3) lands at 348,214.
            if (gamemode == 4)
            {
                for (var j = 0; j < 5; j++)
                {
                    slot[j].newValue(0);
                }
                int k1, k2;
                for (k1 = 0; k1 < 5; ++k1)
                {
                    for (k2 = 0; k2 < 5; ++k2)
                    {
                        slot[k1 * 5 + k2].faceUp();
                        slot[k1 * 5 + k2].setPositionAndStyle(177 + k2 * 57, 82 + k1 * 66, 2);
                    }
                }
                int la, lb;
                la = 527;
                lb = 55;
                // Slot 25 shows the card being placed, drawn directly from the deck. Pile 0 sits
                // below it and button 0 acts as Skip.
                slot[25].setPositionAndStyle(la, lb, 0);
                slot[25].faceUp();
                slot[25].newCard(deck.returnCard());
                pile[0].setPositionAndStyle(527, 253, 0);
                for (var j = 0; j < 5; j++)
                {
                    pointvalue[j] = 0;
                }
                button[0].enable();
                button[0].setPositionAndDim(514, 203, 71, 41);
                button[0].setLabel("Skip");
                giveupx = 514;
                giveupy = 359;
                roundscore = 0;
                slotsfull = false;
                if (curPlayerSave.timerset == true)
                {
                    timeleft = 120 + (8 - curPlayerSave.timedifficulty) * 30;
                }
                else
                {
                    timeleft = 0;
                }
            }
            if (gamemode == 5)
            {

                // Mode 5 resets the deck through resetDeckForm11. Each card is passed through a
                // temporary McCardSlot, and the value that slot returns from whatCard is what gets
                // stored.
                deck.resetDeckForm11();
                for (i = 0; i < 22; ++i)
                {
                    McCardSlot tempslot = new McCardSlot();
                    tempslot.newCard(deck.returnCard());
                    slot[i].newCard(tempslot.whatCard());
                }
                // The 22 slots form rows of 3 (y 63), 6 (y 126) and 7 (y 189), two pairs at y 252,
                // and two singles at y 315. Only slot 12 and slots 20 and 21 start face up.
                for (i = 0; i < 3; ++i)
                {
                    slot[i].setPositionAndStyle((i * 120) + 176, 63, 1);
                    slot[i].faceDown();
                }
                for (i = 0; i < 6; ++i)
                {
                    slot[i + 3].setPositionAndStyle(i * 60 + 146, 126, 1);
                    slot[i + 3].faceDown();
                }
                for (i = 0; i < 7; ++i)
                {
                    slot[i + 9].setPositionAndStyle(i * 60 + 116, 189, 1);
                    slot[i + 9].faceDown();
                }
                slot[12].faceUp();

                for (i = 0; i < 2; ++i)
                {
                    for (var j = 0; j < 2; ++j)
                    {
                        // The pairs land at x 146 and 206 (slots 16 and 17) and at x 386 and 446
                        // (slots 18 and 19).
                        slot[i * 2 + j + 16].setPositionAndStyle((i * 240) + (j * 60) + 146, 252, 1);
                        slot[i * 2 + j + 16].faceDown();
                    }
                }
                for (i = 0; i < 2; ++i)
                {
                    slot[i + 20].setPositionAndStyle((i * 240) + 176, 315, 1);
                    slot[i + 20].faceUp();
                }
                stock.setPosition(244, 390);
                // The 22 slots plus 30 stock cards make 52 cards; slot 22 takes the first stock
                // card as the face-up waste card.
                for (i = 0; i < 30; ++i)
                {
                    McCardSlot tempslot = new McCardSlot();
                    tempslot.newCard(deck.returnCard());
                    stock.addCard(tempslot.whatCard());
                }
                slot[22].setPositionAndStyle(348, 390, 0);
                slot[22].faceUp();
                slot[22].newCard(stock.nextCard());
                giveupx = 135;
                giveupy = 408;
                if (curPlayerSave.timerset == true)
                {
                    timeleft = 60 + (8 - curPlayerSave.timedifficulty) * 30;
                }
                else
                {
                    timeleft = 0;
                }
                towersclear = 0;
                currun = 0;
            }
            // The clock stays stopped until the first click of the round, and the round box is
            // timed from roundBoxTime.
            timeticking = false;
            progmode = 3;
            roundboxvisible = true;
            roundBoxTime = gameTime.TotalGameTime.TotalMilliseconds;
            altInputSetup();
            // A scripted demo runs when p is 0, or for round 0 of gametype 4. When p is 1,
            // gametype 4 instead gets recommended moves marked through RecommendMoves.
            if ((p == 0) || ((gametype == 4) && (round == 0)))
            {
                SetupScriptedDemo(gameTime);
            }
            if ((gametype == 4) && (p == 1))
            {
                RecommendMoves();
            }
        }
    }
}
