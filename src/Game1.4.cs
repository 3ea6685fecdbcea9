using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CardArcade6
{
    public partial class Game1 : Game
    {
		/// <summary>
		/// Runs once per frame in a fixed order, and several early returns skip the rest of it.
		/// Trial-mode changes are handled first, then a pending content load, then the engine and
		/// gamer-services pumps. After that, while content isn't loaded or a profile is loading or
		/// saving, nothing else runs. Only then come joining, the mouse, the game timer and the
		/// title-screen demo and advert timers.
		/// </summary>
		protected override void Update(GameTime gameTime)
		{
			now=gameTime;

			// trialMode holds the state seen on the previous frame, so each branch fires once per
			// change of Guide.IsTrialMode rather than every frame.
			if( Guide.IsTrialMode && !trialMode )
			{
				//we're in trial mode, but we didn't know about it before
				trialMode=true;
				
				// When p is 1, the session is reset to the title screen with p and progmode
				// cleared, and the notification text is shown from this frame's time.
				if( p==1 )
				{
					SetupTitleScreen();
					p=0;
					progmode=0;
				
					notificationTime=gameTime.TotalGameTime.TotalMilliseconds;
					notificationString[0]="the game owner is no longer connected";
					notificationString[1]="to xbox live.  entering trial mode.";
				}
			}
			else if( !Guide.IsTrialMode && trialMode )
			{
				//we're not in trial mode, but we thought we were before
				trialMode=false;

				if( p==1 )
				{
					// Reloading the profile after leaving trial mode lets the saved data be read
					// again under the full version.
					loadProfile(gameTime);	//reload!

					notificationTime=gameTime.TotalGameTime.TotalMilliseconds;
					notificationString[0]="thanks for your purchase!";
					notificationString[1]="the full version is now unlocked.";
				}
			}
			
			// Content is loaded inside Update, and the return ends this frame there, so nothing
			// below runs until the next frame.
			if( readyToLoad )
			{
				// The debug display is turned on only if right shoulder, X, Back and D-pad up all
				// read as pressed on player one's pad in this frame.
				GamePadState gps = GamePad.GetState(PlayerIndex.One);
				GamePadButtons gpb=gps.Buttons;
				if( gpb.RightShoulder==ButtonState.Pressed )
				{
					GamePadState gps2 = GamePad.GetState(PlayerIndex.One);
					GamePadButtons gpb2=gps2.Buttons;					
					if( gpb2.X==ButtonState.Pressed )
					{
						GamePadState gps3=GamePad.GetState(PlayerIndex.One);
						if( gps3.Buttons.Back==ButtonState.Pressed )
						{
							GamePadState gps4=GamePad.GetState(PlayerIndex.One);
							if( gps4.DPad.Up==ButtonState.Pressed )
							{
								showDebugString=true;
							}
						}
					}
				}
				LoadContent();
				readyToLoad=false;
				return;				
			}
			
			if( playerSignedOut )
			{
				playerSignedOut=false;
					
				notificationTime=gameTime.TotalGameTime.TotalMilliseconds;
				notificationString[0]="player signed out.";
				notificationString[1]="returned to the title screen.";
			}			

			// Both pumps run before the contentLoaded check, so they keep running while content is
			// still missing.
			engine.Update();
			GamerServicesDispatcher.Update();

			if( !contentLoaded )
				return;
				
			// While a profile load or save is in progress, only that step runs each frame and the
			// rest of the game is held.
			if( stallingForTime )
			{
				if( playerLoading )
					loadProfile(gameTime);

				if( playerSaving )
					saveProfile(gameTime);
				return;
			}

			if( p==0 )
				JoinGame(gameTime);

			updateMouse(gameTime);

			if( !inMenu )
				updateGameTimer(gameTime);

			// A titleScreenTimeAppeared of 0 turns off both title-screen timers, and each timer
			// sets it back to 0 when it fires.
			if( p==0 && titleScreenTimeAppeared != 0 )
			{
				TimeSpan ts=gameTime.TotalGameTime;
				// After more than 5000 ms on the title screen with no advert showing, a scripted
				// demo round starts in game mode scriptedDemoUpTo+1.
				if( ts.TotalMilliseconds>titleScreenTimeAppeared+5000 && !advertiseOnScreen )
				{
					titleScreenTimeAppeared=0;
					
					gamemode=scriptedDemoUpTo+1;
					// High scores are read with a stride of MENU_HOWTOPLAYTHREEPEAKS per game
					// mode; game mode 3, for example, reads index 2*MENU_HOWTOPLAYTHREEPEAKS.
					highscore=hs.highScores[(gamemode-1)*MENU_HOWTOPLAYTHREEPEAKS];
					score1=0;
					StartRound(gameTime);
				}
			}

			if( p==0 && titleScreenTimeAppeared != 0 )
			{
				// An advert that has been showing for more than 10500 ms is removed, and the title
				// screen is set up again.
				if( gameTime.TotalGameTime.TotalMilliseconds>titleScreenTimeAppeared+10500 && advertiseOnScreen )
				{
					advertiseOnScreen=false;
					SetupTitleScreen();
				}
			}

			base.Update(gameTime);
		}

		private void updateGameTimer(GameTime gameTime)
		{
			// The timer only ticks while progmode is 3 and timeticking is set.
			if( progmode==3 && timeticking )
			{	
				//(1) TICK TIMER! DOWN!
				TimeSpan ts=gameTime.TotalGameTime;
				// Each tick comes when more than 1000 ms have passed since lastTick. lastTick
				// moves on even when timerset is off, so turning the timer on later doesn't
				// release a burst of ticks.
				if( ts.TotalMilliseconds>lastTick+1000 )
				{
					if( curPlayerSave.timerset )
						timeleft--;
						
					if( timeleft==20 )
						effectssoundbank.PlayCue("warning");

					// A cue plays on each tick from 10 down to 1, after the single warning cue at
					// 20.
					if( timeleft<=10 && timeleft>0 )
						effectssoundbank.PlayCue("1");
					
					lastTick=gameTime.TotalGameTime.TotalMilliseconds;
				}

				//(2) TIME HAS RUN OUT
				if( timeleft == 0 && curPlayerSave.timerset )
				{
					// endround 3 is the value DrawBonusWindow shows as "time up" with no bonus.
					endround=3;
					progmode=4;
					waitingforbonus=true;
					roundEndTime=gameTime.TotalGameTime.TotalMilliseconds;
					EndRound();
				}
			}

		}

		private void DrawBonusWindow()
		{
			// The window spans x 145–496 and y 73–160, so the fill uses a width of 351 and a
			// height of 87. The second rectangle ends at 136 and splits off the bottom strip for
			// the round score at 142.
			FillSolidRect(145, 73, 351, 160-73, Color.Black, true);
			DrawRect(145, 73, 496, 160, Color.White);
			DrawRect(145, 73, 496, 160-24, Color.White);
			
			// An endround of 4 (gave up) or 3 (time up) shows only a no-bonus message in place of
			// the bonus rows.
			if( endround==4 || endround==3 )
			{
				string message="gave  up";
				if( endround==3 )
					message="time  up";
				printtradstring(-1, 92, message, Color.White, false);
				printtradstring(-1, 107, "no bonus", new Color(200, 0, 0));
			}
			else
			{
				printtradstringRJ(286, 80, "time bonus", Color.White);
				printtradstring(357, 80, "x", Color.White);
				// The multiplier is 10 per difficulty step plus 10, so difficulty 2 gives 30.
				// Levels 6, 7 and 8 are overridden to 80, 120 and 200.
				int multiplier=10+10*curPlayerSave.timedifficulty;
				if( curPlayerSave.timedifficulty==6 )
					multiplier=80;
				if( curPlayerSave.timedifficulty==7 )
					multiplier=120;
				if( curPlayerSave.timedifficulty==8 )
					multiplier=200;
					
				printtradstringRJ(350, 80, multiplier.ToString(), new Color(0, 200, 0));
					
				printtradstringRJ(410, 80, timeleft.ToString(), new Color(0, 200, 0));
				string temp;
				printtradstringRJ(486, 80, timebonus.ToString(), new Color(0, 200, 0));

				// Mode rows sit at y 80+13n, with the total bonus on the fourth row at 119. Only
				// when endround is 1 do these rows show their bonus figures; otherwise each shows
				// 0.
				if( gamemode==(int)decks.thirteenpile || gamemode==(int)decks.eliminatria || gamemode==(int)decks.royalcourtship )
				{
					printtradstringRJ(286, 13+80, "stock bonus", Color.White);
					if( endround!=1 )
						printtradstringRJ(486, 13+80, 0.ToString(), new Color(0, 200, 0));
					else
					{
						printtradstring(350+7, 13+80, "x", Color.White);
						printtradstringRJ(350, 13+80, 1000.ToString(), new Color(0, 200, 0));
						printtradstringRJ(410, 13+80, stock.howMany().ToString(), new Color(0, 200, 0));
						printtradstringRJ(486, 13+80, stockbonus.ToString(), new Color(0, 200, 0));					
					}
				}
				if( gamemode==(int)decks.mirrorball || gamemode==(int)decks.robin )
				{
					printtradstringRJ(286, 13+80, "complete", Color.White);
					if( endround!=1 )
						printtradstringRJ(486, 13+80, 0.ToString(), new Color(0, 200, 0));
					else
					{					
						printtradstringRJ(486, 13+80, 20000.ToString(), new Color(0, 200, 0));
					}
				}
				if( gamemode==(int)decks.relativity )
				{
					printtradstringRJ(286, 13+80, "complete", Color.White);
					if( endround!=1 )
						printtradstringRJ(486, 13+80, 0.ToString(), new Color(0, 200, 0));
					else
						printtradstringRJ(486, 13+80, 10000.ToString(), new Color(0, 200, 0));
					printtradstringRJ(286, 13+13+80, "pile bonus", Color.White);			
					if( endround!=1 )
						printtradstringRJ(486, 13+13+80, 0.ToString(), new Color(0, 200, 0));	
					else
						printtradstringRJ(486, 13+13+80, pilebonus.ToString(), new Color(0, 200, 0));					
				}
				if( gamemode==(int)decks.ascendent )
				{
					printtradstringRJ(286, 13+80, "skip bonus", Color.White);
					if( endround!=1 )
						printtradstringRJ(486, 13+80, 0.ToString(), new Color(0, 200, 0));
					else
					{
						printtradstring(350+7, 13+80, "x", Color.White);
						printtradstringRJ(350, 13+80, 2500.ToString(), new Color(0, 200, 0));
						// The skip bonus shown is 2500 times (3 minus the cards left in pile 0),
						// and the result displayed is stockbonus.
						printtradstringRJ(410, 13+80, (3-pile[0].howMany()).ToString(), new Color(0, 200, 0));
						printtradstringRJ(486, 13+80, stockbonus.ToString(), new Color(0, 200, 0));
					}
				}
				// Royal courtship also matched the stock-bonus block above, so its "complete" line
				// goes on the next row.
				if( gamemode==(int)decks.royalcourtship )
				{
					printtradstringRJ(286, 13+13+80, "complete", Color.White);
					if( endround!=1 )
						printtradstringRJ(486, 13+13+80, 0.ToString(), new Color(0, 200, 0));
					else
					{					
						printtradstringRJ(486, 13+13+80, 20000.ToString(), new Color(0, 200, 0));
					}					
				}
				if( gamemode==(int)decks.amaze )
				{
					printtradstring(209, 49, "skip bonus", Color.White);
					if( endround!=1 )
						printtradint(433, 49, 0, new Color(0, 200, 0));
					else
					{
						printtradstring(350+7, 49, "x", Color.White);
						printtradint(297, 49, 2500, new Color(0, 200, 0));
						printtradint(350+19, 49, 3-pile[5].howMany(), new Color(0, 200, 0));
						temp=stockbonus.ToString();
						// The x position is right-justified by hand at 10 pixels per character for
						// 7 characters, so a stockbonus of 5000 (4 characters) is drawn at x 440.
						printtradint(350+60+10*(7-temp.Length), 49, stockbonus, new Color(0, 200, 0));
					}					
				}
				printtradstringRJ(286, 13+13+13+80, "total bonus", Color.White);
				printtradstringRJ(486, 13+13+13+80, totalbonus.ToString(), new Color(0, 200, 0));
			}
			
			printtradstringRJ(286, 142, "round score", Color.White);
			printtradstringRJ(486, 142, currentscore.ToString(), new Color(0, 200, 0));
		}

		private void DrawMarathonModeStats()
		{
			FillSolidRect(170, 227, 301, 171, new Color(6, 6, 6), true);
			DrawRect(170, 227, 470, 397, Color.White);
			
			printtradstringRJ(386+11, 233, "session", new Color(0, 200, 200));
			printtradstringRJ(386+11+70, 233, "total", new Color(0, 200, 200));
			
			printtradstring(174, 252, "rounds played", new Color(0, 200, 0));
			printtradstring(174, 265, "completed", new Color(0, 200, 0));
			printtradstring(174, 278, "lost or gave up", new Color(0, 200, 0));			
			
			printtradstring(174, 304, "highest score", new Color(0, 200, 0));
			printtradstring(174, 317, "lowest score", new Color(0, 200, 0));
			printtradstring(174, 330, "avg score", new Color(0, 200, 0));				


			// Entries 0–5 hold session figures and 6–11 hold lifetime figures for the same stat,
			// so each row prints str[i] beside str[i+6].
			String[] str=new String[3*4];
			//session
			str[0]=round.ToString();
			str[1]=currentvictories.ToString();
			str[2]=(round-currentvictories).ToString();
			
			str[3]=currenthighest.ToString();
			str[4]=currentlowest.ToString();
			// Averages use integer division, so the fraction is dropped.
			str[5]=(currenttotal/round).ToString();
			
			//total
			str[6]=curPlayerSave.roundsplayed[gamemode-1].ToString();
			str[7]=curPlayerSave.roundswon[gamemode-1].ToString();
			str[8]=(curPlayerSave.roundsplayed[gamemode-1] - 
					curPlayerSave.roundswon[gamemode-1]).ToString();

			str[9]=curPlayerSave.highest[gamemode-1].ToString();
			str[10]=curPlayerSave.lowest[gamemode-1].ToString();
			str[11]=(curPlayerSave.totalscore[gamemode-1]/
					curPlayerSave.roundsplayed[gamemode-1]).ToString();

			if( gamemode==(int)decks.ascendent )
			{
				str[1]="---";
				str[2]="---";
				str[7]="---";
				str[8]="---";
			}
			
			for( int i=0; i<str.Length; i++ )
			{
				// Each value is padded on the left to at least 6 characters before it is printed
				// right-justified.
				while( str[i].Length<6 )
					str[i]=" "+str[i];
			}

			for( int i=0; i<6;i++ )
			{
				int mult=i;
				// Skipping one row after the third stat puts the score rows at y 304, 317 and 330,
				// matching their labels.
				if( i>2 )
					mult++;
				printtradstringRJ(386+11, 252+13*mult, str[i], Color.White);
				printtradstringRJ(386+11+70, 252+13*mult, str[i+6], Color.White);
			}
		
			//MENU - NEXT!
			DrawRect(208, 355, 334, 387, Color.White);
			printtradstring(219, 365, "next round", new Color(200, 0, 0));
			
			//MENU - QUIT!
			DrawRect(368, 355, 430, 387, Color.White);
			printtradstring(378, 365, "quit", new Color(200, 0, 0));

		}

		private void DrawStats()
		{

			printtradstring(-1, RB, gamename[gamemode-1], Color.White);	

			printtradstring(204, 125, "rounds played", new Color(0, 200, 0));
			printtradstring(204, 150, "completed", new Color(0, 200, 0));
			printtradstring(204, 175, "lost or gave up", new Color(0, 200, 0));			
			
			printtradstring(204, 225, "total score", new Color(0, 200, 0));
			printtradstring(204, 250, "highest game", new Color(0, 200, 0));
			
			printtradstring(204, 300, "highest round", new Color(0, 200, 0));
			printtradstring(204, 325, "lowest round", new Color(0, 200, 0));
			printtradstring(204, 350, "avg round", new Color(0, 200, 0));
			

			String[] str=new String[8];
			str[0]=curPlayerSave.roundsplayed[gamemode-1].ToString();
			str[1]=curPlayerSave.roundswon[gamemode-1].ToString();
			str[2]=(curPlayerSave.roundsplayed[gamemode-1] - 
					curPlayerSave.roundswon[gamemode-1]).ToString();

			str[3]=curPlayerSave.totalscore[gamemode-1].ToString();
			str[4]=curPlayerSave.highestGame[gamemode-1].ToString();

			// With no rounds played, the three per-round stats show dashes, and the average's
			// division by roundsplayed is never reached.
			if( curPlayerSave.roundsplayed[gamemode-1]==0 )
				str[5]=str[6]=str[7]="-----";
			else
			{
				str[5]=curPlayerSave.highest[gamemode-1].ToString();
				str[6]=curPlayerSave.lowest[gamemode-1].ToString();
				// A lowest score of 999999 is shown as dashes instead of the number.
				if( curPlayerSave.lowest[gamemode-1]==999999 )
					str[6]="-----";
				str[7]=(curPlayerSave.totalscore[gamemode-1]/
						curPlayerSave.roundsplayed[gamemode-1]).ToString();
			}
			
	
			if( gamemode==(int)decks.ascendent )
			{
				str[1]="---";
				str[2]="---";
			}

			for( int i=0; i<8;i++ )
			{
				int mult=i;
				// The row multipliers run 0,1,2,4,5,7,8,9, which gives y 125, 150, 175, 225, 250,
				// 300, 325 and 350, matching the labels' gaps.
				if( i>2 )
					mult++;
				if( i>4 )
					mult++;
				printtradstringRJ(386+61, 125+25*mult, str[i], Color.White);
			}
			
			
		}

    }

    /// <summary>
    /// The game modes as CalculateBonus numbers them.
    /// </summary>
    enum decks
    {
        /// <summary>
        /// gamemode holds these values, and the per-mode arrays are indexed with gamemode-1, so
        /// thirteenpile uses index 0.
        /// </summary>
        thirteenpile = 1,
        mirrorball = 2,
        relativity = 3,
        ascendent = 4,
        royalcourtship = 5,
        eliminatria = 6,
        robin = 7,
        amaze = 8
    }
}
