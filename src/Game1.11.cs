/*
 * Rebuilds the on-screen menu for whatever menu id is in whichMenu; that value must be set before
 * SetupMenu is called. The method first wipes the shared menu state (title, help lines, and
 * buttons from index 10 upward). It then fills in the title, button labels and help text for the
 * chosen menu. Next it lays the enabled buttons out on screen, with each size and position taken
 * from its label length. Last, it sets inMenu and calls altInputSetup, so menu input only starts
 * once every button has its final label and position.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using System.Xml.Serialization;

namespace CardArcade6
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private void SetupMenu()
        {
            // numMenuOptions is the count of stacked buttons for list menus; -2 and -3 mark the
            // bottom-row layouts below. If whichMenu matches no case, it stays -1, and the layout
            // step then positions nothing, because the loop bound 10 + (-1) is below its start.
            numMenuOptions = -1;
            curMenuOption = 0;
            menuTitle = "";
            menuHelpLineHeading = "";
            // inOptions is true only for the four settings menus (cases 12 to 15), and it moves
            // their buttons left in the layout step.
            inOptions = false;

            // Help text for list entry k lives at index k of both arrays, so indices 0 to 9 are
            // cleared so that no text from the previous menu shows through.
            for (int i = 0; i < 10; i++)
            {
                menuHelpLineOne[i] = "";
                menuHelpLineTwo[i] = "";
            }
            // Each button is disabled, parked at (-1, -1) with zero size and given an empty label.
            // The layout pass below only touches buttons a menu uses, so any slot a menu skips
            // stays hidden and unclickable.
            for (int i = 10; i < MENU_HOWTOPLAYTHREEPEAKS; i++)           // since there are now more than 5 menu buttons, all should be reset
            {
                button[i].disable();
                button[i].setPositionAndDim(-1, -1, 0, 0);
                button[i].setLabel("");
            }


            // In each case, the button at index 10 + k is paired with menuHelpLineOne[k] (and
            // menuHelpLineTwo[k]), so a list menu must enable its buttons in order from 10 without
            // gaps.
            switch (whichMenu)
            {
                case 10:    //pause menu
                    numMenuOptions = 4;
                    menuTitle = "pause menu";
                    button[10].enable();
                    button[10].setLabel("continue");
                    menuHelpLineOne[0] = "continues the game.";
                    button[11].enable();
                    button[11].setLabel("give up");
                    menuHelpLineOne[1] = "gives up on the current round.";
                    button[12].enable();
                    button[12].setLabel("help & options");
                    menuHelpLineOne[2] = "adjust options or get instructions.";
                    button[13].enable();
                    button[13].setLabel("quit game");
                    menuHelpLineOne[3] = "quits the current game.";
                    menuHelpLineTwo[3] = "(current round will be given up)";
                    break;

                case 11:    //help & options
                    numMenuOptions = 6;
                    menuTitle = "help & options";
                    button[10].enable();
                    button[10].setLabel("game options");
                    menuHelpLineOne[0] = "adjust game-related settings.";
                    button[11].enable();
                    button[11].setLabel("graphic options");
                    menuHelpLineOne[1] = "adjust appearance-related settings.";
                    button[12].enable();
                    button[12].setLabel("audio options");
                    menuHelpLineOne[2] = "adjust audio-related settings.";
                    button[13].enable();
                    button[13].setLabel("control options");
                    menuHelpLineOne[3] = "adjust controller-related settings.";
                    button[14].enable();
                    button[14].setLabel("how to play (text only)");
                    menuHelpLineOne[4] = "see descriptions of how to play.";
                    button[15].enable();
                    button[15].setLabel("back");
                    menuHelpLineOne[5] = "return to the previous menu.";
                    break;

                case 12:    //game options
                    numMenuOptions = 5;
                    inOptions = true;
                    menuTitle = "game options";
                    menuHelpLineHeading = "default settings are shown in green.";
                    // When progmode is 3, only the heading text changes; all five buttons are
                    // still enabled here.
                    if (progmode == 3)
                        menuHelpLineHeading = "these settings cannot be adjusted now.";
                    button[10].enable();
                    button[10].setLabel("time difficulty");
                    menuHelpLineOne[0] = "this determines the time limit for each round.";
                    button[11].enable();
                    button[11].setLabel("bonus score");
                    menuHelpLineOne[1] = "this score awards a bonus round in arcade mode.";
                    button[12].enable();
                    button[12].setLabel("timer");
                    menuHelpLineOne[2] = "if off, no time limits will be present.";
                    button[13].enable();
                    button[13].setLabel("network ranking opt-out");
                    menuHelpLineOne[3] = "if on, network ranking will not be used.";
                    button[14].enable();
                    button[14].setLabel("back");
                    menuHelpLineOne[4] = "return to the previous menu.";
                    break;

                case 13:    //graphic options
                    numMenuOptions = 4;
                    inOptions = true;
                    menuTitle = "graphic options";
                    menuHelpLineHeading = "default settings are shown in green.";
                    button[10].enable();
                    button[10].setLabel("cards");
                    menuHelpLineOne[0] = "choose from high-visibility or high-detail cards.";
                    button[11].enable();
                    button[11].setLabel("card backs");
                    menuHelpLineOne[1] = "choose one of four card backs.";
                    button[12].enable();
                    button[12].setLabel("backgrounds");
                    menuHelpLineOne[2] = "if off, solid color will be used instead.";
                    button[13].enable();
                    button[13].setLabel("back");
                    menuHelpLineOne[3] = "return to the previous menu.";
                    break;

                case 14:    //audio options
                    numMenuOptions = 2;
                    inOptions = true;
                    menuTitle = "audio options";
                    menuHelpLineHeading = "default settings are shown in green.";
                    button[10].enable();
                    button[10].setLabel("sound volume");
                    menuHelpLineOne[0] = "adjusts volume of the sound effects.";
                    button[11].enable();
                    button[11].setLabel("back");
                    menuHelpLineOne[1] = "return to the previous menu.";
                    break;

                case 15:    //control options
                    numMenuOptions = 5;
                    inOptions = true;
                    menuTitle = "control options";
                    // The verbatim string uses doubled quotes, so the heading shows the words
                    // short cut inside quotation marks.
                    menuHelpLineHeading = @"""short cut"" is the recommended control method.";
                    button[10].enable();
                    button[10].setLabel("d-pad (digital)");
                    menuHelpLineOne[0] = "select control method used for the d-pad.";
                    button[11].enable();
                    button[11].setLabel("left stick");
                    menuHelpLineOne[1] = "select control method used for the left stick.";
                    button[12].enable();
                    button[12].setLabel("right stick");
                    menuHelpLineOne[2] = "select control method used for the right stick.";
                    button[13].enable();
                    button[13].setLabel("stock button");
                    menuHelpLineOne[3] = "this button will draw from stock automatically.";
                    menuHelpLineTwo[3] = "(used in three peaks and form-11 only.)";
                    button[14].enable();
                    button[14].setLabel("back");
                    menuHelpLineOne[4] = "return to the previous menu.";
                    break;

                case 16:    // how to play
                    numMenuOptions = 6;
                    menuTitle = "how to play (text only)";
                    menuHelpLineHeading = "for full demos, try \"how to play\" mode.";
                    // Buttons 10 to 14 take their labels from gamename[0] to gamename[4] and get
                    // no help line, so menuHelpLineOne[0] to [4] stay empty from the reset above.
                    // Only "back" at index 15 has help text.
                    for (int i = 0; i < 5; i++)
                    {
                        button[10 + i].enable();
                        button[10 + i].setLabel(gamename[i]);
                    }
                    button[15].enable();
                    button[15].setLabel("back");
                    menuHelpLineOne[5] = "return to the previous menu.";
                    break;

                // Cases 20 to 24 differ only in title; each is a page with one "back" button,
                // which the -2 layout puts at the bottom of the screen.
                case 20:
                    numMenuOptions = -2;
                    menuTitle = "how to play three peaks";
                    button[10].enable();
                    button[10].setLabel("back");
                    break;
                case 21:
                    numMenuOptions = -2;
                    menuTitle = "how to play 5-on-3";
                    button[10].enable();
                    button[10].setLabel("back");
                    break;
                case 22:
                    numMenuOptions = -2;
                    menuTitle = "how to play 21";
                    button[10].enable();
                    button[10].setLabel("back");
                    break;
                case 23:
                    numMenuOptions = -2;
                    menuTitle = "how to play 5x5 poker";
                    button[10].enable();
                    button[10].setLabel("back");
                    break;
                case 24:
                    numMenuOptions = -2;
                    menuTitle = "how to play form-11";
                    button[10].enable();
                    button[10].setLabel("back");
                    break;

                // Case 17 is a six-entry list like case 11, so it gets the same vertical spacing.
                case 17:    //stats menu
                    numMenuOptions = 6;
                    menuTitle = "goals & Extras";
                    button[10].enable();
                    button[10].setLabel("goal board");
                    menuHelpLineOne[0] = "check goals and requirements.";
                    button[11].enable();
                    button[11].setLabel("statistics");
                    menuHelpLineOne[1] = "check personal gameplay statistics.";
                    button[12].enable();
                    button[12].setLabel("local ranking");
                    menuHelpLineOne[2] = "check the top scores set on this xbox 360.";
                    button[13].enable();
                    button[13].setLabel("network ranking");
                    menuHelpLineOne[3] = "check the top scores on xbox live!";
                    button[14].enable();
                    button[14].setLabel("credits");
                    menuHelpLineOne[4] = "view the cardarcade credits.";
                    button[15].enable();
                    button[15].setLabel("back");
                    menuHelpLineOne[5] = "return to the previous menu.";
                    break;

                // The -3 layout puts exit, prev and next in one row at the bottom of the page
                // rather than in a vertical list.
                case 30:
                    numMenuOptions = -3;
                    menuTitle = currentGamertag + "'s statistics";
                    // Without a gamertag, the title would read "'s statistics", so the plain title
                    // is used instead.
                    if (currentGamertag == "")
                        menuTitle = "statistics";
                    button[10].enable();
                    button[10].setLabel("exit");
                    button[11].enable();
                    button[11].setLabel("prev");
                    button[12].enable();
                    button[12].setLabel("next");
                    break;
                case 31:
                    numMenuOptions = -3;
                    menuTitle = "local ranking";
                    button[10].enable();
                    button[10].setLabel("exit");
                    button[11].enable();
                    button[11].setLabel("prev");
                    button[12].enable();
                    button[12].setLabel("next");
                    break;
                case 32:
                    numMenuOptions = -3;
                    menuTitle = "network ranking";
                    button[10].enable();
                    button[10].setLabel("exit");
                    button[11].enable();
                    button[11].setLabel("prev");
                    button[12].enable();
                    button[12].setLabel("next");
                    button[13].enable();
                    button[13].setLabel("up");
                    button[14].enable();
                    button[14].setLabel("down");
                    button[15].enable();
                    button[15].setLabel("top");
                    // The button slot used for "me" is indexed by the constant MENU_HOWTOPLAY, so
                    // this menu uses one more button than the 10 to 15 block.
                    button[MENU_HOWTOPLAY].enable();
                    button[MENU_HOWTOPLAY].setLabel("me");
                    // The scroll position is reset every time this menu opens. A rank of 0 or
                    // 10000 leaves it at 0.
                    networkRankingAt = 0;
                    if (mynetworkrank != 0 && mynetworkrank != 10000)
                    {
                        networkRankingAt = mynetworkrank - 10;      //put player in the center on first try
                        // Clamping stops the view starting before the first entry. For example,
                        // rank 25 gives 15, while rank 4 gives -6, which becomes 0.
                        if (networkRankingAt < 0)
                            networkRankingAt = 0;
                    }
                    break;

                case 33:
                    numMenuOptions = -3;
                    menuTitle = "goal board";
                    button[10].enable();
                    button[10].setLabel("exit");
                    button[11].enable();
                    button[11].setLabel("prev");
                    button[12].enable();
                    button[12].setLabel("next");
                    break;
                case 34:
                    numMenuOptions = -2;
                    menuTitle = "credits";
                    button[10].enable();
                    button[10].setLabel("back");
                    break;
                case 35:
                    numMenuOptions = -3;
                    menuTitle = "how about some more?";
                    button[10].enable();
                    button[10].setLabel("back");
                    button[11].enable();
                    button[11].setLabel("buy full game");
                    button[12].enable();
                    button[12].setLabel("quit");
                    break;
            }


            // The list is centred on y = 220, since the middle of n rows spaced 55 apart lies 27.5
            // * (n - 1) below the first. For n = 4, the first row is at (int)137.5 = 137, and the
            // rows fall at 137, 192, 247 and 302. For n = 6, the rows run from 82 to 357.
            int optionFirstVertical = (int)(220 - 27.5f * (numMenuOptions - 1));
            // Pages with a bottom row ignore the list formula and use a fixed top at 82, so the
            // row sits at 82 + 330 = 412.
            if (numMenuOptions == -2 || numMenuOptions == -3)
                optionFirstVertical = 82;
            int optionAtHorizontal = 300;
            // Settings menus anchor their buttons at x = 200 instead of 300.
            if (inOptions)
                optionAtHorizontal = 200;
            // A button is x = anchor - 5 * len and 40 + 10 * len wide, so its centre is always
            // anchor + 20, whatever the label length. For example, "continue" (8 letters) at
            // anchor 300 gets x = 260 and width 120, centred at 320. All buttons are 45 high and
            // 55 apart.
            if (numMenuOptions != -2 && numMenuOptions != -3)
                for (int i = 10; i < 10 + numMenuOptions; i++)
                    button[i].setPositionAndDim(optionAtHorizontal - 5 * button[i].returnLabel().Length, optionFirstVertical + 55 * (i - 10), 40 + 10 * button[i].returnLabel().Length, 45);
            else
            {
                // Button 10 sits centred at anchor + 20 on the bottom row. For -2 pages it is the
                // only button.
                button[10].setPositionAndDim(optionAtHorizontal - 5 * button[10].returnLabel().Length, optionFirstVertical + 330, 40 + 10 * button[10].returnLabel().Length, 45);
                if (numMenuOptions == -3)
                {
                    if (whichMenu != MENU_ADVERTISEMENT)
                    {
                        // Buttons 11 and 12 are centred 90 pixels left and right of button 10.
                        // With anchor 300 and the labels exit, prev and next, the centres are 230,
                        // 320 and 410.
                        button[11].setPositionAndDim(optionAtHorizontal - 5 * button[11].returnLabel().Length - 90, optionFirstVertical + 330, 40 + 10 * button[11].returnLabel().Length, 45);
                        button[12].setPositionAndDim(optionAtHorizontal - 5 * button[12].returnLabel().Length + 90, optionFirstVertical + 330, 40 + 10 * button[12].returnLabel().Length, 45);
                    }
                    else
                    {
                        // For the MENU_ADVERTISEMENT menu, button 10 is set again, overwriting its
                        // position from the line above. The three centres become anchor + 65,
                        // anchor - 70 and anchor + 155, because the offsets are +45, -90 and +135.
                        button[10].setPositionAndDim(optionAtHorizontal - 5 * button[10].returnLabel().Length + 45, optionFirstVertical + 330, 40 + 10 * button[10].returnLabel().Length, 45);
                        button[11].setPositionAndDim(optionAtHorizontal - 5 * button[11].returnLabel().Length - 90, optionFirstVertical + 330, 40 + 10 * button[11].returnLabel().Length, 45);
                        button[12].setPositionAndDim(optionAtHorizontal - 5 * button[12].returnLabel().Length + 135, optionFirstVertical + 330, 40 + 10 * button[12].returnLabel().Length, 45);
                    }
                }
            }
            // This runs after the general layout, so it overrides the bottom-row positions it sets
            // for buttons 13, 14, 15 and the "me" slot. They become four smaller 30-high buttons
            // in two stacked pairs on either side of the row.
            if (whichMenu == MENU_NETWORKRANKING)
            {
                // x is computed from the label length of button 14 and the width from the label
                // length of button 11, not from each button's own label. With "down" and "prev" (4
                // letters each) and anchor 300, the left pair sits at x = 106 and the right pair
                // at x = 460. Each is 75 wide, at y = 398 for the upper button and y = 438 for the
                // lower.
                button[13].setPositionAndDim(optionAtHorizontal - 5 * button[14].returnLabel().Length - 174, optionFirstVertical + 330 - 14, 35 + 10 * button[11].returnLabel().Length, 30);
                button[14].setPositionAndDim(optionAtHorizontal - 5 * button[14].returnLabel().Length - 174, optionFirstVertical + 330 + 26, 35 + 10 * button[11].returnLabel().Length, 30);
                button[15].setPositionAndDim(optionAtHorizontal - 5 * button[14].returnLabel().Length + 180, optionFirstVertical + 330 - 14, 35 + 10 * button[11].returnLabel().Length, 30);
                button[MENU_HOWTOPLAY].setPositionAndDim(optionAtHorizontal - 5 * button[14].returnLabel().Length + 180, optionFirstVertical + 330 + 26, 35 + 10 * button[11].returnLabel().Length, 30);
            }

            inMenu = true;                                   // activates user input on menu screen
            // Called only after every label and position above is final.
            altInputSetup();
        }
    }
}
