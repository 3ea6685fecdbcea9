/*
 * Draws the active menu screen from shared Game1 state. It sizes a black box with a white outline
 * from numMenuOptions, then prints the title and draws the option buttons, which are stored from
 * index 10 upward. The mouse position decides which option is highlighted and which two help lines
 * appear under the buttons. When inOptions is set, the current settings from curPlayerSave are
 * printed beside the buttons. Other whichMenu values draw fixed text pages or call DrawRanking,
 * DrawStats or DrawNetworkRanking. Drawing also changes state: hovering sets curMenuOption and
 * enables or disables buttons, and the network ranking page recomputes networkNoSyncYet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace CardArcade6
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs on every draw of a menu screen, so each hover check and flag update below happens
        /// again each frame. Later draw calls paint over earlier ones, so the box comes first and
        /// the text and buttons land on top of it.
        /// </summary>
        private void DrawMenu()
        {
            // Half of the extra box height needed beyond a one-option menu, at 27.5 pixels per
            // added option (one 55-pixel button row split above and below). With 3 options, 27.5 *
            // 2 = 55, so the box grows 55 pixels up and 55 down. With 1 option it is 0. With 0
            // options the cast truncates -27.5 to -27 and the box shrinks.
            int heightOver2 = (int)(27.5f * ((float)numMenuOptions - 1.0f));
            // The negative counts -2 and -3 mark menus that draw fixed buttons further down
            // instead of using the option loop. The formula would give -82 or -110 for them, so a
            // fixed 138 replaces it.
            if (numMenuOptions == -2 || numMenuOptions == -3)
            {
                heightOver2 = 138;
            }
            // Default left edge and width of the box. Options screens use a wider box so the
            // values printed at x=375 fit inside it.
            int mBoxX = 92;
            int mBoxWidth = 458;

            if (inOptions)
            {
                mBoxX = 50;
                mBoxWidth = 542;
            }
            // mini-menus:
            FillSolidRect(mBoxX, (151 - heightOver2), mBoxWidth, (189 + heightOver2 * 2), Color.Black, true);
            // DrawRect is passed right and bottom coordinates here, not a width and height. The
            // outline runs from mBoxX-1 to mBoxX+mBoxWidth and from 150-h to 340+h, one pixel
            // outside the filled area on each side.
            DrawRect(mBoxX - 1, (150 - heightOver2), mBoxX + mBoxWidth, (340 + heightOver2), Color.White);
            printtradstring(-1, (175 - heightOver2), menuTitle, Color.White);

            // Empty unless the mouse is over an option, or unless the -2 and -3 menus set them
            // below. An empty string is still printed, which simply draws nothing.
            string texta = "";
            string textb = "";


            // Button slots 10 to 10+numMenuOptions-1 hold the options of the current menu. For the
            // negative counts -2 and -3 the condition fails at once, so the loop draws nothing.
            for (int cnt = 10; cnt < 10 + numMenuOptions; cnt++)
            {
                int mouseX = (int)mousePosition.X;
                int mouseY = (int)mousePosition.Y;
                // Hit test with the left and top edges inside and the right and bottom edges
                // outside, so a point on the shared edge of two adjacent buttons belongs to only
                // one of them. If buttons overlap, the later index wins, because it runs last and
                // overwrites curMenuOption.
                if (mouseX >= button[cnt].returnX() && mouseX < button[cnt].returnX() + button[cnt].returnWidth() &&
                    mouseY >= button[cnt].returnY() && mouseY < button[cnt].returnY() + button[cnt].returnHeight())
                {
                    // Maps the button slot back to a zero-based option index. The help arrays must
                    // have at least numMenuOptions entries.
                    curMenuOption = cnt - 10;
                    texta = menuHelpLineOne[curMenuOption];
                    textb = menuHelpLineTwo[curMenuOption];
                    // Only the hovered button is enabled and every other option button is
                    // disabled, which makes the hovered one stand out when it is drawn. When the
                    // mouse leaves all buttons, nothing here runs, so the last hovered button
                    // stays enabled while the help text goes blank.
                    for (int cnt2 = 10; cnt2 < 10 + numMenuOptions; cnt2++)
                    {
                        if (cnt != cnt2)
                        {
                            button[cnt2].disable();
                        }
                        else
                        {
                            button[cnt2].enable();
                        }
                    }
                }
                // Each option button is drawn after the enable pass for that iteration. A button
                // with a lower index has already been drawn this frame before a later button's
                // hover can disable it, so its new state shows from the next frame.
                DrawButton(cnt);
            }

            // A -2 menu shows a single fixed button in slot 10 and always shows the first help
            // pair, whatever the mouse does.
            if (numMenuOptions == -2)
            {

                DrawButton(10);
                texta = menuHelpLineOne[0];
                textb = menuHelpLineTwo[0];
            }

            // A -3 menu shows three fixed buttons in slots 10 to 12. It also pins the help text to
            // the first pair.
            if (numMenuOptions == -3)
            {
                DrawButton(10);
                DrawButton(11);
                DrawButton(12);
                texta = menuHelpLineOne[0];
                textb = menuHelpLineTwo[0];
            }
            // The network ranking screen draws extra buttons on top of its regular option buttons,
            // whatever numMenuOptions is.
            if (whichMenu == MENU_NETWORKRANKING)
            {
                DrawButton(13);
                DrawButton(14);
                DrawButton(15);
                
                DrawButton(MENU_HOWTOPLAY);
                    
                
            }
            // A heading line is printed only when one is set. It sits 15 pixels above the two help
            // lines, and all three follow the lower edge of the box through heightOver2.
            if (menuHelpLineHeading != "")
            {
                printtradstring(-1, (275 + heightOver2), menuHelpLineHeading, Color.White);
            }
            printtradstring(-1, (290 + heightOver2), texta, Color.White);
            printtradstring(-1, (305 + heightOver2), textb, Color.White);

            // Options screens print each setting's current value at x=375, next to its button.
            // Green marks the value that matches the default, and white marks any other value.
            if (inOptions)
            {
                // Top row position for the values. For 4 options, 238 - 27.5 * 3 = 155.5, which
                // truncates to 155. Later rows add 55 each, the same spacing as the buttons, so
                // each value lines up with its option.
                int vertadj = (int)(238 - 27.5f * ((float)numMenuOptions - 1.0f));
                string thingtoprint = "";
                Color thecolor = Color.White;

                switch (whichMenu)
                {
                    // Gameplay settings, in four rows: time difficulty, bonus amount, timer and
                    // the network ranking mode.
                    case 12:
                        {
                            // The raw number is always printed. A label is added only for levels 1
                            // to 8, so any other value shows as the bare number.
                            thingtoprint = curPlayerSave.timedifficulty.ToString();
                            if (curPlayerSave.timedifficulty == 1)
                            {
                                thingtoprint += " (EASIEST)";
                            }
                            if (curPlayerSave.timedifficulty == 2)
                            {
                                thingtoprint += " (VERY EASY)";
                            }
                            if (curPlayerSave.timedifficulty == 3)
                            {
                                thingtoprint += " (EASY)";
                            }
                            if (curPlayerSave.timedifficulty == 4)
                            {
                                thingtoprint += " (NORMAL)";
                            }
                            if (curPlayerSave.timedifficulty == 5)
                            {
                                thingtoprint += " (DIFFICULT)";
                            }
                            if (curPlayerSave.timedifficulty == 6)
                            {
                                thingtoprint += " (HARD)";
                            }
                            if (curPlayerSave.timedifficulty == 7)
                            {
                                thingtoprint += " (VERY HARD)";
                            }
                            if (curPlayerSave.timedifficulty == 8)
                            {
                                thingtoprint += " (LIGHTNING)";
                            }


                            // default value:
                            if (curPlayerSave.timedifficulty == 4)
                            {
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj, thingtoprint, thecolor);
                            // The bonus value prints as a plain number. 80000 is the value drawn
                            // in green.
                            thingtoprint = curPlayerSave.bonusset.ToString();

                            if (curPlayerSave.bonusset == 80000)
                            {
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj + 55, thingtoprint, thecolor);

                            if (curPlayerSave.timerset)
                            {
                                thingtoprint = "on";
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thingtoprint = "off";
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj + 110, thingtoprint, thecolor);
                            // The word printed and its colour both come from IRmode, with green
                            // when the flag is true.
                            if (curPlayerSave.IRmode)
                            {
                                thingtoprint = "off";
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thingtoprint = "on";
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj + 165, thingtoprint, thecolor);
                    
                        }
                        break;
                    // Card display settings: card type, card back number and backgrounds on or
                    // off. Sample cards are drawn beside the first two rows.
                    case 13:
                        {
                            if (curPlayerSave.useHiResCards)
                            {
                                thingtoprint = "type 2";
                                thecolor = Color.White;
                            }
                            else
                            {
                                thingtoprint = "type 1";
                                thecolor = Color.Green;
                            }
                            printtradstring(375, vertadj, thingtoprint, thecolor);
                            // Two sample cards are drawn 25 pixels above the row, at x=460 and
                            // x=515.
                            DrawCard(460, vertadj - 25, MENU_HOWTOPLAY5ON3);
                            DrawCard(515, vertadj - 25, 51);
                            // The card back is stored from zero and shown from one, so cardback 0
                            // displays as "1" and is the green case.
                            thingtoprint = (curPlayerSave.cardback + 1).ToString();
                            if (curPlayerSave.cardback == 0)
                            {
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj + 55, thingtoprint, thecolor);
                            // Passing -1 as the card draws a card back. It sits beside the card
                            // back number.
                            DrawCard(400, vertadj + 30, -1);

                            if (curPlayerSave.useBackgrounds)
                            {
                                thingtoprint = "on";
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thingtoprint = "off";
                                thecolor = Color.White;
                            }
                            
                            printtradstring(375, vertadj + 110, thingtoprint, thecolor);

                        }
                        break;
                    // Sound settings. The volume is shown as a truncated percentage, for example
                    // 0.75 gives "75%" and 0.333 gives "33%". Any value of 1.0 or more turns
                    // green.
                    case 14:
                        {
                            thingtoprint = ((int)(100 * curPlayerSave.soundVolume)).ToString() + "%";
                            if (curPlayerSave.soundVolume >= 1.0f)
                            {
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj, thingtoprint, thecolor);
                        }
                        break;

                    // Controller settings: one row for each of the digital pad, the left stick and
                    // the right stick, then the shortcut button.
                    case 15:
                        {
                            if (curPlayerSave.altInputDigital)
                            {
                                thingtoprint = "short cut";
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thingtoprint = "manual control";
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj, thingtoprint, thecolor);
                            if (curPlayerSave.altInputLStick)
                            {
                                thingtoprint = "short cut";
                                thecolor = Color.Green;
                            }
                            else
                            {
                                thingtoprint = "manual control";
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj + 55, thingtoprint, thecolor);
                            // The green and white colours are paired with the words the other way
                            // round from the two rows above, so here "manual control" is the green
                            // case.
                            if (curPlayerSave.altInputRStick)
                            {
                                thingtoprint = "short cut";
                                thecolor = Color.White;
                            }
                            else
                            {
                                thingtoprint = "manual control";
                                thecolor = Color.Green;
                            }
                            printtradstring(375, vertadj + 110, thingtoprint, thecolor);
                            // Only the RB, LB and Y constants get names. Any other stored value
                            // prints as "None", and RB is the green case.
                            if (curPlayerSave.shortcutButton == RB)
                            {
                                thingtoprint = "RB";
                                thecolor = Color.Green;
                            }
                            else if (curPlayerSave.shortcutButton == LB)
                            {
                                thingtoprint = "LB";
                                thecolor = Color.White;
                            }
                            else if (curPlayerSave.shortcutButton == Y)
                            {
                                thingtoprint = "Y";
                                thecolor = Color.White;
                            }
                            else
                            {
                                thingtoprint = "None";
                                thecolor = Color.White;
                            }
                            printtradstring(375, vertadj + 165, thingtoprint, thecolor);
                        }
                        break;
                }
            }
            // How-to-play pages: fixed lines printed at set y positions, with 30-pixel gaps
            // between paragraphs and 15 pixels between lines within one.
            if (whichMenu == MENU_HOWTOPLAYTHREEPEAKS)
            {
                
                    printtradstring(-1, NETWORK_IDLE, "take all cards from the playfield", Color.White);
                    printtradstring(-1, 115, "to win the round.", Color.White);
                    printtradstring(-1, 145, "the current card in play is shown", Color.White);
                    printtradstring(-1, 160, "to the right of the stock pile.", Color.White);
                    printtradstring(-1, 190, "cards with values one higher or one lower", Color.White);
                    printtradstring(-1, 205, "than the current card may be taken from", Color.White);
                    printtradstring(-1, 220, "the playfield. click a card to take it.", Color.White);
                    printtradstring(-1, 250, "if you have no moves, click the stock", Color.White);
                    printtradstring(-1, 265, "pile to draw a new current card.", Color.White);
                    printtradstring(-1, 295, "you lose if you run out of moves and", Color.White);
                    printtradstring(-1, 310, "the stock pile is empty.", Color.White); 
                
            }
            // Rules text for the card-placement scoring game. The y positions run down to 355,
            // lower than the other pages.
            if (whichMenu == MENU_HOWTOPLAY5ON3)
            {
                    printtradstring(-1, NETWORK_IDLE, "strategically place cards to score", Color.White);
                    printtradstring(-1, 115, "as many points as possible.", Color.White);
                    printtradstring(-1, 145, "click a card in the lower row to select", Color.White);
                    printtradstring(-1, 160, "it. click a spot in the upper row to", Color.White);
                    printtradstring(-1, 175, "place a selected card.", Color.White);
                    printtradstring(-1, 205, "you may place cards on empty spots, or", Color.White);
                    printtradstring(-1, 220, "on cards of the same suit or rank", Color.White);
                    printtradstring(-1, 235, "as the selected card.", Color.White);
                    printtradstring(-1, 265, "matching suit scores the displayed", Color.White);
                    printtradstring(-1, 280, "points. matching rank increases the", Color.White);
                    printtradstring(-1, 295, "spot's point value.", Color.White);
                    printtradstring(-1, 325, "you earn a bonus when all cards have", Color.White);
                    printtradstring(-1, 340, "been played. the round ends early", Color.White);
                    printtradstring(-1, 355, "if you run out of moves.", Color.White);
                
            }
            // Rules text for the game of building 21-point piles.
            if (whichMenu == MENU_HOWTOPLAY21)
            {
                    printtradstring(-1, NETWORK_IDLE, "earn a high score by completing as many", Color.White);
                    printtradstring(-1, 115, "piles worth 21 points as possible.", Color.White);
                    printtradstring(-1, 145, "number cards are worth points equal to", Color.White);
                    printtradstring(-1, 160, "their number. J, Q and K are worth 10.", Color.White);
                    printtradstring(-1, 175, "A is worth either 1 or 11.", Color.White);
                    printtradstring(-1, 205, "click the add button above a pile to", Color.White);
                    printtradstring(-1, 220, "add the displayed card to that pile.", Color.White);
                    printtradstring(-1, 250, "if the pile's value exceeds 21,", Color.White);
                    printtradstring(-1, 265, "that pile is 'busted' and can't be", Color.White);
                    printtradstring(-1, 280, "used for the rest of the round.", Color.White);
                    printtradstring(-1, 310, "you earn a bonus when all cards have", Color.White);
                    printtradstring(-1, 325, "been played. the round ends early", Color.White);
                    printtradstring(-1, 340, "if you bust all four piles.", Color.White); 
                
            }
            // Rules text for the 5x5 poker grid. The last paragraph reaches y=370, the lowest on
            // any of these pages.
            if (whichMenu == MENU_HOWTOPLAY5X5POKER)
            {
                
                    printtradstring(-1, NETWORK_IDLE, "score as many points as possible by", Color.White);
                    printtradstring(-1, 115, "placing cards to form winning", Color.White);
                    printtradstring(-1, 130, "poker hands.", Color.White);
                    printtradstring(-1, 160, "click a spot to place the next", Color.White);
                    printtradstring(-1, 175, "card there. you may form poker hands", Color.White);
                    printtradstring(-1, 190, "horizontally or vertically.", Color.White);
                    printtradstring(-1, 220, "you may skip up to three cards by", Color.White);
                    printtradstring(-1, 235, "clicking the skip button. unused", Color.White);
                    printtradstring(-1, 250, "skips are worth bonus points.", Color.White);
                    printtradstring(-1, 280, "you can also click an already-placed", Color.White);
                    printtradstring(-1, 295, "card to replace it. this will use", Color.White);
                    printtradstring(-1, 310, "one of your skips.", Color.White);
                    printtradstring(-1, 340, "if you have filled all 25 spots and", Color.White);
                    printtradstring(-1, 355, "don't wish to replace any cards,", Color.White);
                    printtradstring(-1, 370, "click \"end\" to finish the round.", Color.White);
                
            }
            // Rules text for removing groups worth 11 points.
            if (whichMenu == MENU_HOWTOPLAYFORM11)
            {
                    printtradstring(-1, NETWORK_IDLE, "take all cards from the playfield", Color.White);
                    printtradstring(-1, 115, "to win the round.", Color.White);
                    printtradstring(-1, 145, "you can only remove cards from the", Color.White);
                    printtradstring(-1, 160, "playfield in groups worth 11 points.", Color.White);
                    printtradstring(-1, 190, "click a card to select it.  when you", Color.White);
                    printtradstring(-1, 205, "have selected a group worth 11", Color.White);
                    printtradstring(-1, 220, "points, it will disappear.", Color.White);
                    printtradstring(-1, 250, "if you can't form a group worth 11,", Color.White);
                    printtradstring(-1, 265, "click the stock pile to reveal", Color.White);
                    printtradstring(-1, 280, "another card.", Color.White);
                    printtradstring(-1, 310, "you lose if you run out of moves and", Color.White);
                    printtradstring(-1, 325, "the stock pile is empty.", Color.White); 
                
            }
            // Advertisement page, drawn as fixed lines in the same layout as the rules pages.
            if (whichMenu == MENU_ADVERTISEMENT)
            {
                   
                    printtradstring(-1, NETWORK_IDLE, "for just 240 microsoft points,", Color.White);
                    printtradstring(-1, 115, "get addicted to cardarcade!", Color.White);
                    printtradstring(-1, 145, "five great games!", Color.White);
                    printtradstring(-1, 160, "four game modes!", Color.White);
                    printtradstring(-1, 175, "full statistics and ranking features!", Color.White);
                    printtradstring(-1, 205, "can you complete all 14 goals on", Color.White);
                    printtradstring(-1, 220, "the goal board?  go for score", Color.White);
                    printtradstring(-1, 235, "targets on all five games too!", Color.White);
                    printtradstring(-1, 265, "network ranking allows you to take", Color.White);
                    printtradstring(-1, 280, "on the world and go for #1!", Color.White);
                    printtradstring(-1, 295, "(xbox live gold required)", Color.White);
                    printtradstring(-1, 325, "hours of fun, for cheap!", Color.White);
                    printtradstring(-1, 340, "buy the full version now!", Color.White);
                
            }
            // The local ranking table is drawn entirely by DrawRanking.
            if (whichMenu == MENU_LOCALRANKING)
            {
                DrawRanking();
            }
            // Credits page. Section headings are in red and the entries under them are in white.
            if (whichMenu == MENU_CREDITS)
            {
                printtradstring(-1, 85, "\"cardarcade\"", Color.Red);
                printtradstring(-1, 115, "design, programming, artwork,", Color.White);
                printtradstring(-1, 130, "photography and testing by", Color.White);
                printtradstring(-1, 145, "jordan blake.", Color.White);
                printtradstring(-1, 175, "special thanks:", Color.Red);
                printtradstring(-1, 205, "casey north", Color.White);
                printtradstring(-1, 220, "the playtest club", Color.White);
                printtradstring(-1, 235, "all xna staff and developers", Color.White);
                printtradstring(-1, 250, "my family", Color.White);
                printtradstring(-1, 265, "and", Color.Red);
                printtradstring(-1, 280, "robin grey", Color.White);
                printtradstring(-1, 310, "hopefully this added some", Color.White);
                printtradstring(-1, 325, "fun to your day!", Color.White);
                printtradstring(-1, 355, "for more exciting games, visit", Color.White);
                printtradstring(-1, 370, "www.games.example", Color.Red);
            }
            // networkNoSyncYet is rebuilt on every draw. It becomes false if any of the 5 games
            // has more than one normal entry or more than one challenge entry, so a single entry
            // per table still counts as not yet synced.
            if (whichMenu == MENU_NETWORKRANKING)
            {
                networkNoSyncYet = true;
                for (int i = 0; i < 5; i++)
                {
                    if (nhs.numberOfEntries[i] > 1)
                    {
                        networkNoSyncYet = false;
                    }
                    if (nhs.numberOfChallengeEntries[i] > 1)
                    {
                        networkNoSyncYet = false;
                    }
                }
                // The ranking table is drawn only when all four conditions hold. Otherwise a
                // two-line explanation is printed in its place.
                if (curPlayerSave.IRmode && IRcapable && !networkNoSyncYet && !trialMode)
                {
                    DrawNetworkRanking(networkRankingAt);
                }
                else
                {
                    // The later checks overwrite earlier ones, so the reasons take priority in
                    // this order: trial mode, then opted out, then not capable, then the default
                    // message about waiting for a connection.
                    string tmpwrdz = "ranking will be displayed here after";
                    if (!IRcapable)
                    {
                        tmpwrdz = "live gold members only...sorry!";
                    }
                    if (!curPlayerSave.IRmode)
                    {
                        tmpwrdz = "you have opted out of network ranking.";
                    }
                    if (trialMode)
                    {
                        tmpwrdz = "not available in trial mode.";
                    }
                    printtradstring(-1, 225, tmpwrdz, Color.White);
                    // The second line follows the same order of overwrites as the first, so the
                    // two lines always describe the same reason.
                    tmpwrdz = "connection with another player.";
                    if (!IRcapable)
                    {
                        tmpwrdz = "please join xbox live gold now!";
                    }
                    if (!curPlayerSave.IRmode)
                    {
                        tmpwrdz = "go to the options menu to adjust.";
                    }
                    if (trialMode)
                    {
                        tmpwrdz = "please purchase the full game!";
                    }
                    printtradstring(-1, 245, tmpwrdz, Color.White);
                }
            }
            // The statistics page is drawn entirely by DrawStats.
            if (whichMenu == MENU_STATISTICS)
            {
                DrawStats();
            }

            // gamemode 1 to 5 selects a game and its name from gamename. 6 is the page for extra
            // goals. Each page shows two goals at indices 2*(gamemode-1) and the next one, so
            // gamemode 3 shows goals 4 and 5.
            if (whichMenu == MENU_GOALBOARD)
            {
                if (gamemode != 6)
                {
                    printtradstring(-1, 60, gamename[gamemode - 1], Color.White);
                }
                else
                {
                    printtradstring(-1, 60, "extra goals", Color.White);
                }
                Color whichcolor;
                string textToPut;
                // Completed goals are shown in green and labelled complete. Any other goal is
                // shown in red and labelled locked.
                if (curPlayerSave.goalsUnlocked[2 * (gamemode - 1)])
                {
                    whichcolor = new Color(0, 200, 0);
                    textToPut = "complete!";
                }
                else
                {
                    whichcolor = new Color(200, 0, 0);
                    textToPut = "locked";
                }
                printtradstring(-1, 100, "\"" + goalNames[2 * (gamemode - 1)] + "\" - " + textToPut, whichcolor);
                printtradstring(-1, 120, goalDescriptionOne[2 * (gamemode - 1)], Color.White);
                printtradstring(-1, 135, goalDescriptionTwo[2 * (gamemode - 1)], Color.White);
                if (curPlayerSave.goalsUnlocked[2 * (gamemode - 1) + 1])
                {
                    whichcolor = new Color(0, 200, 0);
                    textToPut = "complete!";
                }
                else
                {
                    whichcolor = new Color(200, 0, 0);
                    textToPut = "locked";
                }
                printtradstring(-1, 175, "\"" + goalNames[2 * (gamemode - 1) + 1] + "\" - " + textToPut, whichcolor);
                printtradstring(-1, 195, goalDescriptionOne[2 * (gamemode - 1) + 1], Color.White);
                printtradstring(-1, 210, goalDescriptionTwo[2 * (gamemode - 1) + 1], Color.White);
                // Score targets are shown only for the five games, because page 6 has no best
                // score.
                if (gamemode != 6)
                {
                    printtradstring(-1, 255, "score targets", Color.White);

                    // Column 0 of goalScoreTargets is the gold target, column 1 silver and column
                    // 2 bronze. A medal lights up in its colour only when the best score is
                    // strictly above the target, so a best of 5000 against a target of 5000 stays
                    // grey.
                    if (curPlayerSave.highestGame[gamemode - 1] > goalScoreTargets[gamemode - 1, 0])
                    {
                        whichcolor = new Color(200, 200, 0);
                    }
                    else
                    {
                        whichcolor = new Color(64, 64, 64);
                    }
                    printtradstring(-1, 295, "gold: " + goalScoreTargets[gamemode - 1, 0].ToString(), whichcolor);
                    if (curPlayerSave.highestGame[gamemode - 1] > goalScoreTargets[gamemode - 1, 1])
                    {
                        whichcolor = new Color(192, 192, 192);
                    }
                    else
                    {
                        whichcolor = new Color(64, 64, 64);
                    }
                    printtradstring(-1, 310, "silver: " + goalScoreTargets[gamemode - 1, 1].ToString(), whichcolor);
                    if (curPlayerSave.highestGame[gamemode - 1] > goalScoreTargets[gamemode - 1, 2])
                    {
                        whichcolor = new Color(224, 128, 64);
                    }
                    else
                    {
                        whichcolor = new Color(64, 64, 64);
                    }
                    printtradstring(-1, 325, "bronze: " + goalScoreTargets[gamemode - 1, 2].ToString(), whichcolor);
                    // The player's best score for this game is printed below the three targets so
                    // it can be compared with them.
                    printtradstring(-1, 355, "your best: " + curPlayerSave.highestGame[gamemode - 1].ToString(), Color.White);
                } 
            }
        }
    }
}
