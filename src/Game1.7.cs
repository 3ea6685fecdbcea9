/*
 * Applies one click to the card game chosen by gamemode, with whatclickedon giving the kind of
 * target and whichclickedon its index. Modes 1 to 5 each have a branch, and modes 6, 7 and 8 reuse
 * the branches of modes 1, 2 and 3 with small differences. Each branch moves card numbers between
 * the slot, pile, stock and deck objects. It adds to score1 and currun, queues vanishing-card
 * animations and a score popup, and plays cues when curPlayerSave.sound is set. It then decides
 * whether the round is complete or stuck by writing endround. A shared tail updates highscore,
 * settles deferred endings, and for any nonzero endround switches progmode to 4 and calls
 * EndRound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CardArcade6
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Every branch reads the same shared fields (slot, pile, stock, button, currun, score1,
        /// endround), so a change in one mode's use of a slot index can affect what the shared tail
        /// sees.
        /// </summary>
        private void ProcessInput(GameTime gameTime)
        {
            // Operator precedence makes this gamemode == 1 || (gamemode == 6 && cardsleft == 0),
            // so mode 6 runs this branch only once cardsleft is zero, while mode 1 runs it on
            // every call.
            if (gamemode == 1 || gamemode == 6 && cardsleft == 0)
            {
                // A stock click replaces the current card, which is kept in slot MENU_STATISTICS,
                // with the next stock card. It also breaks the run: currun goes back to 0, and
                // lastmove becomes -1 because no tableau slot was involved.
                if (whatclickedon == 3 && !stock.isEmpty())
                {
                    if (curPlayerSave.sound)
                    {
                        effectssoundbank.PlayCue("stock");
                    }

                    // lastcurrent keeps the card being covered, so the stuck check below can test
                    // whether that earlier card would still have allowed a play.
                    lastcurrent = slot[MENU_STATISTICS].whatCard();
                    slot[MENU_STATISTICS].newCard(stock.nextCard());
                    currun = 0;
                    lastmove = -1;
                }

                // Only tableau slots 0 to 29 that hold a card and aren't flipped can be played;
                // flipped means still face down, since the uncovering loop below calls faceUp() on
                // slots whose isFlipped() is true.
                if (whatclickedon == 1 && whichclickedon >= 0 && whichclickedon <= 29 && !slot[whichclickedon].isEmpty() && !(slot[whichclickedon].isFlipped()))
                {
                    // The rank must differ by exactly one from the current card's rank, and ranks
                    // 12 and 0 also count as neighbours, so the sequence wraps. Example: a current
                    // rank 0 accepts ranks 1 and 12, and a current rank 12 accepts 11 and 0. Both
                    // stuck checks below repeat this test, so a change here must be copied there.
                    if (slot[whichclickedon].whatRank() == slot[MENU_STATISTICS].whatRank() + 1 || slot[whichclickedon].whatRank() == slot[MENU_STATISTICS].whatRank() - 1 || (slot[whichclickedon].whatRank() == 12 && slot[MENU_STATISTICS].whatRank() == 0 || slot[whichclickedon].whatRank() == 0 && slot[MENU_STATISTICS].whatRank() == 12))
                    {
                        lastcurrent = slot[MENU_STATISTICS].whatCard();
                        // The played card becomes the new current card, its tableau slot is
                        // emptied with -1, and lastmove records which slot it left.
                        slot[MENU_STATISTICS].newCard(slot[whichclickedon].whatCard());
                        slot[whichclickedon].newCard(-1);
                        lastmove = whichclickedon;
                        // Slots 9, 19 and 29 are the last slot of each group of ten, opened only
                        // after slots 7 and 8 of that group are gone, so they take the tower cue
                        // instead of the run cue.
                        if (whichclickedon != 9 && whichclickedon != 19 && whichclickedon != 29)
                        {
                            if (curPlayerSave.sound)
                            {
                                // The run cue rises with the run length: currun 0 plays card1,
                                // currun 1 plays card2, and any run above 8 stays on card10.
                                if (currun == 0)
                                {
                                    effectssoundbank.PlayCue("card1");
                                }

                                if (currun == 1)
                                {
                                    effectssoundbank.PlayCue("card2");
                                }

                                if (currun == 2)
                                {
                                    effectssoundbank.PlayCue("card3");
                                }

                                if (currun == 3)
                                {
                                    effectssoundbank.PlayCue("card4");
                                }

                                if (currun == 4)
                                {
                                    effectssoundbank.PlayCue("card5");
                                }

                                if (currun == 5)
                                {
                                    effectssoundbank.PlayCue("card6");
                                }

                                if (currun == 6)
                                {
                                    effectssoundbank.PlayCue("card7");
                                }

                                if (currun == 7)
                                {
                                    effectssoundbank.PlayCue("card8");
                                }

                                if (currun == 8)
                                {
                                    effectssoundbank.PlayCue("card9");
                                }

                                if (currun > 8)
                                {
                                    effectssoundbank.PlayCue("card10");
                                }
                            }
                        }
                        else if (towersclear < 2 && curPlayerSave.sound)
                        {
                            // This test reads towersclear before the increment below, so only the
                            // first two cleared towers play the tower cue; a third plays nothing
                            // here.
                            effectssoundbank.PlayCue("tower");
                        }

                        // currun counts consecutive tableau plays since the last stock draw.
                        // hs.gamerecord keeps the longest run for each mode, indexed from 0 by
                        // gamemode - 1, so modes 1 and 6 keep separate records.
                        currun++;
                        if (currun > hs.gamerecord[gamemode - 1])
                        {
                            hs.gamerecord[gamemode - 1] = currun;
                        }

                        // The test is for exactly 15, so goal 1 is requested once as a run passes
                        // 15 rather than on every later card.
                        if (currun == 15)
                        {
                            unlockGoal(1, gameTime);
                        }

                        // The score for each card grows with the run. Runs 1 and 2 give
                        // NETWORK_IDLE times the run. Runs 3 to 6 give 200 plus 200 for each step
                        // past 2, so run 4 gives 600. Runs 7 to 9 give 1000 plus 500 for each step
                        // past 6, so run 8 gives 2000. A run of 10 or more gives a flat 3000.
                        scored = 0;
                        if (currun <= 2)
                        {
                            scored = NETWORK_IDLE * currun;
                        }

                        if (currun >= 3 && currun <= 6)
                        {
                            scored = 200 + 200 * (currun - 2);
                        }

                        if (currun >= 7 && currun <= 9)
                        {
                            scored = 1000 + 500 * (currun - 6);
                        }

                        if (currun >= 10)
                        {
                            scored = 3000;
                        }

                        // Clearing a tower slot adds a growing bonus: towersclear becomes 1, 2,
                        // then 3, adding 5000, 10000, then 15000. Example: if the first tower is
                        // the fourth card of a run, it scores 600 + 5000 = 5600.
                        if (whichclickedon == 9 || whichclickedon == 19 || whichclickedon == 29)
                        {
                            towersclear++;
                            scored += towersclear * 5000;
                        }

                        // tempScore, tempScorePos and tempScoreTime drive the floating score
                        // popup, which is drawn at the emptied slot offset by MENU_ADVERTISEMENT
                        // and MENU_HOWTOPLAY21.
                        score1 += scored;
                        tempScore = scored;
                        tempScore.ToString();
                        tempScorePos.Y = slot[whichclickedon].returnY() + MENU_ADVERTISEMENT;
                        tempScorePos.X = slot[whichclickedon].returnX() + MENU_HOWTOPLAY21;
                        tempScoreTime = gameTime.TotalGameTime.TotalMilliseconds;

                        // The card just played, which is now the current card, is queued for the
                        // vanishing animation at the slot it left; numberOfDisappearingCards is
                        // the next free index across the three parallel disappearingCard arrays.
                        disappearingCard[numberOfDisappearingCards] = slot[MENU_STATISTICS].whatCard();
                        disappearingCardPos[numberOfDisappearingCards].X = slot[whichclickedon].returnX();
                        disappearingCardPos[numberOfDisappearingCards].Y = slot[whichclickedon].returnY();
                        disappearingCardTimeStarted[numberOfDisappearingCards] = gameTime.TotalGameTime.TotalMilliseconds;
                        numberOfDisappearingCards++;

                        // Within each group of ten slots, slot 4 lies under slots 0 and 1, slot 5
                        // under 1 and 2, and slot 6 under 2 and 3. Slot 7 lies under 4 and 5, slot
                        // 8 under 5 and 6, and slot 9 under 7 and 8. A face-down slot turns up
                        // once both slots over it are empty; for c = 1, slot 14 turns up when 10
                        // and 11 are empty.
                        for (int c = 0; c < 3; c++)
                        {
                            if (slot[10 * c].isEmpty() && slot[10 * c + 1].isEmpty() && slot[10 * c + 4].isFlipped())
                            {
                                slot[10 * c + 4].faceUp();
                            }

                            if (slot[10 * c + 1].isEmpty() && slot[10 * c + 2].isEmpty() && slot[10 * c + 5].isFlipped())
                            {
                                slot[10 * c + 5].faceUp();
                            }

                            if (slot[10 * c + 2].isEmpty() && slot[10 * c + 3].isEmpty() && slot[10 * c + 6].isFlipped())
                            {
                                slot[10 * c + 6].faceUp();
                            }

                            if (slot[10 * c + 4].isEmpty() && slot[10 * c + 5].isEmpty() && slot[10 * c + 7].isFlipped())
                            {
                                slot[10 * c + 7].faceUp();
                            }

                            if (slot[10 * c + 5].isEmpty() && slot[10 * c + 6].isEmpty() && slot[10 * c + 8].isFlipped())
                            {
                                slot[10 * c + 8].faceUp();
                            }

                            if (slot[10 * c + 7].isEmpty() && slot[10 * c + 8].isEmpty() && slot[10 * c + 9].isFlipped())
                            {
                                slot[10 * c + 9].faceUp();
                            }
                        }

                        altInputSetup();
                    }
                }

                // nocit stays true only when every slot below MENU_STATISTICS is empty, and then
                // the round ends as complete with endround = 1.
                bool nocit = true;
                for (int i = 0; i < MENU_STATISTICS; i++)
                {
                    if (!slot[i].isEmpty())
                    {
                        nocit = false;
                    }
                }

                if (nocit)
                {
                    endround = 1;
                }

                // Being stuck is judged only once the stock is empty, because until then a stock
                // click is always accepted.
                if (stock.isEmpty())
                {
                    // Any face-up tableau card one rank away from the current card, using the same
                    // wrap rule as a play, clears nomoves.
                    bool nomoves = true;
                    for (int i = 0; i < MENU_STATISTICS; i++)
                    {
                        if (!slot[i].isEmpty() && !slot[i].isFlipped() && (slot[i].whatRank() == slot[MENU_STATISTICS].whatRank() + 1 || slot[i].whatRank() == slot[MENU_STATISTICS].whatRank() - 1 || (slot[i].whatRank() == 12 && slot[MENU_STATISTICS].whatRank() == 0 || slot[i].whatRank() == 0 && slot[MENU_STATISTICS].whatRank() == 12)))
                        {
                            nomoves = false;
                        }
                    }

                    // With undo already used, a stuck board ends the round at once with endround =
                    // 2.
                    if (nomoves && endround == 0 && undoUsed)
                    {
                        endround = 2;
                    }


                    // With undo unused, the code checks again against lastcurrent, the card the
                    // current one covered. If that card would have allowed a play, noMoreMoves is
                    // set and the round stays open; the shared tail turns this into endround = 2
                    // once endround becomes 4 in modes 6 and 7.
                    if (nomoves && endround == 0 && !undoUsed)
                    {
                        bool nomoves2 = true;
                        // temp is a scratch slot, used only so that whatRank() can be read for the
                        // card number held in lastcurrent.
                        McCardSlot temp = new McCardSlot();

                        temp.newCard(lastcurrent);

                        for (int i = 0; i < MENU_STATISTICS; i++)
                        {
                            if (!slot[i].isEmpty() && !slot[i].isFlipped() && (slot[i].whatRank() == temp.whatRank() + 1 || slot[i].whatRank() == temp.whatRank() - 1 || (slot[i].whatRank() == 12 && temp.whatRank() == 0 || slot[i].whatRank() == 0 && temp.whatRank() == 12)))
                            {
                                nomoves2 = false;
                            }
                        }

                        if (nomoves2)
                        {
                            endround = 2;
                        }
                        else
                        {
                            noMoreMoves = true;
                        }
                    }
                }
            }


            // Modes 2 and 7 keep piles in slots 0 to 2 and a hand in slots 3 to 7. selected holds
            // the chosen hand card as an offset from 0 to 4, meaning slot selected + 3, or -1 when
            // nothing is chosen.
            if (gamemode == 2 || gamemode == 7)
            {
                // Choosing a hand card first deselects the previous one, so at most one hand slot
                // is selected at a time.
                if (whatclickedon == 1 && whichclickedon >= 3 && whichclickedon <= 7)
                {
                    if (selected != -1)
                    {
                        slot[selected + 3].deselect();
                    }

                    selected = whichclickedon - 3;
                    if (curPlayerSave.sound)
                    {
                        effectssoundbank.PlayCue("stock");
                    }

                    slot[whichclickedon].select();
                }

                // nomoves is true here when the selected card may go onto the clicked pile: same
                // suit, same rank, or an empty pile (whatCard() == -1). With nothing selected it
                // stays false, so the block below is skipped and selected + 3 isn't read as slot
                // 2.
                if (whatclickedon == 1 && whichclickedon >= 0 && whichclickedon <= 2)
                {
                    bool nomoves = false;
                    if (selected != -1)
                    {
                        if (slot[whichclickedon].whatSuit() == slot[selected + 3].whatSuit() || slot[whichclickedon].whatRank() == slot[selected + 3].whatRank())
                        {
                            nomoves = true;
                        }

                        if (slot[whichclickedon].whatCard() == -1)
                        {
                            nomoves = true;
                        }
                    }

                    if (nomoves)
                    {
                        // A rank match raises the pile's stored value instead of scoring, so
                        // scored stays 0; a rank match also wins when the suit matches too. The
                        // raise is pose * (3 - pile) + 200, which favours lower pile indexes. In
                        // mode 7, where pose is 200, pile 0 gains 800, pile 1 gains 600 and pile 2
                        // gains 400, and pile 0 then gains a further NETWORK_IDLE.
                        if (slot[whichclickedon].whatRank() == slot[selected + 3].whatRank())
                        {
                            scored = 0;
                            int pose = NETWORK_IDLE;
                            if (gamemode == 7)
                            {
                                pose = 200;
                            }

                            slot[whichclickedon].newValue(slot[whichclickedon].whatValue() + (pose * (3 - whichclickedon) + 200));
                            if (whichclickedon == 0)
                            {
                                slot[0].newValue(slot[whichclickedon].whatValue() + NETWORK_IDLE);
                            }

                            // Goal 2 is requested whenever a pile's value is 5000 or more after a
                            // raise, so it may be requested on several moves.
                            if (slot[whichclickedon].whatValue() >= 5000)
                            {
                                unlockGoal(2, gameTime);
                            }

                            // pilepitch counts rank matches on each pile and picks a rising cue,
                            // capped at pile10; it advances only while sound is on.
                            if (curPlayerSave.sound)
                            {
                                if (pilepitch[whichclickedon] == 0)
                                {
                                    effectssoundbank.PlayCue("pile1");
                                }

                                if (pilepitch[whichclickedon] == 1)
                                {
                                    effectssoundbank.PlayCue("pile2");
                                }

                                if (pilepitch[whichclickedon] == 2)
                                {
                                    effectssoundbank.PlayCue("pile3");
                                }

                                if (pilepitch[whichclickedon] == 3)
                                {
                                    effectssoundbank.PlayCue("pile4");
                                }

                                if (pilepitch[whichclickedon] == 4)
                                {
                                    effectssoundbank.PlayCue("pile5");
                                }

                                if (pilepitch[whichclickedon] == 5)
                                {
                                    effectssoundbank.PlayCue("pile6");
                                }

                                if (pilepitch[whichclickedon] == 6)
                                {
                                    effectssoundbank.PlayCue("pile7");
                                }

                                if (pilepitch[whichclickedon] == 7)
                                {
                                    effectssoundbank.PlayCue("pile8");
                                }

                                if (pilepitch[whichclickedon] == 8)
                                {
                                    effectssoundbank.PlayCue("pile9");
                                }

                                if (pilepitch[whichclickedon] > 8)
                                {
                                    effectssoundbank.PlayCue("pile10");
                                }

                                pilepitch[whichclickedon]++;
                            }
                        }
                        else
                        {
                            // A suit-only match, or a move onto an empty pile, pays the pile's
                            // stored value into the score; the cue follows that pile's pilepitch
                            // count without raising it.
                            scored = slot[whichclickedon].whatValue();
                            if (curPlayerSave.sound)
                            {
                                if (pilepitch[whichclickedon] == 0)
                                {
                                    effectssoundbank.PlayCue("card1");
                                }

                                if (pilepitch[whichclickedon] == 1)
                                {
                                    effectssoundbank.PlayCue("card2");
                                }

                                if (pilepitch[whichclickedon] == 2)
                                {
                                    effectssoundbank.PlayCue("card3");
                                }

                                if (pilepitch[whichclickedon] == 3)
                                {
                                    effectssoundbank.PlayCue("card4");
                                }

                                if (pilepitch[whichclickedon] == 4)
                                {
                                    effectssoundbank.PlayCue("card5");
                                }

                                if (pilepitch[whichclickedon] == 5)
                                {
                                    effectssoundbank.PlayCue("card6");
                                }

                                if (pilepitch[whichclickedon] == 6)
                                {
                                    effectssoundbank.PlayCue("card7");
                                }

                                if (pilepitch[whichclickedon] == 7)
                                {
                                    effectssoundbank.PlayCue("card8");
                                }

                                if (pilepitch[whichclickedon] == 8)
                                {
                                    effectssoundbank.PlayCue("card9");
                                }

                                if (pilepitch[whichclickedon] > 8)
                                {
                                    effectssoundbank.PlayCue("card10");
                                }
                            }
                        }

                        // The selected card covers the pile's top card. Its hand slot is refilled
                        // from the stock, or left empty with -1 once the stock is out.
                        score1 += scored;
                        slot[whichclickedon].newCard(slot[selected + 3].whatCard());
                        if (stock.isEmpty())
                        {
                            slot[selected + 3].newCard(-1);
                        }
                        else
                        {
                            slot[selected + 3].newCard(stock.nextCard());
                        }

                        // The selection is cleared after each move, so the next pile click needs a
                        // fresh hand choice.
                        slot[selected + 3].deselect();
                        selected = -1;
                        altInputSetup();
                    }
                }

                // nocit becomes true when any hand card could go on any pile by suit or rank, or
                // onto an empty pile. When none can, the round is marked stuck with endround = 2.
                bool nocit = false;
                for (int i = 3; i < 8; i++)
                {
                    if (slot[i].whatCard() != -1)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            if (slot[i].whatSuit() == slot[j].whatSuit() || slot[i].whatRank() == slot[j].whatRank() || slot[j].whatCard() == -1)
                            {
                                nocit = true;
                            }
                        }
                    }
                }

                if (!nocit)
                {
                    endround = 2;
                }

                // lastd is true when the whole hand is empty; with the stock also empty, the round
                // is complete and endround = 1 replaces any 2 set just above.
                bool lastd = true;
                for (int i = 3; i < 8; i++)
                {
                    if (slot[i].whatCard() != -1)
                    {
                        lastd = false;
                    }
                }

                if (stock.isEmpty())
                {
                    if (lastd)
                    {
                        endround = 1;
                    }
                }

                // While undo is unused, a stuck result is checked again before it ends the round.
                // Here lastmove is used as a pile index and lastcurrent as a hand slot index. If
                // any test finds a match, nomove turns true despite its name, the end is cancelled
                // and noMoreMoves is set.
                if (endround == 2 && !undoUsed)
                {
                    bool nomove = false;
                    for (int i = 0; i < 3; i++)
                    {
                        if (i != lastmove)
                        {
                            // First test: another pile matches the top card of pile lastmove by
                            // rank or suit, or is empty.
                            if (slot[i].whatRank() == slot[lastmove].whatRank() || slot[i].whatSuit() == slot[lastmove].whatSuit() || slot[i].isEmpty())
                            {
                                nomove = true;
                            }
                        }
                    }

                    // Slot 10 is loaded with the card number held in cardsleft, and the loop after
                    // next tests the hand against it as if it were a pile top.
                    slot[10].newCard(cardsleft);
                    for (int i = 3; i < 8; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Second test: any non-empty hand card other than slot lastcurrent
                            // matches a pile other than lastmove by rank or suit.
                            if (i != lastcurrent && j != lastmove && !slot[i].isEmpty())
                            {
                                if (slot[i].whatRank() == slot[j].whatRank() || slot[i].whatSuit() == slot[j].whatSuit())
                                {
                                    nomove = true;
                                }
                            }
                        }
                    }

                    for (int i = 3; i < 8; i++)
                    {
                        if (i != lastcurrent && !slot[i].isEmpty())
                        {
                            if (slot[i].whatRank() == slot[10].whatRank() || slot[i].whatSuit() == slot[10].whatSuit())
                            {
                                nomove = true;
                            }
                        }
                    }

                    // Setting endround back to 0 keeps the round going; noMoreMoves lets the
                    // shared tail end it as stuck when endround becomes 4 in mode 7.
                    if (nomove)
                    {
                        endround = 0;
                        noMoreMoves = true;
                    }
                }
            }

            // In modes 3 and 8, the card in slot 0 is dealt onto one of four piles through buttons
            // 0 to 3, and each pile total is compared with MENU_HOWTOPLAY5ON3. Button 4 sends the
            // card to pile 5 instead.
            if (gamemode == 3 || gamemode == 8)
            {
                // Each deal adds a flat NETWORK_IDLE, and then the pile total is recomputed from
                // all of the pile's cards rather than updated by the new card alone.
                if (whatclickedon == 5 && whichclickedon >= 0 && whichclickedon <= 3 && button[whichclickedon].isEnabled() && !slot[0].isEmpty())
                {
                    score1 += NETWORK_IDLE;

                    pile[whichclickedon].newCard(slot[0].whatCard(), false);
                    slot[0].newCard(-1);
                    // Ranks 0 to 7 count as rank + 2 (2 to 9) and ranks 8 to 11 count as 10. Rank
                    // 12 is tallied separately so that it can count as 1 or 11.
                    int numberoftwelves = 0;
                    int currentvalue = 0;

                    for (int i = 0; i < pile[whichclickedon].howMany(); i++)
                    {
                        if (pile[whichclickedon].whatRank(i) < 8)
                        {
                            currentvalue += pile[whichclickedon].whatRank(i) + 2;
                        }

                        if (pile[whichclickedon].whatRank(i) > 7 && pile[whichclickedon].whatRank(i) != 12)
                        {
                            currentvalue += 10;
                        }

                        if (pile[whichclickedon].whatRank(i) == 12)
                        {
                            numberoftwelves++;
                        }
                    }

                    // Every rank-12 card adds 1 except the last, which adds 11 when the total
                    // before it is below 11. Example: ranks 12, 12 and 5 give 7, then 8 after the
                    // first, and since 8 < 11 the second adds 11 for 19. Ranks 12 and 10 give 10 +
                    // 11 = 21.
                    if (numberoftwelves > 0)
                    {
                        for (int i = 0; i < numberoftwelves; i++)
                        {
                            if (currentvalue < 11 && i == numberoftwelves - 1)
                            {
                                currentvalue += 11;
                            }
                            else
                            {
                                currentvalue += 1;
                            }
                        }
                    }

                    pile[whichclickedon].newValue(currentvalue);
                    // The cue rises with the total in steps of two values; totals of 21 or more
                    // match no case and play nothing from this switch.
                    if (curPlayerSave.sound)
                    {
                        switch (currentvalue)
                        {
                            case 1:
                            case 2:
                                effectssoundbank.PlayCue("card1");
                                break;
                            case 3:
                            case 4:
                                effectssoundbank.PlayCue("card2");
                                break;
                            case 5:
                            case 6:
                                effectssoundbank.PlayCue("card3");
                                break;
                            case 7:
                            case 8:
                                effectssoundbank.PlayCue("card4");
                                break;
                            case 9:
                            case 10:
                                effectssoundbank.PlayCue("card5");
                                break;
                            case 11:
                            case 12:
                                effectssoundbank.PlayCue("card6");
                                break;
                            case 13:
                            case 14:
                                effectssoundbank.PlayCue("card7");
                                break;
                            case 15:
                            case 16:
                                effectssoundbank.PlayCue("card8");
                                break;
                            case 17:
                            case 18:
                                effectssoundbank.PlayCue("card9");
                                break;
                            case 19:
                            case 20:
                                effectssoundbank.PlayCue("card10");
                                break;
                        }
                    }

                    // Slot 0 is refilled right after the deal and before the exact-total and bust
                    // checks, which look only at the pile.
                    if (!stock.isEmpty())
                    {
                        slot[0].newCard(stock.nextCard());
                    }

                    // Reaching exactly MENU_HOWTOPLAY5ON3 clears the pile. currun goes up and the
                    // bonus is currun * 1000, so the third counted clear adds 3000. Goal 4 is
                    // requested at a count of 9.
                    if (pile[whichclickedon].whatValue() == MENU_HOWTOPLAY5ON3)
                    {
                        if (curPlayerSave.sound)
                        {
                            effectssoundbank.PlayCue("21");
                        }

                        currun++;
                        score1 += currun * 1000;

                        if (currun == 9)
                        {
                            unlockGoal(4, gameTime);
                        }

                        // Every card in the cleared pile is queued for the vanishing animation,
                        // stacked downward from the pile's position by MENU_HOWTOPLAYTHREEPEAKS
                        // per card, before the pile is emptied and its value set to 0.
                        for (int i = 0; i < pile[whichclickedon].howMany(); i++)
                        {
                            disappearingCard[numberOfDisappearingCards] = pile[whichclickedon].whatCard(i);
                            disappearingCardPos[numberOfDisappearingCards].X = pile[whichclickedon].returnX();
                            disappearingCardPos[numberOfDisappearingCards].Y = pile[whichclickedon].returnY() + MENU_HOWTOPLAYTHREEPEAKS * i;
                            disappearingCardTimeStarted[numberOfDisappearingCards] = gameTime.TotalGameTime.TotalMilliseconds;
                            numberOfDisappearingCards++;
                        }

                        pile[whichclickedon].emptyPile();
                        pile[whichclickedon].newValue(0);
                        tempScore = currun * 1000;
                        tempScore.ToString();
                        tempScorePos.Y = pile[whichclickedon].returnY() + 75;
                        tempScorePos.X = pile[whichclickedon].returnX() + MENU_HOWTOPLAY21;
                        tempScoreTime = gameTime.TotalGameTime.TotalMilliseconds;
                        if (currun > hs.gamerecord[gamemode - 1])
                        {
                            hs.gamerecord[gamemode - 1] = currun;
                        }
                    }

                    // Going over MENU_HOWTOPLAY5ON3 busts the pile: its button is relabelled and
                    // disabled, so the pile takes no more cards.
                    if (pile[whichclickedon].whatValue() > MENU_HOWTOPLAY5ON3)
                    {
                        if (curPlayerSave.sound)
                        {
                            effectssoundbank.PlayCue("bust");
                        }

                        button[whichclickedon].setLabel("Bust");
                        button[whichclickedon].disable();
                    }
                }

                // Button 4 moves the card in slot 0 onto pile 5 and draws a replacement, and it
                // disables itself once pile 5 holds three cards.
                if (whatclickedon == 5 && whichclickedon == 4 && button[4].isEnabled())
                {
                    if (curPlayerSave.sound)
                    {
                        effectssoundbank.PlayCue("Undo");
                    }

                    pile[5].newCard(slot[0].whatCard(), false);
                    slot[0].newCard(-1);
                    if (pile[5].howMany() == 3)
                    {
                        button[4].disable();
                    }

                    if (!stock.isEmpty())
                    {
                        slot[0].newCard(stock.nextCard());
                    }
                }

                // Mode 3 ends as complete when both the stock and slot 0 are empty; mode 8 skips
                // this test. If all four deal buttons are disabled, endround = 2 is written
                // afterwards, so it wins.
                if (stock.isEmpty() && slot[0].isEmpty() && gamemode != 8)
                {
                    endround = 1;
                }

                if (!button[0].isEnabled() && !button[1].isEnabled() && !button[2].isEnabled() && !button[3].isEnabled())
                {
                    endround = 2;
                }
            }

            // Mode 4 is a 5 by 5 grid in slots 0 to 24, with the next card in slot 25 and up to
            // three discards on pile 0. Every row and every column is scored as a poker-style
            // hand.
            if (gamemode == 4)
            {
                int lastclicked = -1;
                // Clicking an empty grid slot places the next card there. The replacement next
                // card comes from deck.returnCard(), or from stock.nextCard() while inScriptedDemo
                // is set.
                if (whatclickedon == 1 && whichclickedon >= 0 && whichclickedon <= MENU_HOWTOPLAYFORM11)
                {
                    if (slot[whichclickedon].isEmpty())
                    {
                        slot[whichclickedon].newCard(slot[25].whatCard());
                        if (!inScriptedDemo)
                        {
                            slot[25].newCard(deck.returnCard());
                        }
                        else
                        {
                            slot[25].newCard(stock.nextCard());
                        }

                        if (curPlayerSave.sound)
                        {
                            effectssoundbank.PlayCue("stock");
                        }

                        lastclicked = whichclickedon;
                    }
                    else if (pile[0].howMany() < 3)
                    {
                        // Clicking a filled slot swaps it: the grid card goes to pile 0 and the
                        // next card takes its place. After the third discard, button 0 is disabled
                        // and further clicks on filled slots only rescore.
                        pile[0].newCard(slot[whichclickedon].whatCard(), false);
                        slot[whichclickedon].newCard(slot[25].whatCard());
                        if (!inScriptedDemo)
                        {
                            slot[25].newCard(deck.returnCard());
                        }
                        else
                        {
                            slot[25].newCard(stock.nextCard());
                        }

                        if (curPlayerSave.sound)
                        {
                            effectssoundbank.PlayCue("Undo");
                        }

                        if (pile[0].howMany() == 3)
                        {
                            button[0].disable();
                        }

                        lastclicked = whichclickedon;
                    }

                    // Scoring is rebuilt on every grid click. The previous roundscore is taken off
                    // score1, all ten lines are rescored, and the new total is added back, so a
                    // swap can lower the score. When the click changed nothing, the total comes
                    // back the same.
                    score1 -= roundscore;
                    roundscore = 0;
                    McCardSlot[] temp = new McCardSlot[5];
                    for (int i = 0; i < 5; i++)
                    {
                        temp[i] = new McCardSlot();
                    }

                    for (int i = 0; i < 10; i++)
                    {
                        bool isLineClicked = false;
                        bool isLinearFlush = false;
                        bool isFlush = false;
                        bool isFour = false;
                        bool isThree = false;
                        int numberOfPairs = 0;
                        int lowestPair = 0;
                        if (i < 5)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                temp[j] = slot[i * 5 + j];
                                if (lastclicked == i * 5 + j)
                                {
                                    isLineClicked = true;
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                temp[j] = slot[i - 5 + j * 5];
                                if (lastclicked == i - 5 + j * 5)
                                {
                                    isLineClicked = true;
                                }
                            }
                        }

                        // The five entries are sorted by rank in ascending order by swapping
                        // within temp, so the grid's slot array keeps its order. Entries of rank
                        // -1 sort to the front.
                        McCardSlot t2 = new McCardSlot();
                        for (int j = 0; j < 5; j++)
                        {
                            for (int k = j; k < 5; k++)
                            {
                                if (temp[j].whatRank() > temp[k].whatRank())
                                {
                                    t2 = temp[j];
                                    temp[j] = temp[k];
                                    temp[k] = t2;
                                }
                            }
                        }

                        // isLinearFlush, despite its name, means five consecutive ranks in any
                        // suits. There is no wrap, so rank 12 can only be the top card of it.
                        if (temp[1].whatRank() == temp[0].whatRank() + 1 && temp[2].whatRank() == temp[1].whatRank() + 1 && temp[3].whatRank() == temp[2].whatRank() + 1 && temp[4].whatRank() == temp[3].whatRank() + 1)
                        {
                            isLinearFlush = true;
                        }

                        if (temp[1].whatSuit() == temp[0].whatSuit() && temp[2].whatSuit() == temp[1].whatSuit() && temp[3].whatSuit() == temp[2].whatSuit() && temp[4].whatSuit() == temp[3].whatSuit())
                        {
                            isFlush = true;
                        }

                        // Any entry of rank -1 clears both the run and the flush, so a line with
                        // an empty slot can't score either.
                        for (int j = 0; j < 5; j++)
                        {
                            if (temp[j].whatRank() == -1)
                            {
                                isLinearFlush = false;
                                isFlush = false;
                            }
                        }

                        // rankTotal counts each rank in the line, skipping -1. Any rank held 2 or
                        // more times counts as one pair, so three of a kind also gives
                        // numberOfPairs 1 and a full house gives 2.
                        int[] rankTotal = new int[13];
                        for (int j = 0; j < 13; j++)
                        {
                            rankTotal[j] = 0;
                        }

                        for (int j = 0; j < 5; j++)
                        {
                            if (temp[j].whatRank() != -1)
                            {
                                rankTotal[temp[j].whatRank()]++;
                            }
                        }

                        for (int j = 0; j < 13; j++)
                        {
                            if (rankTotal[j] >= 4)
                            {
                                isFour = true;
                            }

                            if (rankTotal[j] >= 3)
                            {
                                isThree = true;
                            }

                            if (rankTotal[j] >= 2)
                            {
                                numberOfPairs++;
                                // Despite its name, lowestPair ends as the highest rank that
                                // appears at least twice, and it stays 0 when there is no pair.
                                if (j > lowestPair)
                                {
                                    lowestPair = j;
                                }
                            }
                        }

                        // Later checks overwrite earlier ones, which gives a ladder: a pair of
                        // rank 9 or more is 1000, two pairs 2000, three of a kind 4000, flush
                        // 6000, run 7000, full house 10000, four of a kind 12000, straight flush
                        // 20000, and 30000 when that straight flush tops out at rank 12. A lone
                        // pair below rank 9 scores 0. Example: ranks 3, 3, 5, 9, 9 give two pairs,
                        // so 2000.
                        int ans = 0;
                        if (lowestPair >= 9)
                        {
                            ans = 1000;
                        }

                        if (numberOfPairs >= 2)
                        {
                            ans = 2000;
                        }

                        if (isThree)
                        {
                            ans = 4000;
                        }

                        if (isFlush)
                        {
                            ans = 6000;
                        }

                        if (isLinearFlush)
                        {
                            ans = 7000;
                        }

                        if (isThree && numberOfPairs >= 2)
                        {
                            ans = 10000;
                        }

                        if (isFour)
                        {
                            ans = 12000;
                        }

                        if (isLinearFlush)
                        {
                            if (isFlush)
                            {
                                ans = 20000;
                            }
                        }

                        if (ans == 20000 && temp[4].whatRank() == 12)
                        {
                            ans = 30000;
                        }

                        roundscore += ans;
                        // Goal 6 is requested for every line worth 20000 or more on every rescore,
                        // not only when the line first forms.
                        if (ans >= 20000)
                        {
                            unlockGoal(6, gameTime);
                        }

                        // Only the line containing the slot just clicked plays a cue, so one click
                        // plays at most two cues: its row's and its column's.
                        if (curPlayerSave.sound)
                        {
                            if (isLineClicked)
                            {
                                if (ans == 1000)
                                    effectssoundbank.PlayCue("pile2");

                                if (ans == 2000)
                                    effectssoundbank.PlayCue("pile3");

                                if (ans == 4000)
                                    effectssoundbank.PlayCue("pile4");

                                if (ans == 6000)
                                    effectssoundbank.PlayCue("pile5");

                                if (ans == 7000)
                                    effectssoundbank.PlayCue("pile6");

                                if (ans == 10000)
                                    effectssoundbank.PlayCue("pile7");

                                if (ans == 12000)
                                    effectssoundbank.PlayCue("pile8");

                                if (ans == 20000)
                                    effectssoundbank.PlayCue("pile9");

                                if (ans == 30000)
                                    effectssoundbank.PlayCue("pile10");
                            }
                        }

                        // Row scores go into pointvalue[0..4], while column scores are stored as
                        // the values of slots 0 to 4, so in this mode those slots' whatValue()
                        // holds a column score.
                        if (i < 5)
                        {
                            pointvalue[i] = ans;
                        }
                        else
                        {
                            slot[i - 5].newValue(ans);
                        }
                    }

                    score1 += roundscore;

                    // Goal 7 needs every row and every column to score above zero at the same
                    // time.
                    bool noempty = true;
                    for (int i = 0; i < 5; i++)
                    {
                        if (pointvalue[i] == 0)
                        {
                            noempty = false;
                        }

                        if (slot[i].whatValue() == 0)
                        {
                            noempty = false;
                        }
                    }

                    if (noempty)
                    {
                        unlockGoal(7, gameTime);
                    }
                }

                // Button 0 discards the next card in slot 25 to pile 0 without placing it, and it
                // shares the three-card limit with swaps. It draws from deck.returnCard() even in
                // the scripted demo.
                if (whatclickedon == 5 && whichclickedon == 0 && button[0].isEnabled())
                {
                    pile[0].newCard(slot[25].whatCard(), false);
                    slot[25].newCard(deck.returnCard());
                    if (curPlayerSave.sound)
                    {
                        effectssoundbank.PlayCue("Undo");
                    }

                    if (pile[0].howMany() == 3)
                    {
                        button[0].disable();
                    }
                }

                // Despite its name, full is true while any grid slot is empty. A filled grid ends
                // the round when no discard is left; otherwise slotsfull is set and the round
                // stays open until endround becomes 4 in the shared tail.
                bool full = false;
                for (int i = 0; i < 25; i++)
                {
                    if (slot[i].isEmpty())
                    {
                        full = true;
                    }
                }

                if (!full && !button[0].isEnabled())
                {
                    endround = 1;
                }

                if (!full && button[0].isEnabled())
                {
                    slotsfull = true;
                    altInputSetup();
                }
            }

            // Mode 5 removes sets of cards whose values add up to exactly 11, and a card can be
            // chosen only when the slots covering it are empty.
            if (gamemode == 5)
            {
                // whichpiles lists, for each slot below MENU_HOWTOPLAYTHREEPEAKS, the two slots
                // that cover it, with -1 meaning none. Example: slot 0 is covered by slots 3 and
                // 4, slot 9 only by the slot at index MENU_HOWTOPLAY, and slot 12 by nothing.
                int[,] whichpiles = new int[MENU_HOWTOPLAYTHREEPEAKS, 2];
                bool[] isntremovable = new bool[MENU_HOWTOPLAY5X5POKER];
                int[] adjustednumber = new int[MENU_HOWTOPLAY5X5POKER];
                whichpiles[0, 0] = 3;
                whichpiles[0, 1] = 4;
                whichpiles[10, 0] = MENU_HOWTOPLAY;
                whichpiles[10, 1] = MENU_EXTRAS;
                whichpiles[1, 0] = 5;
                whichpiles[1, 1] = 6;
                whichpiles[11, 0] = MENU_EXTRAS;
                whichpiles[11, 1] = -1;
                whichpiles[2, 0] = 7;
                whichpiles[2, 1] = 8;
                whichpiles[12, 0] = -1;
                whichpiles[12, 1] = -1;
                whichpiles[3, 0] = 9;
                whichpiles[3, 1] = 10;
                whichpiles[13, 0] = -1;
                whichpiles[13, 1] = 18;
                whichpiles[4, 0] = 10;
                whichpiles[4, 1] = 11;
                whichpiles[14, 0] = 18;
                whichpiles[14, 1] = 19;
                whichpiles[5, 0] = 11;
                whichpiles[5, 1] = 12;
                whichpiles[15, 0] = 19;
                whichpiles[15, 1] = -1;
                whichpiles[6, 0] = 12;
                whichpiles[6, 1] = 13;
                whichpiles[MENU_HOWTOPLAY, 0] = -1;
                whichpiles[MENU_HOWTOPLAY, 1] = MENU_HOWTOPLAYTHREEPEAKS;
                whichpiles[7, 0] = 13;
                whichpiles[7, 1] = 14;
                whichpiles[MENU_EXTRAS, 0] = MENU_HOWTOPLAYTHREEPEAKS;
                whichpiles[MENU_EXTRAS, 1] = -1;
                whichpiles[8, 0] = 14;
                whichpiles[8, 1] = 15;
                whichpiles[18, 0] = -1;
                whichpiles[18, 1] = MENU_HOWTOPLAY5ON3;
                whichpiles[9, 0] = -1;
                whichpiles[9, 1] = MENU_HOWTOPLAY;
                whichpiles[19, 0] = MENU_HOWTOPLAY5ON3;
                whichpiles[19, 1] = -1;
                // A slot is blocked (isntremovable) while either of its coverers holds a card.
                // Blocked slots are turned face down and open ones face up, before the click is
                // judged, so the click is tested against the board as it stands.
                for (int i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; i++)
                {
                    isntremovable[i] = false;
                    for (int j = 0; j < 2; j++)
                    {
                        if (whichpiles[i, j] != -1 && !slot[whichpiles[i, j]].isEmpty())
                        {
                            isntremovable[i] = true;
                        }
                    }

                    if (isntremovable[i])
                    {
                        slot[i].faceDown();
                    }
                    else
                    {
                        slot[i].faceUp();
                    }
                }

                // The slots at indexes MENU_HOWTOPLAYTHREEPEAKS, MENU_HOWTOPLAY5ON3 and
                // MENU_HOWTOPLAY21 have no coverers and are marked open outright.
                isntremovable[MENU_HOWTOPLAYTHREEPEAKS] = false;
                isntremovable[MENU_HOWTOPLAY5ON3] = false;
                isntremovable[MENU_HOWTOPLAY21] = false;
                // Card values: ranks 0 to 8 are worth rank + 2 (2 to 10), rank 12 is worth 1, and
                // an empty slot is worth 0. Ranks 9 to 11 match no case and keep the array's
                // default of 0.
                for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                {
                    if (slot[i].whatRank() <= 8)
                    {
                        adjustednumber[i] = slot[i].whatRank() + 2;
                    }

                    if (slot[i].whatRank() == 12)
                    {
                        adjustednumber[i] = 1;
                    }

                    if (slot[i].isEmpty())
                    {
                        adjustednumber[i] = 0;
                    }
                }

                if (whatclickedon == 1)
                {
                    // A click on a blocked slot only plays the Undo cue. A click on an open card
                    // toggles its selection, and the cue rises with the number of cards now
                    // selected, with no cue past 8.
                    if (isntremovable[whichclickedon] && curPlayerSave.sound)
                    {
                        effectssoundbank.PlayCue("Undo");
                    }

                    if (!isntremovable[whichclickedon] && !slot[whichclickedon].isEmpty())
                    {
                        if (slot[whichclickedon].isSelected())
                        {
                            slot[whichclickedon].deselect();
                        }
                        else
                        {
                            slot[whichclickedon].select();
                        }

                        int ans = 0;
                        for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                        {
                            if (slot[i].isSelected())
                            {
                                ans++;
                            }
                        }

                        if (curPlayerSave.sound)
                        {
                            switch (ans)
                            {
                                case 1:
                                    effectssoundbank.PlayCue("card1");
                                    break;
                                case 2:
                                    effectssoundbank.PlayCue("card2");
                                    break;
                                case 3:
                                    effectssoundbank.PlayCue("card3");
                                    break;
                                case 4:
                                    effectssoundbank.PlayCue("card4");
                                    break;
                                case 5:
                                    effectssoundbank.PlayCue("card5");
                                    break;
                                case 6:
                                    effectssoundbank.PlayCue("card6");
                                    break;
                                case 7:
                                    effectssoundbank.PlayCue("card7");
                                    break;
                                case 8:
                                    effectssoundbank.PlayCue("card8");
                                    break;
                            }
                        }
                    }

                    // tester sums the values of the selected cards. A sum over 11 clears every
                    // selection, and exactly 11 removes the set. Example: ranks 1 and 7 give 3 + 9
                    // = 12, which clears, while ranks 0 and 7 give 2 + 9 = 11, which scores.
                    int tester = 0;
                    for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                    {
                        if (slot[i].isSelected())
                        {
                            tester += adjustednumber[i];
                        }
                    }

                    if (tester > 11)
                    {
                        for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                        {
                            if (slot[i].isSelected())
                            {
                                slot[i].deselect();
                            }
                        }

                        if (curPlayerSave.sound)
                        {
                            effectssoundbank.PlayCue("Undo");
                        }
                    }

                    if (tester == 11)
                    {
                        int count = 0;
                        int newscore = 0;
                        for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                        {
                            if (slot[i].isSelected())
                            {
                                slot[i].deselect();
                                disappearingCard[numberOfDisappearingCards] = slot[i].whatCard();
                                disappearingCardPos[numberOfDisappearingCards].X = slot[i].returnX();
                                disappearingCardPos[numberOfDisappearingCards].Y = slot[i].returnY();
                                disappearingCardTimeStarted[numberOfDisappearingCards] = gameTime.TotalGameTime.TotalMilliseconds;
                                numberOfDisappearingCards++;
                                slot[i].newCard(-1);
                                count++;
                                // newscore is recomputed after each removed card, so only the
                                // final count matters: 200 * 2^count, which is 800 for two cards
                                // and 1600 for three. Goal 8 is requested for six or more cards.
                                newscore = 200 * (int)Math.Pow((double)2, (double)count);
                                // When the slot at MENU_HOWTOPLAY21 is empty and the stock isn't,
                                // it is refilled at once, inside the removal loop.
                                if (slot[MENU_HOWTOPLAY21].isEmpty() && !stock.isEmpty())
                                {
                                    slot[MENU_HOWTOPLAY21].newCard(stock.nextCard());
                                }
                            }
                        }

                        score1 += newscore;
                        if (count >= 6)
                        {
                            unlockGoal(8, gameTime);
                        }

                        tempScore = newscore;
                        tempScore.ToString();
                        tempScorePos.Y = slot[whichclickedon].returnY() + MENU_ADVERTISEMENT;
                        tempScorePos.X = slot[whichclickedon].returnX() + MENU_HOWTOPLAY21;
                        tempScoreTime = gameTime.TotalGameTime.TotalMilliseconds;

                        if (curPlayerSave.sound)
                        {
                            effectssoundbank.PlayCue("21");
                        }

                        // Each removed set adds one to currun, and hs.gamerecord for this mode
                        // follows the highest value.
                        currun++;
                        if (currun > hs.gamerecord[gamemode - 1])
                        {
                            hs.gamerecord[gamemode - 1] = currun;
                        }
                    }
                }


                // moving the stock pile over
                if (whatclickedon == 3 && !stock.isEmpty())
                {
                    if (curPlayerSave.sound)
                    {
                        effectssoundbank.PlayCue("stock");
                    }

                    // rembutton finds the lowest empty slot below MENU_HOWTOPLAY21, and 50 marks
                    // not found, so it must stay above every index searched. The outgoing card
                    // fills that gap, or goes to the bottom of the stock when there is none,
                    // before the next stock card is drawn and all selections are cleared.
                    int rembutton = 50;
                    for (int i = 0; i < MENU_HOWTOPLAY21; i++)
                    {
                        if (slot[i].isEmpty() && i < rembutton)
                        {
                            rembutton = i;
                        }
                    }

                    if (rembutton != 50)
                    {
                        slot[rembutton].newCard(slot[MENU_HOWTOPLAY21].whatCard());
                    }

                    else
                    {
                        stock.addOnBottom(slot[MENU_HOWTOPLAY21].whatCard());
                    }

                    slot[MENU_HOWTOPLAY21].newCard(stock.nextCard());
                    for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                    {
                        if (slot[i].isSelected())
                        {
                            slot[i].deselect();
                        }
                    }
                }


                // Coverage and values are worked out again after the click, so the stuck check
                // below sees the board as it now stands.
                for (int i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; i++)
                {
                    isntremovable[i] = false;
                    for (int j = 0; j < 2; j++)
                    {
                        if (whichpiles[i, j] != -1 && !slot[whichpiles[i, j]].isEmpty())
                        {
                            isntremovable[i] = true;
                        }
                    }

                    if (isntremovable[i])
                    {
                        slot[i].faceDown();
                    }
                    else
                    {
                        slot[i].faceUp();
                    }
                }

                isntremovable[MENU_HOWTOPLAYTHREEPEAKS] = false;
                isntremovable[MENU_HOWTOPLAY5ON3] = false;
                isntremovable[MENU_HOWTOPLAY21] = false;
                altInputSetup();
                for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                {
                    if (slot[i].whatRank() <= 8)
                    {
                        adjustednumber[i] = slot[i].whatRank() + 2;
                    }

                    if (slot[i].whatRank() == 12)
                    {
                        adjustednumber[i] = 1;
                    }

                    if (slot[i].isEmpty())
                    {
                        adjustednumber[i] = 0;
                    }
                }

                // clickable lists the open, non-empty slots in index order, and its array has room
                // for ten entries.
                bool nomove = true;
                int numberOfClickable = 0;
                int[] clickable = new int[10];
                for (int i = 0; i < MENU_HOWTOPLAY5X5POKER; i++)
                {
                    if (!isntremovable[i] && !slot[i].isEmpty())
                    {
                        clickable[numberOfClickable] = i;
                        numberOfClickable++;
                    }
                }

                // Once the stock is empty, a depth-first search looks for 2 to 6 distinct
                // clickable cards, taken in list order, whose values add up to exactly 11. A
                // branch is extended only while its partial sum is below 11. A match sets nomove =
                // false and jumps every loop index to numberOfClickable to stop. No card is worth
                // more than 10, so single cards aren't tested. Example: clickable values 4, 5 and
                // 2 reach 11 at the third level.
                if (stock.isEmpty())
                {
                    for (int i = 0; i < numberOfClickable; i++)
                    {
                        int num1 = adjustednumber[clickable[i]];
                        if (i < numberOfClickable - 1)
                        {
                            for (int j = i + 1; j < numberOfClickable; j++)
                            {
                                int num2 = num1 + adjustednumber[clickable[j]];
                                if (num2 == 11)
                                {
                                    nomove = false;
                                    j = numberOfClickable;
                                }

                                if (num2 < 11 && j < numberOfClickable - 1)
                                {
                                    for (int k = j + 1; k < numberOfClickable; k++)
                                    {
                                        int num3 = num2 + adjustednumber[clickable[k]];
                                        if (num3 == 11)
                                        {
                                            nomove = false;
                                            k = numberOfClickable;
                                        }

                                        if (num3 < 11 && k < numberOfClickable - 1)
                                        {
                                            for (int l = k + 1; l < numberOfClickable; l++)
                                            {
                                                int num4 = num3 + adjustednumber[clickable[l]];
                                                if (num4 == 11)
                                                {
                                                    nomove = false;
                                                    l = numberOfClickable;
                                                }

                                                if (num4 < 11 && l < numberOfClickable - 1)
                                                {
                                                    for (int m = l + 1; m < numberOfClickable; m++)
                                                    {
                                                        int num5 = num4 + adjustednumber[clickable[m]];
                                                        if (num5 == 11)
                                                        {
                                                            nomove = false;
                                                            m = numberOfClickable;
                                                        }

                                                        if (num5 < 11 && m < numberOfClickable - 1)
                                                        {
                                                            for (int n = m + 1; n < numberOfClickable; n++)
                                                            {
                                                                int num6 = num5 + adjustednumber[clickable[n]];
                                                                if (num6 == 11)
                                                                {
                                                                    nomove = false;
                                                                    n = numberOfClickable;
                                                                }
                                                            }
                                                        }

                                                        if (!nomove)
                                                        {
                                                            m = numberOfClickable;
                                                        }
                                                    }
                                                }

                                                if (!nomove)
                                                {
                                                    l = numberOfClickable;
                                                }
                                            }
                                        }

                                        if (!nomove)
                                        {
                                            k = numberOfClickable;
                                        }
                                    }
                                }

                                if (!nomove)
                                {
                                    j = numberOfClickable;
                                }
                            }
                        }

                        if (!nomove)
                        {
                            i = numberOfClickable;
                        }
                    }
                }

                // With no set adding up to 11 and an empty stock, the round ends as stuck; an
                // emptied board then overrides this with endround = 1.
                if (nomove && stock.isEmpty())
                {
                    endround = 2;
                }

                bool empty = true;
                for (int i = 0; i < MENU_HOWTOPLAY21; i++)
                {
                    if (!slot[i].isEmpty())
                    {
                        empty = false;
                    }
                }

                if (empty)
                {
                    endround = 1;
                }
            }

            // highscore follows score1 on every call, in every mode.
            if (score1 > highscore)
            {
                highscore = score1;
            }

            // whatclickedon 4 asks for the round to end with endround = 4, and the two checks
            // below may turn that into 2 or 1 for modes that held back their ending.
            if (whatclickedon == 4)
            {
                endround = 4;
            }

            // In modes 6 and 7, a stuck state held back in noMoreMoves turns the end into endround
            // = 2 and colours button 0 black.
            if (endround == 4)
            {
                if (gamemode == 6 || gamemode == 7)
                {
                    if (noMoreMoves)
                    {
                        endround = 2;
                        button[0].setColor(Color.Black);
                    }
                }
            }

            // In mode 4, a filled grid with a discard still unused counts as complete (endround =
            // 1).
            if (endround == 4 && gamemode == 4 && button[0].isEnabled() && slotsfull)
            {
                endround = 1;
            }

            // Any nonzero endround moves to progmode 4, starts the bonus wait, records
            // roundEndTime and calls EndRound.
            if (endround != 0)
            {
                progmode = 4;
                waitingforbonus = true;
                roundEndTime = gameTime.TotalGameTime.TotalMilliseconds;
                EndRound();
            }

            // A turn that ends the round has just set progmode to 4, so RecommendMoves runs only
            // on turns that leave the round open, and only for gametype 4 with p equal to 1.
            if (gametype == 4 && progmode == 3 && p == 1)
            {
                RecommendMoves();
            }
        }
    }
}
