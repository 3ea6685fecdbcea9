/*
 * Ends a round and hands control onward. EndRound turns the endround code into the padded message
 * in condition2 and plays a cue. CalculateBonus reads that same endround code, adds time and mode
 * bonuses to score1, raises highscore, may unlock goals and then clears waitingforbonus, so
 * endround must be set before it runs. RoundOver acts only when progmode is 4 and, by gametype,
 * starts the next round, shows a result box or ends the game. altInputSetup rebuilds
 * altInputElementTargets and altInputNumElements for the current screen, and JoinGame lets the
 * first Start press on any of four pads, or Enter, claim the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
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
        // End Round.  This function sets the condition to "Round Completed," "Time is up," "No more moves!", etc. depending on the value of endround.
        private void EndRound()
        {
            // Holds the message chosen for the current endround code; every branch of the switch
            // assigns it.
            string conditionValue;
            // Code 1 plays the "win" cue, codes 2, 3 and 4 play "lose", and any other value gives
            // "Round over" with no sound; cues play only while curPlayerSave.sound is true.
            switch (endround)
            {
                case 1:
                    conditionValue = "Round completed!";
                    if (curPlayerSave.sound) { effectssoundbank.PlayCue("win"); }
                    break;
                case 2:
                    conditionValue = "No more moves!";
                    if (curPlayerSave.sound) { effectssoundbank.PlayCue("lose"); }
                    break;
                case 3:
                    conditionValue = "Time is up!";
                    if (curPlayerSave.sound) { effectssoundbank.PlayCue("lose"); }
                    break;
                case 4:
                    conditionValue = "Gave up!";
                    if (curPlayerSave.sound) { effectssoundbank.PlayCue("lose"); }
                    break;
                default:
                    conditionValue = "Round over";
                    break;
            }
            // The message is stored with two spaces of padding on each side, for example "  Time
            // is up!  ".
            condition2 = "  " + conditionValue + "  ";
        }



        
        // Calculate Bonus
        private void CalculateBonus(GameTime gameTime)
        {
            // Worked values: timedifficulty 0 gives 10, 3 gives 40 and 5 gives 60, while levels 6,
            // 7 and 8 are overridden below to 80, 120 and 200 instead of 70, 80 and 90.
            int bonusMultiplier = 10 + 10 * curPlayerSave.timedifficulty;
            if (curPlayerSave.timedifficulty == 6) { bonusMultiplier = 80; }
            if (curPlayerSave.timedifficulty == 7) { bonusMultiplier = 120; }
            if (curPlayerSave.timedifficulty == 8) { bonusMultiplier = 200; }

            // Time bonus is multiplier times seconds left, e.g. 40 * 30 = 1200; totalbonus starts
            // from it and every later bonus is added on top.
            timebonus = bonusMultiplier * timeleft;
            totalbonus = timebonus;

            // Modes 1, 5 and 6 pay a stock bonus only on a completed round; on any other ending
            // stockbonus is zeroed so the previous round's value is not kept.
            if (gamemode == 1 || gamemode == 6 || gamemode == 5)
            {
                if (endround != 1)
                {
                    stockbonus  = 0;
                }
                else
                {
                    // Each card still in the stock is worth 1000, so 12 cards left add 12000.
                    stockbonus = 1000 * stock.howMany();
                    totalbonus += stockbonus;
                    // Goal 0 needs at least 10 stock cards left in mode 1, and goal 9 needs at
                    // least 20 in mode 5.
                    if (stock.howMany() >= 10 && gamemode == 1) { unlockGoal(0, gameTime); }
                    if (stock.howMany() >= 20 && gamemode == 5) { unlockGoal(9, gameTime); }
                }
            }
            // Mode 5 is in both groups, so a completed mode-5 round earns the stock bonus and the
            // flat 20000 as well.
            if (gamemode == 2 || gamemode == 7 || gamemode == 5)
            {
                if (endround == 1)
                {
                    totalbonus += 20000;
                    // goalPerfectRounds is not reset here, and goal 3 unlocks only at the moment
                    // the count equals exactly 3 in mode 2.
                    goalPerfectRounds++;
                    if (goalPerfectRounds == 3 && gamemode == 2) { unlockGoal(3, gameTime); }
                }
            }

            if (gamemode == 3 && endround == 1)
            {
                // Each of the four piles adds (value - 16) * 1000 when its value is 17 to 20, e.g.
                // 19 adds 3000 and 20 adds 4000; a pile of exactly 21 adds nothing.
                pilebonus = 0;
                bool perfectWon = true;
                for (int a = 0; a < 4;a++)
				{
                    if (pile[a].whatValue() >= 17 && pile[a].whatValue() < 21) { pilebonus += (pile[a].whatValue() -16) * 1000; }
                    // Any pile above 21 means the round still counts as completed but is not
                    // counted towards goalPerfectRounds.
                    if (pile[a].whatValue() > 21) { perfectWon = false; }
				}
                // Every completed mode-3 round also earns a flat 10000 on top of the pile bonus.
                totalbonus += 10000;
                totalbonus += pilebonus;
                if (perfectWon) { goalPerfectRounds++; }
				// This check runs on every completed mode-3 round, perfect or not, so goal 5 can
				// unlock whenever the counter stands at 3.
				if (goalPerfectRounds == 3) { unlockGoal(5, gameTime); }
            }

			if (gamemode == 4 && endround == 1)
			{
                // Mode 4 pays 2500 for each card fewer than three in pile[0]: an empty pile gives
                // 7500, one card gives 5000 and three cards give 0.
                stockbonus = 2500 * (3 - pile[0].howMany()); //Make it reverse, so that the stockbonus isn't based on the multiplier.
                totalbonus += stockbonus;
            }

            if (gamemode == 8 && endround == 1)
            {
                // Mode 8 uses the same rule but reads pile[5].
                stockbonus = 2500 * (3 - pile[5].howMany()); //Make it reverse, so that the stockbonus isn't based on the multiplier.
                totalbonus += stockbonus;
            }

			// Giving up cancels the whole bonus, time bonus included, though timebonus and
			// stockbonus keep the values set above.
			if (endround == 4) { totalbonus = 0; }
			
            // The bonus adds to the running score, and highscore follows score1 whenever it is
            // passed.
            score1 += totalbonus;
            if (score1 > highscore) { highscore = score1; }
            // Stats are updated only after score1 and highscore already include this round's
            // bonus.
            UpdateStats(gameTime);
            
            // Notification string
            if (gametype == 4)
			{
				// In gametype 4 the time of the notification is stamped; trial mode outside mode 1
				// gets the purchase prompt, every other case the arcade-mode hint.
				notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
				if (trialMode && gamemode != 1)
				{
					notificationString[0] = "to enjoy this game in other modes,";
					notificationString[1] = "please purchase cardarcade!";
				}
				else
				{
					notificationString[0] = "now that you know how to play,";
					notificationString[1] = "try this game in arcade mode!";
				}
			}
			
			// Clearing this flag marks the bonus for this round as applied.
			waitingforbonus = false;
		}


        // Round Over
        private void RoundOver(GameTime gameTime)
        {
            // Nothing happens unless progmode is 4.
            if (progmode == 4)
            {
                if (gametype == 1)
                {

                    // Gametype 1 goes from round 1 to 2 unconditionally, from 2 to 3 only if
                    // score1 has reached curPlayerSave.bonusset, and ends after round 3; e.g.
                    // bonusset 50000 with score1 42000 in round 2 ends the game.
                    if (round != 3 && !(round == 2 && score1 < curPlayerSave.bonusset))
                    {
                        progmode = 2;
                        round++;
                        // Reaching round 3 marks earnedBonusRound[gamemode - 1]; goal 10 unlocks
                        // once entries 0 to 4 are all true.
                        if (round == 3)
                        {
                            //Set all the sets earned to true;
                            //If all the sets are earned, earn combination.
                            curPlayerSave.earnedBonusRound[gamemode - 1] = true;
                            bool countsToWin = true;
                            for (int a = 0; a < 5; a++)
                            {
                                if (curPlayerSave.earnedBonusRound[a] == false)
                                {
                                    countsToWin = false;
                                }
                            }
                            if (countsToWin) { unlockGoal(10, gameTime); }
                        }
                        // progmode is set to 2 and round advanced before StartRound runs, so the
                        // new round starts with the updated values.
                        StartRound(gameTime);
                    }
                    else
                    {
                        // Game over stamps gameOverTime and sets networkStopRequested along with
                        // progmode 5.
                        progmode = 5;
                        gameOverTime = gameTime.TotalGameTime.TotalMilliseconds;
                        networkStopRequested = true;
                    }
                }

                if (gametype == 3)
                {
                    // Gametype 3 always plays three rounds with no score requirement.
                    if (round != 3)
                    {
                        progmode = 2;
                        round++;
                        StartRound(gameTime);
                    }
                    else
                    {
                        progmode = 5;
                        gameOverTime = gameTime.TotalGameTime.TotalMilliseconds;
                        networkStopRequested = true;
                    }
                }

                if (gametype == 2)
				{
					// The boxvisible guard means the box is shown, and input targets rebuilt, only
					// on the first call; altInputSetup then takes its progmode 4, gametype 2
					// branch.
					if (!boxvisible)
					{
						boxvisible = true;
						altInputSetup();
					}	
				}
				if (gametype == 4)
				{
					// Gametype 4 ends the game after a single round.
					progmode = 5;
					networkStopRequested = true;
					gameOverTime = gameTime.TotalGameTime.TotalMilliseconds;
				}
            }
            
            
        }


        private void altInputSetup()
		{
			// The count starts at 0 and each matching branch fills targets from index 0; when
			// several branches match, the later one overwrites the earlier targets and count.
			altInputNumElements = 0;
			
			if (progmode == 0 && !inModeMenu && !inGameMenu)
			{
				// The title screen has five selectable buttons in trial mode and four otherwise.
				if (trialMode) 
				{
					altInputNumElements = 5;
				}
				else
				{
					altInputNumElements = 4;
				}
				for (int i = 0; i < altInputNumElements; i++)
				{
					// Each target is the button's centre, nudged 11 pixels down; in-game buttons
					// below use 8 instead.
					altInputElementTargets[i].X = (int) (button[i].returnX() + button[i].returnWidth()/2.0f);
					altInputElementTargets[i].Y = (int) (button[i].returnY() + 11 + button[i].returnHeight()/2.0f);
				}
				mousePosition = altInputElementTargets[0];
			}
			
			if (progmode == 0 && inModeMenu)
			{
				altInputNumElements = 5;
				
				for (int i = 0; i < 5; i++)
				{
					altInputElementTargets[i].X = (int) (button[i].returnX() + button[i].returnWidth()/2.0f);
					altInputElementTargets[i].Y = (int) (button[i].returnY() + 11 + button[i].returnHeight()/2.0f);
				}
				mousePosition = altInputElementTargets[0];
				// In trial mode the cursor starts on the fourth mode button instead of the first.
				if (trialMode)
				{
					mousePosition = altInputElementTargets[3];
				}
			}
			
            if (progmode == 0 && inGameMenu)
            {
                altInputNumElements = 6;
                for (int i = 0; i < 6; i++)
                {
                    altInputElementTargets[i].X = (int)(button[i].returnX() + button[i].returnWidth() / 2.0f);
                    altInputElementTargets[i].Y = (int)(button[i].returnY() + 11 + button[i].returnHeight() / 2.0f);
                }
                mousePosition = altInputElementTargets[0];
            }
			
			if (inMenu)
			{
				// Menu buttons start at button[10], so target i - 10 maps to button i; a negative
				// numMenuOptions skips the loop and uses the fixed layouts below.
				altInputNumElements = numMenuOptions;
				for (int i = 10; i < 10+numMenuOptions; i++)
				{
					altInputElementTargets[i-10].X = (int) (button[i].returnX() + button[i].returnWidth()/2.0f);
					altInputElementTargets[i-10].Y = (int) (button[i].returnY() + 11 + button[i].returnHeight()/2.0f);
				}
				// numMenuOptions -2 means a single button (button 10), and -3 means buttons 10 to
				// 12.
				if (numMenuOptions == -2)
				{
					altInputNumElements = 1;
					altInputElementTargets[0].X = (int) (button[10].returnX() + button[10].returnWidth()/2.0f);
					altInputElementTargets[0].Y = (int) (button[10].returnY() + 11 + button[10].returnHeight()/2.0f);
				}
				if (numMenuOptions == -3)
				{
					altInputNumElements = 3;
					altInputElementTargets[0].X = (int) (button[10].returnX() + button[10].returnWidth()/2.0f);
					altInputElementTargets[0].Y = (int) (button[10].returnY() + 11 + button[10].returnHeight()/2.0f);
					altInputElementTargets[1].X = (int) (button[11].returnX() + button[11].returnWidth()/2.0f);
					altInputElementTargets[1].Y = (int) (button[11].returnY() + 11 + button[11].returnHeight()/2.0f);
					altInputElementTargets[2].X = (int) (button[12].returnX() + button[12].returnWidth()/2.0f);
					altInputElementTargets[2].Y = (int) (button[12].returnY() + 11 + button[12].returnHeight()/2.0f);
				}
				// The ranking menu adds buttons 13 to 15 and the how-to-play button as targets 3
				// to 6, giving 7 in total; targets 0 to 2 come from the code above.
				if (whichMenu == MENU_NETWORKRANKING)
				{
					altInputNumElements = 7;
					altInputElementTargets[3].X = (int) (button[13].returnX() + button[13].returnWidth()/2.0f);
					altInputElementTargets[3].Y = (int) (button[13].returnY() + 11 + button[13].returnHeight()/2.0f);
					altInputElementTargets[4].X = (int) (button[14].returnX() + button[14].returnWidth()/2.0f);
					altInputElementTargets[4].Y = (int) (button[14].returnY() + 11 + button[14].returnHeight()/2.0f);
					altInputElementTargets[5].X = (int) (button[15].returnX() + button[15].returnWidth()/2.0f);
					altInputElementTargets[5].Y = (int) (button[15].returnY() + 11 + button[15].returnHeight()/2.0f);
					altInputElementTargets[6].X = (int) (button[MENU_HOWTOPLAY].returnX() + button[MENU_HOWTOPLAY].returnWidth()/2.0f);
					altInputElementTargets[6].Y = (int) (button[MENU_HOWTOPLAY].returnY() + 11 + button[MENU_HOWTOPLAY].returnHeight()/2.0f);
				}

				mousePosition = altInputElementTargets[0];
			}
			


			// During play the count is still 0 here, since the progmode 0 branches cannot also
			// match, so targets are appended one by one.
			if (progmode == 3 && !inMenu)
			{
				// Slot index is b + a*10, with a choosing one of three groups; slots are gathered
				// position 9 of each group first, then 7 to 8, 4 to 6 and 0 to 3, e.g. a = 1, b =
				// 8 gives slot 18.
				if (gamemode == 1)
				{
					for (int a=0; a<3; a++)
					{
						int y = 9 + a*10;
                        if (!slot[y].isEmpty() && !slot[y].isFlipped())
						{
							// Only non-empty, unflipped slots are targets, aimed at the slot's
							// corner plus 25 right and 42 down.
							altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
							altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
							altInputNumElements += 1;
						}
					}
					
					for (int a = 0; a < 3; a++)
					{
						for (int b = 7; b < 9; b++)
						{
							int y = b + a*10;
                            if (!slot[y].isEmpty() && !slot[y].isFlipped())
							{
								altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
								altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
								altInputNumElements += 1;
							}
						}
					}
					
					for (int a = 0; a < 3; a++)
					{
						for (int b = 4; b < 7; b++)
						{
							int y = b + a*10;
                            if (!slot[y].isEmpty() && !slot[y].isFlipped())
							{
								altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
								altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
								altInputNumElements += 1;
							}
						}
					}
					
					for (int a = 0; a < 3; a++)
					{
						for (int b = 0; b < 4; b++)
						{
							int y = b + a*10;
                            if (!slot[y].isEmpty() && !slot[y].isFlipped())
							{
								altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
								altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
								altInputNumElements += 1;
							}
						}
					}
					
					// The stock is always the last target, so the count is at least 1.
					altInputElementTargets[altInputNumElements].X = stock.returnX() + 25;
					altInputElementTargets[altInputNumElements].Y = stock.returnY() + 42;
					altInputNumElements += 1;

					// The cursor is moved to the first target only when exactly 13 targets were
					// collected; otherwise it keeps its position.
					if (altInputNumElements == 13) { mousePosition = altInputElementTargets[0]; }
					
				} // COMPLETE
				if (gamemode == 2)
				{
					// Mode 2 offers slots 3 to 7 when filled, then slots 0 to 2 whether empty or
					// not; the cursor resets only while the stock holds 25 cards.
					for (int a=0; a<5; a++)
					{
						if (!slot[a+3].isEmpty())
						{
							altInputElementTargets[altInputNumElements].X = slot[a+3].returnX() + 25;
							altInputElementTargets[altInputNumElements].Y = slot[a+3].returnY() + 42;
							altInputNumElements += 1;
						}
					}
					
					for (int a=1; a<4; a++)
					{
						altInputElementTargets[altInputNumElements].X = slot[a-1].returnX() + 25;
						altInputElementTargets[altInputNumElements].Y = slot[a-1].returnY() + 42;
						altInputNumElements += 1;
					}

					if (stock.howMany() == 25) { mousePosition = altInputElementTargets[0]; }
				} // COMPLETE
				
				if (gamemode == 3)
				{
					// Mode 3 uses only the first four buttons as targets and always resets the
					// cursor to the first.
					altInputNumElements = 4;
					for (int i = 0; i < 4; i++)
					{
						altInputElementTargets[i].X = (int) (button[i].returnX() + button[i].returnWidth()/2.0f);
						altInputElementTargets[i].Y = (int) (button[i].returnY() + 8 + button[i].returnHeight()/2.0f);
					}
					mousePosition = altInputElementTargets[0];
				}
				
				if (gamemode == 4)
				{
					// Mode 4 lists all 25 slots, a*5 + b, so slot 12 is row 2, column 2; button 0
					// follows.
					for (int a = 0; a < 5; a++)
					{
						for (int b = 0; b < 5; b++)
						{
							altInputElementTargets[altInputNumElements].X = slot[a*5+b].returnX() + 25;
							altInputElementTargets[altInputNumElements].Y = slot[a*5+b].returnY() + 42;
							altInputNumElements += 1;
						}
					}
					altInputElementTargets[altInputNumElements].X = (int) (button[0].returnX() + button[0].returnWidth()/2.0f);
					altInputElementTargets[altInputNumElements].Y = (int) (button[0].returnY() + 8 + button[0].returnHeight()/2.0f);
					altInputNumElements += 1;

                    // When slotsfull is set, one more target is added at giveupx and giveupy,
                    // centred using button 0's size, and the cursor is left where it is.
                    if (slotsfull)
                    {
                        altInputElementTargets[altInputNumElements].X = (int)(giveupx + button[0].returnWidth() / 2.0f);
                        altInputElementTargets[altInputNumElements].Y = (int)(giveupy + 8 + (button[0].returnHeight() / 2.0f));
                        altInputNumElements += 1;
                    }

                    if (!slotsfull) { mousePosition = altInputElementTargets[0]; }
                    
				} // COMPLETE

				// Mode 5 follows the mode 1 slot ordering with the stock last, and resets the
				// cursor only while timeticking is false.
				if (gamemode == 5) 
				{

					for (int a=0; a<3; a++)
					{
						int y = 9 + a*10;
						if (!slot[y].isEmpty() && !slot[y].isFlipped())
						{
							altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
							altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
							altInputNumElements += 1;
						}
					}
					
					for (int a = 0; a < 3; a++)
					{
						for (int b = 7; b < 9; b++)
						{
							int y = b + a*10;
							if (!slot[y].isEmpty() && !slot[y].isFlipped())
							{
								altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
								altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
								altInputNumElements += 1;
							}
						}
					}
					
					for (int a = 0; a < 3; a++)
					{
						for (int b = 4; b < 7; b++)
						{
							int y = b + a*10;
							if (!slot[y].isEmpty() && !slot[y].isFlipped())
							{
								altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
								altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
								altInputNumElements += 1;
							}
						}
					}
					
					for (int a = 0; a < 3; a++)
					{
						for (int b = 0; b < 4; b++)
						{
							int y = b + a*10;
							if (!slot[y].isEmpty() && !slot[y].isFlipped())
							{
								altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
								altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
								altInputNumElements += 1;
							}
						}
					}
					
					for (int a = 0; a < 3; a++)
					{
						for (int b = 0; b < 4; b++)
						{
							int y = b + a*10;
							if (!slot[y].isEmpty() && !slot[y].isFlipped())
							{
								altInputElementTargets[altInputNumElements].X = slot[y].returnX() + 25;
								altInputElementTargets[altInputNumElements].Y = slot[y].returnY() + 42;
								altInputNumElements += 1;
							}
						}
					}
					
					altInputElementTargets[altInputNumElements].X = stock.returnX() + 25;
					altInputElementTargets[altInputNumElements].Y = stock.returnY() + 42;
					altInputNumElements += 1;

					if (!timeticking) { mousePosition = altInputElementTargets[0]; }
				} // COMPLETE
			}
			// The result box shown by RoundOver gets two fixed targets, and the cursor starts on
			// the left one.
			if (progmode == 4 && gametype == 2 && boxvisible)
			{
				altInputNumElements = 2;
				altInputElementTargets[0].X = 273;
				altInputElementTargets[0].Y = 379;
				altInputElementTargets[1].X = 394;
				altInputElementTargets[1].Y = 379;
				mousePosition = altInputElementTargets[0];
			}
		}


        // Join Game. Prepares things for a new game: the screen, the readout, etc.  Also detects when Start is pressed.
        private void JoinGame(GameTime gameTime)
		{
			
			// Gamepad
			GamePadState gamepad1 = GamePad.GetState(PlayerIndex.One);    
			// Start on pad one and Enter on the keyboard both claim controller 0.
			GamePadButtons curbuttons1 = gamepad1.Buttons;
			if (curbuttons1.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Enter))
			{
                // Once any pad joins, canPressStart stays false, so the later pad checks in the
                // same call do nothing; pads are checked in order, so the lowest-numbered pad wins
                // a simultaneous press.
                if (canPressStart)
                {
                    canPressStart = false;
                    // controller is a zero-based index that matches curplayerindex, e.g.
                    // PlayerIndex.Two gives 1.
                    p = 1;
                    controller = 0;
                    curplayerindex = PlayerIndex.One;
                    // Any join outside the title screen first returns to it and rebuilds the title
                    // screen.
                    if (progmode != 0) { progmode = 0; SetupTitleScreen(); }
                    // A profile is loaded only outside trial mode and only when profiles are
                    // enabled.
                    if (!trialMode && !profilesDisabled) { loadProfile(gameTime); }
                    if (advertiseOnScreen) { advertiseOnScreen = false; }
                    // Resetting this flag lets the loading of the new player be announced again.
                    playerLoadingAnnounced = false;
                }
			}
			GamePadState gamepad2 = GamePad.GetState(PlayerIndex.Two);
			GamePadButtons curbuttons2 = gamepad2.Buttons;
			if (curbuttons2.Start == ButtonState.Pressed && canPressStart)
			{
				canPressStart = false;
				p = 1;
				controller = 1;
                curplayerindex = PlayerIndex.Two;
                if (progmode != 0) { progmode = 0; SetupTitleScreen(); }
                if (!trialMode && !profilesDisabled) { loadProfile(gameTime); }
                if (advertiseOnScreen) { advertiseOnScreen = false; }
                playerLoadingAnnounced = false;
			}
			GamePadState gamepad3 = GamePad.GetState(PlayerIndex.Three);
			GamePadButtons curbuttons3 = gamepad3.Buttons;
			if (curbuttons3.Start == ButtonState.Pressed && canPressStart)
			{
				canPressStart = false;
				p = 1;
				controller = 2;
                curplayerindex = PlayerIndex.Three;
                if (progmode != 0) { progmode = 0; SetupTitleScreen(); }
                if (!trialMode && !profilesDisabled) { loadProfile(gameTime); }
                if (advertiseOnScreen) { advertiseOnScreen = false; }
                playerLoadingAnnounced = false;
			}
			GamePadState gamepad4 = GamePad.GetState(PlayerIndex.Four);
			GamePadButtons curbuttons4 = gamepad4.Buttons;
			if (curbuttons4.Start == ButtonState.Pressed && canPressStart)
			{
				canPressStart = false;
				p = 1;
				controller = 3;
                curplayerindex = PlayerIndex.Four;
                if (progmode != 0) { progmode = 0; SetupTitleScreen(); }
                if (!trialMode && !profilesDisabled) { loadProfile(gameTime); }
                if (advertiseOnScreen) { advertiseOnScreen = false; }
                playerLoadingAnnounced = false;
			}
		}
    }
}
