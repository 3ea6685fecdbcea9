/*
 * Sets up one of five fixed demonstration rounds, chosen by the value of gamemode, by writing
 * straight into the shared game state. The method first records the current total game time,
 * zeroes scriptedDemoElementUpTo and sets inScriptedDemo. The branch for the current mode then
 * puts chosen cards into playfield slots and adjusts the stock with nextCard and addCard calls. It
 * fills the parallel arrays scriptedDemoElement, scriptedDemoElementWhich and
 * scriptedDemoElementWhen with a timed list of coded steps, and fills paired instruction lines
 * with their show times, a line count and a vertical offset. The method only writes state; nothing
 * here steps through the script or draws it.
 */
using Microsoft.Xna.Framework;

namespace CardArcade6 {
    public partial class Game1 : Microsoft.Xna.Framework.Game {
        /// <summary>
        /// Uses the GameTime argument only to read the total elapsed game time. The slot array and
        /// the stock object are changed in place, so both must already exist when this runs. The
        /// five checks test distinct values and gamemode is not changed inside any branch, so at
        /// most one branch runs. They are separate if statements rather than an else chain, which
        /// gives the same result here. For a gamemode outside 1 to 5, no branch runs and only the
        /// three common fields below are written.
        /// </summary>
        private void SetupScriptedDemo(GameTime gameTime) {
            // sets up a scripted demo

            // store start time
            scriptedDemoTimeStarted = gameTime.TotalGameTime.TotalMilliseconds;
            // The start time is taken once as a double count of milliseconds of total game time.
            // This position is zeroed on every setup next to it, so no position from an earlier
            // demo carries over into this one. The step times written below are small values
            // starting at 2000, and the text times start at 0; none of them is an absolute game
            // time.
            scriptedDemoElementUpTo = 0;

            // activate scripted demo
            inScriptedDemo = true;

            // inScriptedDemo is set to true before any gamemode test, so it becomes true even when
            // no branch matches. This single counter is declared outside the branches and reused
            // by whichever stock-drawing loop runs; the 5x5 poker branch has no such loop and
            // never uses it.
            int i;

            // monument valley
            if (gamemode == 1) {
                // Cards are placed into playfield slots by index, one newCard call per slot. In
                // this branch slots 9, 17, 19, 27, 28 and 29 get no call, so they keep whatever
                // they held before this method ran. The named MENU_ constants are passed to
                // newCard in the same way as the literal numbers, here and in the other branches.
                slot[0].newCard(11);
                slot[1].newCard(9);
                slot[2].newCard(MENU_HOWTOPLAYFORM11);
                slot[3].newCard(49);
                slot[4].newCard(25);
                slot[5].newCard(41);
                slot[6].newCard(MENU_GOALBOARD);
                slot[7].newCard(MENU_CREDITS);
                slot[8].newCard(MENU_EXTRAS);
                // Slot 10 is the first slot filled after the gap at 9. The order of these calls
                // does not matter, because each writes a different slot.
                slot[10].newCard(29);
                slot[11].newCard(6);
                slot[12].newCard(MENU_STATISTICS);
                slot[13].newCard(MENU_LOCALRANKING);
                slot[14].newCard(MENU_HOWTOPLAY21);
                slot[15].newCard(39);
                slot[16].newCard(40);
                slot[18].newCard(4);
                slot[20].newCard(51);
                slot[21].newCard(27);
                slot[22].newCard(47);
                slot[23].newCard(50);
                slot[24].newCard(42);
                slot[25].newCard(MENU_NETWORKRANKING);
                slot[26].newCard(0);
                // Slot 30 is the highest slot index used in any branch, so the slot array must
                // hold at least 31 entries for this branch to run without an index error.
                slot[30].newCard(15);

                // stock
                //  take three cards
                for (i = 0; i < 3; i++) {
                    // Three nextCard calls here are matched by exactly three addCard calls below.
                    // The puzzler, 21 and form 11 branches keep the same one-for-one count, with
                    // 11, 20 and 4 calls of each.
                    stock.nextCard();
                }

                // add cards
                stock.addCard(38);
                // The cards are added in the listed order, one call per card. Because the stock is
                // changed in sequence, swapping two of these calls changes which card sits at
                // which place in it.
                stock.addCard(MENU_ADVERTISEMENT);
                stock.addCard(MENU_HOWTOPLAY5ON3);

                // Each script step is one index into three parallel arrays: a code in
                // scriptedDemoElement, an optional value in scriptedDemoElementWhich and a time in
                // scriptedDemoElementWhen. In every branch the even indices hold the coded steps,
                // at When[2k] = 2000 × (k + 1). The odd indices hold code 10, 500 later. For
                // example, index 4 is at 6000 and index 5 at 6500, and index 6 follows 1500 after
                // that at 8000.
                scriptedDemoElement[0] = 11;
                scriptedDemoElementWhich[0] = 10;
                scriptedDemoElementWhen[0] = 2000;

                // Code 10 entries get no scriptedDemoElementWhich value from this method in any
                // branch. Their Which entry keeps whatever value it already had.
                scriptedDemoElement[1] = 10;
                scriptedDemoElementWhen[1] = 2500;

                scriptedDemoElement[2] = 11;
                scriptedDemoElementWhich[2] = 12;
                scriptedDemoElementWhen[2] = 4000;

                scriptedDemoElement[3] = 10;
                scriptedDemoElementWhen[3] = 4500;

                scriptedDemoElement[4] = 11;
                scriptedDemoElementWhich[4] = 13;
                scriptedDemoElementWhen[4] = 6000;

                scriptedDemoElement[5] = 10;
                scriptedDemoElementWhen[5] = 6500;

                scriptedDemoElement[6] = 11;
                scriptedDemoElementWhich[6] = 11;
                scriptedDemoElementWhen[6] = 8000;

                scriptedDemoElement[7] = 10;
                scriptedDemoElementWhen[7] = 8500;

                // Code 13 appears only in this branch (indices 8, 26 and 34) and in the form 11
                // branch. Like code 10, it is given no Which value here. In this branch the 18
                // code 11 steps use 18 different Which values, ranging from 0 to 25.
                scriptedDemoElement[8] = 13;
                scriptedDemoElementWhen[8] = 10000;

                scriptedDemoElement[9] = 10;
                scriptedDemoElementWhen[9] = 10500;

                scriptedDemoElement[10] = 11;
                scriptedDemoElementWhich[10] = 1;
                scriptedDemoElementWhen[10] = 12000;

                scriptedDemoElement[11] = 10;
                scriptedDemoElementWhen[11] = 12500;

                scriptedDemoElement[12] = 11;
                scriptedDemoElementWhich[12] = 3;
                scriptedDemoElementWhen[12] = 14000;

                scriptedDemoElement[13] = 10;
                scriptedDemoElementWhen[13] = 14500;

                scriptedDemoElement[14] = 11;
                scriptedDemoElementWhich[14] = 2;
                scriptedDemoElementWhen[14] = 16000;

                scriptedDemoElement[15] = 10;
                scriptedDemoElementWhen[15] = 16500;

                scriptedDemoElement[16] = 11;
                scriptedDemoElementWhich[16] = 20;
                scriptedDemoElementWhen[16] = 18000;

                scriptedDemoElement[17] = 10;
                scriptedDemoElementWhen[17] = 18500;

                scriptedDemoElement[18] = 11;
                scriptedDemoElementWhich[18] = 15;
                scriptedDemoElementWhen[18] = 20000;

                scriptedDemoElement[19] = 10;
                scriptedDemoElementWhen[19] = 20500;

                scriptedDemoElement[20] = 11;
                scriptedDemoElementWhich[20] = 21;
                scriptedDemoElementWhen[20] = 22000;

                scriptedDemoElement[21] = 10;
                scriptedDemoElementWhen[21] = 22500;

                scriptedDemoElement[22] = 11;
                scriptedDemoElementWhich[22] = 5;
                scriptedDemoElementWhen[22] = 24000;

                scriptedDemoElement[23] = 10;
                scriptedDemoElementWhen[23] = 24500;

                scriptedDemoElement[24] = 11;
                scriptedDemoElementWhich[24] = 16;
                scriptedDemoElementWhen[24] = 26000;

                scriptedDemoElement[25] = 10;
                scriptedDemoElementWhen[25] = 26500;

                scriptedDemoElement[26] = 13;
                scriptedDemoElementWhen[26] = 28000;

                scriptedDemoElement[27] = 10;
                scriptedDemoElementWhen[27] = 28500;

                scriptedDemoElement[28] = 11;
                scriptedDemoElementWhich[28] = 22;
                scriptedDemoElementWhen[28] = 30000;

                scriptedDemoElement[29] = 10;
                scriptedDemoElementWhen[29] = 30500;

                scriptedDemoElement[30] = 11;
                scriptedDemoElementWhich[30] = 6;
                scriptedDemoElementWhen[30] = 32000;

                scriptedDemoElement[31] = 10;
                scriptedDemoElementWhen[31] = 32500;

                scriptedDemoElement[32] = 11;
                scriptedDemoElementWhich[32] = 25;
                scriptedDemoElementWhen[32] = 34000;

                scriptedDemoElement[33] = 10;
                scriptedDemoElementWhen[33] = 34500;

                scriptedDemoElement[34] = 13;
                scriptedDemoElementWhen[34] = 36000;

                scriptedDemoElement[35] = 10;
                scriptedDemoElementWhen[35] = 36500;

                scriptedDemoElement[36] = 11;
                scriptedDemoElementWhich[36] = 0;
                scriptedDemoElementWhen[36] = 38000;

                scriptedDemoElement[37] = 10;
                scriptedDemoElementWhen[37] = 38500;

                scriptedDemoElement[38] = 11;
                scriptedDemoElementWhich[38] = 4;
                scriptedDemoElementWhen[38] = 40000;

                scriptedDemoElement[39] = 10;
                scriptedDemoElementWhen[39] = 40500;

                scriptedDemoElement[40] = 11;
                scriptedDemoElementWhich[40] = 23;
                scriptedDemoElementWhen[40] = 42000;

                scriptedDemoElement[41] = 10;
                scriptedDemoElementWhen[41] = 42500;

                // Every branch ends its list with a code 15 entry. It is at index 42 and time
                // 44000 here, and at index 44 and time 46000 in the puzzler and form 11 branches.
                // No element count is written, unlike the text count. Entries past the last index
                // written are not touched, and the arrays must hold at least 45 entries for the
                // longer branches.
                scriptedDemoElement[42] = 15;
                scriptedDemoElementWhen[42] = 44000;

                // instructions
                scriptedDemoText[0] = "take all cards from the playfield to";
                // Each instruction is a pair of strings at the same index: scriptedDemoText holds
                // the first line and scriptedDemoTextTwo the second. A time for the pair goes in
                // scriptedDemoTextTime. The times step by 6000 from 0, so entry 2 is at 12000 and
                // entry 4 at 24000. That is well before the last script step at 44000.
                scriptedDemoTextTwo[0] = "win the round.";
                scriptedDemoTextTime[0] = 0;

                scriptedDemoText[1] = "the current card in play is shown";
                scriptedDemoTextTwo[1] = "to the right of the stock pile.";
                scriptedDemoTextTime[1] = 6000;

                scriptedDemoText[2] = "cards with values one higher or one lower";
                scriptedDemoTextTwo[2] = "than the current card may be taken from the playfield.";
                scriptedDemoTextTime[2] = 12000;

                scriptedDemoText[3] = "click a card to take it.";
                // This instruction has only one line of text. Its second string is still written,
                // so no text left in this index from an earlier setup remains.
                scriptedDemoTextTwo[3] = "";
                scriptedDemoTextTime[3] = 18000;

                scriptedDemoText[4] = "if you have no moves, click the stock pile.";
                scriptedDemoTextTwo[4] = "a new current card will be drawn.";
                scriptedDemoTextTime[4] = 24000;

                // Indices 0 to 4 are filled in this branch, which is five pairs, matching this
                // count.
                scriptedDemoNumText = 5;
                // The vertical offset for the instructions is 0 in this branch. The other branches
                // use 50, 150, 140 and -20, so the value differs by mode and can be negative.
                scriptedDemoInstructionsYAdder = 0;
            }

            // puzzler
            if (gamemode == 2) {
                // The puzzler branch fills only slots 3 to 7, one card each. Slots 0 to 2 and all
                // slots above 7 are left as they were before this method ran.
                slot[3].newCard(4);
                slot[4].newCard(34);
                slot[5].newCard(25);
                slot[6].newCard(2);
                slot[7].newCard(11);

                // stock
                //  take 11 cards
                for (i = 0; i < 11; i++) {
                    // Eleven draws here are matched by the eleven addCard calls that follow, which
                    // is the largest count after the 21 branch's twenty.
                    stock.nextCard();
                }

                // add cards
                stock.addCard(23);
                // Eleven cards are added in this order, one for each nextCard call above. Every
                // value here is a literal number, with no MENU_ constant in this list.
                stock.addCard(48);
                stock.addCard(5);
                stock.addCard(30);
                stock.addCard(28);
                stock.addCard(18);
                stock.addCard(12);
                stock.addCard(6);
                stock.addCard(44);
                stock.addCard(47);
                stock.addCard(15);

                // In this branch every coded step is code 11, at the 22 even indices 0 to 42, with
                // the final code 15 at index 44. Its Which values stay within 0 to 7 and repeat
                // often. For example, 0 appears at indices 2, 14, 18, 30 and 42.
                scriptedDemoElement[0] = 11;
                scriptedDemoElementWhich[0] = 3;
                scriptedDemoElementWhen[0] = 2000;

                scriptedDemoElement[1] = 10;
                scriptedDemoElementWhen[1] = 2500;

                scriptedDemoElement[2] = 11;
                scriptedDemoElementWhich[2] = 0;
                scriptedDemoElementWhen[2] = 4000;

                scriptedDemoElement[3] = 10;
                scriptedDemoElementWhen[3] = 4500;

                scriptedDemoElement[4] = 11;
                scriptedDemoElementWhich[4] = 4;
                scriptedDemoElementWhen[4] = 6000;

                scriptedDemoElement[5] = 10;
                scriptedDemoElementWhen[5] = 6500;

                scriptedDemoElement[6] = 11;
                scriptedDemoElementWhich[6] = 1;
                scriptedDemoElementWhen[6] = 8000;

                scriptedDemoElement[7] = 10;
                scriptedDemoElementWhen[7] = 8500;

                scriptedDemoElement[8] = 11;
                scriptedDemoElementWhich[8] = 5;
                scriptedDemoElementWhen[8] = 10000;

                scriptedDemoElement[9] = 10;
                scriptedDemoElementWhen[9] = 10500;

                scriptedDemoElement[10] = 11;
                scriptedDemoElementWhich[10] = 2;
                scriptedDemoElementWhen[10] = 12000;

                scriptedDemoElement[11] = 10;
                scriptedDemoElementWhen[11] = 12500;

                scriptedDemoElement[12] = 11;
                scriptedDemoElementWhich[12] = 6;
                scriptedDemoElementWhen[12] = 14000;

                scriptedDemoElement[13] = 10;
                scriptedDemoElementWhen[13] = 14500;

                scriptedDemoElement[14] = 11;
                scriptedDemoElementWhich[14] = 0;
                scriptedDemoElementWhen[14] = 16000;

                scriptedDemoElement[15] = 10;
                scriptedDemoElementWhen[15] = 16500;

                scriptedDemoElement[16] = 11;
                scriptedDemoElementWhich[16] = 7;
                scriptedDemoElementWhen[16] = 18000;

                scriptedDemoElement[17] = 10;
                scriptedDemoElementWhen[17] = 18500;

                scriptedDemoElement[18] = 11;
                scriptedDemoElementWhich[18] = 0;
                scriptedDemoElementWhen[18] = 20000;

                scriptedDemoElement[19] = 10;
                scriptedDemoElementWhen[19] = 20500;

                scriptedDemoElement[20] = 11;
                scriptedDemoElementWhich[20] = 4;
                scriptedDemoElementWhen[20] = 22000;

                scriptedDemoElement[21] = 10;
                scriptedDemoElementWhen[21] = 22500;

                scriptedDemoElement[22] = 11;
                scriptedDemoElementWhich[22] = 1;
                scriptedDemoElementWhen[22] = 24000;

                scriptedDemoElement[23] = 10;
                scriptedDemoElementWhen[23] = 24500;

                scriptedDemoElement[24] = 11;
                scriptedDemoElementWhich[24] = 5;
                scriptedDemoElementWhen[24] = 26000;

                scriptedDemoElement[25] = 10;
                scriptedDemoElementWhen[25] = 26500;

                scriptedDemoElement[26] = 11;
                scriptedDemoElementWhich[26] = 1;
                scriptedDemoElementWhen[26] = 28000;

                scriptedDemoElement[27] = 10;
                scriptedDemoElementWhen[27] = 28500;

                scriptedDemoElement[28] = 11;
                scriptedDemoElementWhich[28] = 6;
                scriptedDemoElementWhen[28] = 30000;

                scriptedDemoElement[29] = 10;
                scriptedDemoElementWhen[29] = 30500;

                scriptedDemoElement[30] = 11;
                scriptedDemoElementWhich[30] = 0;
                scriptedDemoElementWhen[30] = 32000;

                scriptedDemoElement[31] = 10;
                scriptedDemoElementWhen[31] = 32500;

                scriptedDemoElement[32] = 11;
                scriptedDemoElementWhich[32] = 3;
                scriptedDemoElementWhen[32] = 34000;

                scriptedDemoElement[33] = 10;
                scriptedDemoElementWhen[33] = 34500;

                scriptedDemoElement[34] = 11;
                scriptedDemoElementWhich[34] = 2;
                scriptedDemoElementWhen[34] = 36000;

                scriptedDemoElement[35] = 10;
                scriptedDemoElementWhen[35] = 36500;

                scriptedDemoElement[36] = 11;
                scriptedDemoElementWhich[36] = 5;
                scriptedDemoElementWhen[36] = 38000;

                scriptedDemoElement[37] = 10;
                scriptedDemoElementWhen[37] = 38500;

                scriptedDemoElement[38] = 11;
                scriptedDemoElementWhich[38] = 2;
                scriptedDemoElementWhen[38] = 40000;

                scriptedDemoElement[39] = 10;
                scriptedDemoElementWhen[39] = 40500;

                scriptedDemoElement[40] = 11;
                scriptedDemoElementWhich[40] = 7;
                scriptedDemoElementWhen[40] = 42000;

                scriptedDemoElement[41] = 10;
                scriptedDemoElementWhen[41] = 42500;

                scriptedDemoElement[42] = 11;
                scriptedDemoElementWhich[42] = 0;
                scriptedDemoElementWhen[42] = 44000;

                scriptedDemoElement[43] = 10;
                scriptedDemoElementWhen[43] = 44500;

                // This final code 15 step sits at 46000 = 2000 × 23. That is one pair later than
                // in monument valley, because this list has 22 coded steps before it instead of
                // 21.
                scriptedDemoElement[44] = 15;
                scriptedDemoElementWhen[44] = 46000;

                // instructions
                scriptedDemoText[0] = "strategically place cards to score";
                // Five instruction pairs follow, again spaced 6000 apart from 0. The second pair's
                // two lines describe two different clicks, one on each row.
                scriptedDemoTextTwo[0] = "as many points as possible.";
                scriptedDemoTextTime[0] = 0;

                scriptedDemoText[1] = "click a card in the lower row to select it.";
                scriptedDemoTextTwo[1] = "click a spot in the upper row to place a selected card.";
                scriptedDemoTextTime[1] = 6000;

                scriptedDemoText[2] = "you may place cards on empty spots, or on cards";
                scriptedDemoTextTwo[2] = "of the same suit or rank as the selected card.";
                scriptedDemoTextTime[2] = 12000;

                scriptedDemoText[3] = "matching suit scores the displayed points.";
                scriptedDemoTextTwo[3] = "matching rank increases the spot's point value.";
                scriptedDemoTextTime[3] = 18000;

                scriptedDemoText[4] = "you earn a bonus when all cards have been played.";
                scriptedDemoTextTwo[4] = "the round ends early if you run out of moves.";
                scriptedDemoTextTime[4] = 24000;

                // All five pairs, indices 0 to 4, are filled here, so the count is 5.
                scriptedDemoNumText = 5;
                // The offset is 50 for this mode, compared with 0 for monument valley.
                scriptedDemoInstructionsYAdder = 50;
            }

            // 21
            if (gamemode == 3) {
                // The 21 branch places a single card, in slot 0. No other slot is written.
                slot[0].newCard(MENU_STATISTICS);

                // stock
                //  skip 20 cards
                for (i = 0; i < 20; i++) {
                    // Twenty draws here are matched by twenty addCard calls below. This is the
                    // longest stock adjustment among the branches that have a draw loop.
                    stock.nextCard();
                }

                // add cards
                stock.addCard(MENU_HOWTOPLAY21);
                // The twenty added cards mix literal numbers with MENU_ constants, in this order.
                // The first one, MENU_HOWTOPLAY21, is added just before this line.
                stock.addCard(8);
                stock.addCard(19);
                stock.addCard(6);
                stock.addCard(47);
                stock.addCard(42);
                stock.addCard(37);
                stock.addCard(39);
                stock.addCard(MENU_HOWTOPLAY);
                stock.addCard(4);
                stock.addCard(27);
                stock.addCard(MENU_ADVERTISEMENT);
                stock.addCard(36);
                stock.addCard(7);
                stock.addCard(MENU_LOCALRANKING);
                stock.addCard(51);
                stock.addCard(29);
                stock.addCard(48);
                stock.addCard(28);
                stock.addCard(MENU_HOWTOPLAY5ON3);

                // Only this branch uses code 12 instead of code 11 for its coded steps, with 21 of
                // them at the even indices 0 to 40. Its Which values stay within 0 to 3. For
                // example, index 22 and index 24 both use 3.
                scriptedDemoElement[0] = 12;
                scriptedDemoElementWhich[0] = 0;
                scriptedDemoElementWhen[0] = 2000;

                scriptedDemoElement[1] = 10;
                scriptedDemoElementWhen[1] = 2500;

                scriptedDemoElement[2] = 12;
                scriptedDemoElementWhich[2] = 1;
                scriptedDemoElementWhen[2] = 4000;

                scriptedDemoElement[3] = 10;
                scriptedDemoElementWhen[3] = 4500;

                scriptedDemoElement[4] = 12;
                scriptedDemoElementWhich[4] = 2;
                scriptedDemoElementWhen[4] = 6000;

                scriptedDemoElement[5] = 10;
                scriptedDemoElementWhen[5] = 6500;

                scriptedDemoElement[6] = 12;
                scriptedDemoElementWhich[6] = 0;
                scriptedDemoElementWhen[6] = 8000;

                scriptedDemoElement[7] = 10;
                scriptedDemoElementWhen[7] = 8500;

                scriptedDemoElement[8] = 12;
                scriptedDemoElementWhich[8] = 0;
                scriptedDemoElementWhen[8] = 10000;

                scriptedDemoElement[9] = 10;
                scriptedDemoElementWhen[9] = 10500;

                scriptedDemoElement[10] = 12;
                scriptedDemoElementWhich[10] = 1;
                scriptedDemoElementWhen[10] = 12000;

                scriptedDemoElement[11] = 10;
                scriptedDemoElementWhen[11] = 12500;

                scriptedDemoElement[12] = 12;
                scriptedDemoElementWhich[12] = 2;
                scriptedDemoElementWhen[12] = 14000;

                scriptedDemoElement[13] = 10;
                scriptedDemoElementWhen[13] = 14500;

                scriptedDemoElement[14] = 12;
                scriptedDemoElementWhich[14] = 0;
                scriptedDemoElementWhen[14] = 16000;

                scriptedDemoElement[15] = 10;
                scriptedDemoElementWhen[15] = 16500;

                scriptedDemoElement[16] = 12;
                scriptedDemoElementWhich[16] = 2;
                scriptedDemoElementWhen[16] = 18000;

                scriptedDemoElement[17] = 10;
                scriptedDemoElementWhen[17] = 18500;

                scriptedDemoElement[18] = 12;
                scriptedDemoElementWhich[18] = 1;
                scriptedDemoElementWhen[18] = 20000;

                scriptedDemoElement[19] = 10;
                scriptedDemoElementWhen[19] = 20500;

                scriptedDemoElement[20] = 12;
                scriptedDemoElementWhich[20] = 2;
                scriptedDemoElementWhen[20] = 22000;

                scriptedDemoElement[21] = 10;
                scriptedDemoElementWhen[21] = 22500;

                scriptedDemoElement[22] = 12;
                scriptedDemoElementWhich[22] = 3;
                scriptedDemoElementWhen[22] = 24000;

                scriptedDemoElement[23] = 10;
                scriptedDemoElementWhen[23] = 24500;

                scriptedDemoElement[24] = 12;
                scriptedDemoElementWhich[24] = 3;
                scriptedDemoElementWhen[24] = 26000;

                scriptedDemoElement[25] = 10;
                scriptedDemoElementWhen[25] = 26500;

                scriptedDemoElement[26] = 12;
                scriptedDemoElementWhich[26] = 0;
                scriptedDemoElementWhen[26] = 28000;

                scriptedDemoElement[27] = 10;
                scriptedDemoElementWhen[27] = 28500;

                scriptedDemoElement[28] = 12;
                scriptedDemoElementWhich[28] = 0;
                scriptedDemoElementWhen[28] = 30000;

                scriptedDemoElement[29] = 10;
                scriptedDemoElementWhen[29] = 30500;

                scriptedDemoElement[30] = 12;
                scriptedDemoElementWhich[30] = 0;
                scriptedDemoElementWhen[30] = 32000;

                scriptedDemoElement[31] = 10;
                scriptedDemoElementWhen[31] = 32500;

                scriptedDemoElement[32] = 12;
                scriptedDemoElementWhich[32] = 3;
                scriptedDemoElementWhen[32] = 34000;

                scriptedDemoElement[33] = 10;
                scriptedDemoElementWhen[33] = 34500;

                scriptedDemoElement[34] = 12;
                scriptedDemoElementWhich[34] = 2;
                scriptedDemoElementWhen[34] = 36000;

                scriptedDemoElement[35] = 10;
                scriptedDemoElementWhen[35] = 36500;

                scriptedDemoElement[36] = 12;
                scriptedDemoElementWhich[36] = 3;
                scriptedDemoElementWhen[36] = 38000;

                scriptedDemoElement[37] = 10;
                scriptedDemoElementWhen[37] = 38500;

                scriptedDemoElement[38] = 12;
                scriptedDemoElementWhich[38] = 2;
                scriptedDemoElementWhen[38] = 40000;

                scriptedDemoElement[39] = 10;
                scriptedDemoElementWhen[39] = 40500;

                scriptedDemoElement[40] = 12;
                scriptedDemoElementWhich[40] = 0;
                scriptedDemoElementWhen[40] = 42000;

                scriptedDemoElement[41] = 10;
                scriptedDemoElementWhen[41] = 42500;

                // As in monument valley, the closing code 15 step is at index 42 and 44000, right
                // after the last code 10 step at 42500.
                scriptedDemoElement[42] = 15;
                scriptedDemoElementWhen[42] = 44000;

                // 21 instructions
                scriptedDemoText[0] = "earn a high score by completing as many";
                // These five pairs use the same 6000 spacing as the other five-line branches. The
                // second line of entry 1 holds two sentences separated by a double space, and it
                // is stored as a single string.
                scriptedDemoTextTwo[0] = "piles worth 21 points as possible.";
                scriptedDemoTextTime[0] = 0;

                scriptedDemoText[1] = "number cards are worth points equal to their number.";
                scriptedDemoTextTwo[1] = "J, Q and K are worth 10.  A is worth either 1 or 11.";
                scriptedDemoTextTime[1] = 6000;

                scriptedDemoText[2] = "click the add button above a pile to add the";
                scriptedDemoTextTwo[2] = "displayed card to that pile.";
                scriptedDemoTextTime[2] = 12000;

                scriptedDemoText[3] = "if the pile's value exceeds 21, that pile is";
                scriptedDemoTextTwo[3] = "'busted' and can't be used for the rest of the round.";
                scriptedDemoTextTime[3] = 18000;

                scriptedDemoText[4] = "you earn a bonus when all cards have been played.";
                scriptedDemoTextTwo[4] = "the round ends early if you bust all four piles.";
                scriptedDemoTextTime[4] = 24000;

                // All five pairs, indices 0 to 4, are used here.
                scriptedDemoNumText = 5;
                // The offset is 150, the largest of the five modes.
                scriptedDemoInstructionsYAdder = 150;
            }

            // five by five poker
            if (gamemode == 4) {
                // The 5x5 poker branch puts one card into slot 25. It has no nextCard loop, so the
                // addCard calls below are not matched by any draws, unlike the other four
                // branches.
                slot[25].newCard(25);
                // Twenty-one cards are added in this order. That equals the 21 code 11 steps
                // scripted below at the even indices 0 to 40.
                stock.addCard(2);
                stock.addCard(39);
                stock.addCard(13);
                stock.addCard(MENU_HOWTOPLAYFORM11);
                stock.addCard(43);
                stock.addCard(38);
                stock.addCard(10);
                stock.addCard(44);
                stock.addCard(3);
                stock.addCard(49);
                stock.addCard(MENU_HOWTOPLAY21);
                stock.addCard(MENU_GOALBOARD);
                stock.addCard(14);
                stock.addCard(11);
                stock.addCard(MENU_LOCALRANKING);
                stock.addCard(41);
                stock.addCard(48);
                stock.addCard(9);
                stock.addCard(28);
                stock.addCard(7);
                stock.addCard(MENU_EXTRAS);

                // The Which values in this branch run from 0 to 21. All are different except one
                // value, shown below.
                scriptedDemoElement[0] = 11;
                scriptedDemoElementWhich[0] = 0;
                scriptedDemoElementWhen[0] = 2000;

                scriptedDemoElement[1] = 10;
                scriptedDemoElementWhen[1] = 2500;

                scriptedDemoElement[2] = 11;
                scriptedDemoElementWhich[2] = 1;
                scriptedDemoElementWhen[2] = 4000;

                scriptedDemoElement[3] = 10;
                scriptedDemoElementWhen[3] = 4500;

                scriptedDemoElement[4] = 11;
                scriptedDemoElementWhich[4] = 7;
                scriptedDemoElementWhen[4] = 6000;

                scriptedDemoElement[5] = 10;
                scriptedDemoElementWhen[5] = 6500;

                scriptedDemoElement[6] = 11;
                scriptedDemoElementWhich[6] = 11;
                scriptedDemoElementWhen[6] = 8000;

                scriptedDemoElement[7] = 10;
                scriptedDemoElementWhen[7] = 8500;

                scriptedDemoElement[8] = 11;
                scriptedDemoElementWhich[8] = 8;
                scriptedDemoElementWhen[8] = 10000;

                scriptedDemoElement[9] = 10;
                scriptedDemoElementWhen[9] = 10500;

                scriptedDemoElement[10] = 11;
                scriptedDemoElementWhich[10] = 18;
                scriptedDemoElementWhen[10] = 12000;

                scriptedDemoElement[11] = 10;
                scriptedDemoElementWhen[11] = 12500;

                scriptedDemoElement[12] = 11;
                // The value 16 used here appears again at index 28. It is the only Which value
                // this branch uses twice.
                scriptedDemoElementWhich[12] = 16;
                scriptedDemoElementWhen[12] = 14000;

                scriptedDemoElement[13] = 10;
                scriptedDemoElementWhen[13] = 14500;

                scriptedDemoElement[14] = 11;
                scriptedDemoElementWhich[14] = 14;
                scriptedDemoElementWhen[14] = 16000;

                scriptedDemoElement[15] = 10;
                scriptedDemoElementWhen[15] = 16500;

                scriptedDemoElement[16] = 11;
                scriptedDemoElementWhich[16] = 5;
                scriptedDemoElementWhen[16] = 18000;

                scriptedDemoElement[17] = 10;
                scriptedDemoElementWhen[17] = 18500;

                scriptedDemoElement[18] = 11;
                scriptedDemoElementWhich[18] = 21;
                scriptedDemoElementWhen[18] = 20000;

                scriptedDemoElement[19] = 10;
                scriptedDemoElementWhen[19] = 20500;

                scriptedDemoElement[20] = 11;
                scriptedDemoElementWhich[20] = 12;
                scriptedDemoElementWhen[20] = 22000;

                scriptedDemoElement[21] = 10;
                scriptedDemoElementWhen[21] = 22500;

                scriptedDemoElement[22] = 11;
                scriptedDemoElementWhich[22] = 3;
                scriptedDemoElementWhen[22] = 24000;

                scriptedDemoElement[23] = 10;
                scriptedDemoElementWhen[23] = 24500;

                scriptedDemoElement[24] = 11;
                scriptedDemoElementWhich[24] = 15;
                scriptedDemoElementWhen[24] = 26000;

                scriptedDemoElement[25] = 10;
                scriptedDemoElementWhen[25] = 26500;

                scriptedDemoElement[26] = 11;
                scriptedDemoElementWhich[26] = 6;
                scriptedDemoElementWhen[26] = 28000;

                scriptedDemoElement[27] = 10;
                scriptedDemoElementWhen[27] = 28500;

                scriptedDemoElement[28] = 11;
                // This is the second use of 16, after index 12. It is 16000 later in the script,
                // at 30000 compared with 14000.
                scriptedDemoElementWhich[28] = 16;
                scriptedDemoElementWhen[28] = 30000;

                scriptedDemoElement[29] = 10;
                scriptedDemoElementWhen[29] = 30500;

                scriptedDemoElement[30] = 11;
                scriptedDemoElementWhich[30] = 9;
                scriptedDemoElementWhen[30] = 32000;

                scriptedDemoElement[31] = 10;
                scriptedDemoElementWhen[31] = 32500;

                scriptedDemoElement[32] = 11;
                scriptedDemoElementWhich[32] = 10;
                scriptedDemoElementWhen[32] = 34000;

                scriptedDemoElement[33] = 10;
                scriptedDemoElementWhen[33] = 34500;

                scriptedDemoElement[34] = 11;
                scriptedDemoElementWhich[34] = 19;
                scriptedDemoElementWhen[34] = 36000;

                scriptedDemoElement[35] = 10;
                scriptedDemoElementWhen[35] = 36500;

                scriptedDemoElement[36] = 11;
                scriptedDemoElementWhich[36] = 20;
                scriptedDemoElementWhen[36] = 38000;

                scriptedDemoElement[37] = 10;
                scriptedDemoElementWhen[37] = 38500;

                scriptedDemoElement[38] = 11;
                scriptedDemoElementWhich[38] = 2;
                scriptedDemoElementWhen[38] = 40000;

                scriptedDemoElement[39] = 10;
                scriptedDemoElementWhen[39] = 40500;

                scriptedDemoElement[40] = 11;
                scriptedDemoElementWhich[40] = 17;
                scriptedDemoElementWhen[40] = 42000;

                scriptedDemoElement[41] = 10;
                scriptedDemoElementWhen[41] = 42500;

                // The closing code 15 step is again at index 42 and 44000, the same as the
                // monument valley and 21 branches.
                scriptedDemoElement[42] = 15;
                scriptedDemoElementWhen[42] = 44000;

                // 5x5 Poker instructions
                scriptedDemoText[0] = "score as many points as possible by placing";
                // Only four real instruction pairs are written for this mode, at times 0, 6000,
                // 12000 and 18000.
                scriptedDemoTextTwo[0] = "cards to form winning poker hands.";
                scriptedDemoTextTime[0] = 0;

                scriptedDemoText[1] = "click a spot to place the next card there.";
                scriptedDemoTextTwo[1] = "you may form poker hands horizontally or vertically.";
                scriptedDemoTextTime[1] = 6000;

                scriptedDemoText[2] = "you may skip up to three cards by clicking the skip button.";
                scriptedDemoTextTwo[2] = "unused skips are worth bonus points.";
                scriptedDemoTextTime[2] = 12000;

                scriptedDemoText[3] = "you can also click an already-placed card to replace it.";
                scriptedDemoTextTwo[3] = "this will use one of your skips.";
                scriptedDemoTextTime[3] = 18000;

                // Entry 4 is still written, with empty strings and time 0. Any text stored at this
                // index by an earlier setup of a five-line mode is overwritten.
                scriptedDemoText[4] = "";
                scriptedDemoTextTwo[4] = "";
                scriptedDemoTextTime[4] = 0;

                // The count is 4 here even though index 4 was written above. Only indices 0 to 3
                // hold instruction text in this branch.
                scriptedDemoNumText = 4;
                // The offset is 140, close to the 21 branch's 150.
                scriptedDemoInstructionsYAdder = 140;
            }

            // form 11
            if (gamemode == 5) {
                // The form 11 branch fills slots 1 and 3 to 22, which is 21 cards. Slots 0, 2 and
                // every slot above 22 are left unchanged. This fill is denser than the monument
                // valley layout, which has gaps at 9, 17 and 19.
                slot[1].newCard(14);
                slot[3].newCard(28);
                slot[4].newCard(32);
                slot[5].newCard(16);
                slot[6].newCard(38);
                slot[7].newCard(19);
                slot[8].newCard(43);
                slot[9].newCard(0);
                slot[10].newCard(4);
                slot[11].newCard(MENU_CREDITS);
                slot[12].newCard(42);
                slot[13].newCard(25);
                slot[14].newCard(18);
                slot[15].newCard(44);
                slot[16].newCard(27);
                slot[17].newCard(26);
                slot[18].newCard(12);
                slot[19].newCard(20);
                slot[20].newCard(51);
                slot[21].newCard(21);
                slot[22].newCard(46);

                // stock
                // take four cards from it
                for (i = 0; i < 4; i++) {
                    // Four draws here are matched by the four addCard calls below.
                    stock.nextCard();
                }

                // add cards
                stock.addCard(47);
                // The four added cards follow 47, which is added just before this line. They are
                // given in the listed order.
                stock.addCard(38);
                stock.addCard(3);
                stock.addCard(15);

                // The Which values in this branch range from 3 to 22. Three of them are used more
                // than once.
                scriptedDemoElement[0] = 11;
                scriptedDemoElementWhich[0] = 20;
                scriptedDemoElementWhen[0] = 2000;

                scriptedDemoElement[1] = 10;
                scriptedDemoElementWhen[1] = 2500;

                scriptedDemoElement[2] = 11;
                scriptedDemoElementWhich[2] = 21;
                scriptedDemoElementWhen[2] = 4000;

                scriptedDemoElement[3] = 10;
                scriptedDemoElementWhen[3] = 4500;

                scriptedDemoElement[4] = 11;
                scriptedDemoElementWhich[4] = 16;
                scriptedDemoElementWhen[4] = 6000;

                scriptedDemoElement[5] = 10;
                scriptedDemoElementWhen[5] = 6500;

                scriptedDemoElement[6] = 11;
                scriptedDemoElementWhich[6] = 17;
                scriptedDemoElementWhen[6] = 8000;

                scriptedDemoElement[7] = 10;
                scriptedDemoElementWhen[7] = 8500;

                scriptedDemoElement[8] = 11;
                scriptedDemoElementWhich[8] = 12;
                scriptedDemoElementWhen[8] = 10000;

                scriptedDemoElement[9] = 10;
                scriptedDemoElementWhen[9] = 10500;

                scriptedDemoElement[10] = 11;
                scriptedDemoElementWhich[10] = 18;
                scriptedDemoElementWhen[10] = 12000;

                scriptedDemoElement[11] = 10;
                scriptedDemoElementWhen[11] = 12500;

                scriptedDemoElement[12] = 11;
                scriptedDemoElementWhich[12] = 9;
                scriptedDemoElementWhen[12] = 14000;

                scriptedDemoElement[13] = 10;
                scriptedDemoElementWhen[13] = 14500;

                scriptedDemoElement[14] = 11;
                scriptedDemoElementWhich[14] = 19;
                scriptedDemoElementWhen[14] = 16000;

                scriptedDemoElement[15] = 10;
                scriptedDemoElementWhen[15] = 16500;

                scriptedDemoElement[16] = 11;
                scriptedDemoElementWhich[16] = 11;
                scriptedDemoElementWhen[16] = 18000;

                scriptedDemoElement[17] = 10;
                scriptedDemoElementWhen[17] = 18500;

                scriptedDemoElement[18] = 11;
                scriptedDemoElementWhich[18] = 13;
                scriptedDemoElementWhen[18] = 20000;

                scriptedDemoElement[19] = 10;
                scriptedDemoElementWhen[19] = 20500;

                scriptedDemoElement[20] = 11;
                scriptedDemoElementWhich[20] = 10;
                scriptedDemoElementWhen[20] = 22000;

                scriptedDemoElement[21] = 10;
                scriptedDemoElementWhen[21] = 22500;

                scriptedDemoElement[22] = 11;
                scriptedDemoElementWhich[22] = 5;
                scriptedDemoElementWhen[22] = 24000;

                scriptedDemoElement[23] = 10;
                scriptedDemoElementWhen[23] = 24500;

                scriptedDemoElement[24] = 11;
                scriptedDemoElementWhich[24] = 3;
                scriptedDemoElementWhen[24] = 26000;

                scriptedDemoElement[25] = 10;
                scriptedDemoElementWhen[25] = 26500;

                scriptedDemoElement[26] = 11;
                scriptedDemoElementWhich[26] = 14;
                scriptedDemoElementWhen[26] = 28000;

                scriptedDemoElement[27] = 10;
                scriptedDemoElementWhen[27] = 28500;

                // The only code 13 step in this branch is at index 28, time 30000. Like the code
                // 13 steps in monument valley, it is given no Which value.
                scriptedDemoElement[28] = 13;
                scriptedDemoElementWhen[28] = 30000;

                scriptedDemoElement[29] = 10;
                scriptedDemoElementWhen[29] = 30500;

                scriptedDemoElement[30] = 11;
                scriptedDemoElementWhich[30] = 22;
                scriptedDemoElementWhen[30] = 32000;

                scriptedDemoElement[31] = 10;
                scriptedDemoElementWhen[31] = 32500;

                scriptedDemoElement[32] = 11;
                scriptedDemoElementWhich[32] = 15;
                scriptedDemoElementWhen[32] = 34000;

                scriptedDemoElement[33] = 10;
                scriptedDemoElementWhen[33] = 34500;

                scriptedDemoElement[34] = 11;
                scriptedDemoElementWhich[34] = 8;
                scriptedDemoElementWhen[34] = 36000;

                scriptedDemoElement[35] = 10;
                scriptedDemoElementWhen[35] = 36500;

                scriptedDemoElement[36] = 11;
                scriptedDemoElementWhich[36] = 22;
                // The value 22 is used at indices 30, 36 and 42. The value 3 is used at indices 24
                // and 38, so these steps use the same Which value more than once.
                scriptedDemoElementWhen[36] = 38000;

                scriptedDemoElement[37] = 10;
                scriptedDemoElementWhen[37] = 38500;

                scriptedDemoElement[38] = 11;
                scriptedDemoElementWhich[38] = 3;
                scriptedDemoElementWhen[38] = 40000;

                scriptedDemoElement[39] = 10;
                scriptedDemoElementWhen[39] = 40500;

                scriptedDemoElement[40] = 11;
                scriptedDemoElementWhich[40] = 6;
                scriptedDemoElementWhen[40] = 42000;

                scriptedDemoElement[41] = 10;
                scriptedDemoElementWhen[41] = 42500;

                scriptedDemoElement[42] = 11;
                scriptedDemoElementWhich[42] = 22;
                scriptedDemoElementWhen[42] = 44000;

                scriptedDemoElement[43] = 10;
                scriptedDemoElementWhen[43] = 44500;

                // The closing code 15 step is at index 44 and 46000, as in the puzzler branch,
                // after 22 coded steps.
                scriptedDemoElement[44] = 15;
                scriptedDemoElementWhen[44] = 46000;

                // form 11 instructions
                scriptedDemoText[0] = "take all cards from the playfield";
                // These pairs use the same 6000 spacing as the other branches. Entry 2's first
                // line holds two sentences in one string, joined by a double space.
                scriptedDemoTextTwo[0] = "to win the round.";
                scriptedDemoTextTime[0] = 0;

                scriptedDemoText[1] = "you can only remove cards from the playfield";
                scriptedDemoTextTwo[1] = "in groups worth 11 points.";
                scriptedDemoTextTime[1] = 6000;

                scriptedDemoText[2] = "click a card to select it.  when you have selected";
                scriptedDemoTextTwo[2] = "a group worth 11 points, it will disappear.";
                scriptedDemoTextTime[2] = 12000;

                scriptedDemoText[3] = "if you can't form a group worth 11, click the stock";
                scriptedDemoTextTwo[3] = "pile to reveal another card.";
                scriptedDemoTextTime[3] = 18000;

                // As in the poker branch, entry 4 is overwritten with empty strings and time 0, so
                // no earlier text stays in this index.
                scriptedDemoText[4] = "";
                scriptedDemoTextTwo[4] = "";
                scriptedDemoTextTime[4] = 0;

                // Only indices 0 to 3 count as instructions for this mode.
                scriptedDemoNumText = 4;
                // The offset is -20 for this mode, the only negative value among the five
                // branches.
                scriptedDemoInstructionsYAdder = -20;
            }
        }
    }
}
