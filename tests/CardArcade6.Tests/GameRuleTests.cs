/*
 * Drives each card game's rules through TestGame: every test starts a game, overwrites slots,
 * piles or the stock with chosen cards, then clicks and checks the cards, the score and the
 * round's condition text. The tests pass -1 to newCard to empty a slot.
 */
using System;
using System.Linq;
using Xunit;

namespace CardArcade6.Tests
{
    /// <summary>Each game's rules through its own click path. Cards: rank = card % 13, suit = card / 13.</summary>
    public class GameRuleTests
    {
        [Fact]
        public void ThreePeaksTakesAdjoiningRanksWithAceAndKingAndCompletesTheRound()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Three Peaks");
                McCardSlot[] slot = game.Slots;
                // Empties the 30 tableau slots and then refills only slots 0 and 1; slot 30 is the
                // waste card that taken cards land on.
                for (int i = 0; i < 30; i++) slot[i].newCard(-1);
                slot[0].newCard(12);
                slot[1].newCard(5);
                slot[30].newCard(13);
                // Rank 5 is not next to the waste's rank 0 (card 13), so the click is refused and
                // slot 1 keeps its card.
                game.ClickSlot(1);
                Assert.Equal(5, slot[1].whatCard());
                // Rank 12 on rank 0 is taken because ranks wrap round; the first card of the run
                // scores 100.
                game.ClickSlot(0);
                Assert.Equal(12, slot[30].whatCard());
                Assert.Equal(100, game.Score);
                // Rank 11 on the new waste rank 12 is the second card of the run and adds 200 (100
                // to 300); it also clears the tableau.
                slot[1].newCard(11);
                game.ClickSlot(1);
                Assert.Equal(300, game.Score);
                Assert.Equal("Round completed!", game.Condition);
                game.Until(() => !game.Get<bool>("waitingforbonus"));
                // Once the bonus wait ends, the score gains 1000 per card left in the stock plus
                // 50 per unit of timeleft. For example, 4 stock cards and 30 left give 300 + 1500
                // + 4000 = 5800.
                int stock = game.Get<McStockPile>("stock").howMany();
                Assert.Equal(1000 * stock, game.Get<int>("stockbonus"));
                Assert.Equal(50 * game.Get<int>("timeleft"), game.Get<int>("timebonus"));
                Assert.Equal(300 + game.Get<int>("timebonus") + 1000 * stock, game.Score);
            });
        }

        [Fact]
        public void ThreePeaksEndsTheRoundWithNoMoreMovesWhenTheStockIsOutAndNothingFits()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Three Peaks");
                McCardSlot[] slot = game.Slots;
                for (int i = 0; i < 30; i++) slot[i].newCard(-1);
                // Slot 0 holds rank 5 and the waste holds rank 10 (card 10); the stock is drained
                // and then given only card 23 (rank 10, suit 1).
                slot[0].newCard(5);
                slot[30].newCard(10);
                McStockPile stock = game.Get<McStockPile>("stock");
                while (!stock.isEmpty()) stock.nextCard();
                stock.addCard(23);
                // Clicks at (25, 42) past the stock's returned position. The last stock card turns
                // over as rank 10, which still doesn't fit rank 5, so with the stock empty the
                // round ends.
                game.ClickAt(stock.returnX() + 25, stock.returnY() + 42);
                Assert.Equal(23, slot[30].whatCard());
                Assert.Equal("No more moves!", game.Condition);
                game.Until(() => game.Get<int>("progmode") == 3 && game.Get<int>("round") == 2);
            });
        }

        [Fact]
        public void FiveOnThreePlaysOntoTheSameRankOrSuitAndWinsWithAnEmptyHand()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("5-On-3");
                McCardSlot[] slot = game.Slots;
                // The clicks pick a hand card (slots 3-7) and then the card to play it on. Hand
                // slot 4 (rank 5, suit 0) fails on slot 1 (rank 7, suit 1), while slot 3 (rank 0,
                // suit 2) goes onto slot 0 (rank 0, suit 1) by rank.
                int[] cards = { 13, 20, 40, 26, 5, 30, -1, -1 };
                for (int i = 0; i < 8; i++) slot[i].newCard(cards[i]);
                int value = slot[0].whatValue();
                game.ClickSlot(4);
                game.ClickSlot(1);
                Assert.Equal(20, slot[1].whatCard());
                game.ClickSlot(3);
                game.ClickSlot(0);
                Assert.Equal(26, slot[0].whatCard());
                // A play adds 600 to the pile's value but not yet to the score.
                Assert.Equal(value + 600, slot[0].whatValue());
                Assert.Equal(0, game.Score);
                // An empty stock and a hand of only card 30 (rank 4, suit 2), which goes on slot
                // 0's card 26 by suit. That empties the hand and sets the score to the pile value
                // asserted above.
                game.Set("stock", new McStockPile());
                for (int i = 3; i < 8; i++) slot[i].newCard(i == 5 ? 30 : -1);
                game.ClickSlot(5);
                game.ClickSlot(0);
                Assert.Equal(value + 600, game.Score);
                Assert.Equal("Round completed!", game.Condition);
            }, full: true);
        }

        [Fact]
        public void TwentyOneScoresAPileOfExactlyTwentyOneAndRefusesABustPile()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("21");
                McCardSlot[] slot = game.Slots;
                // Slot 0 is the card to place, and buttons 0-3 put it on piles 0-3.
                McCardPile[] pile = game.Piles;
                for (int i = 0; i < 4; i++) pile[i].emptyPile();
                pile[0].newCard(7, false);
                pile[0].newCard(0, false);
                slot[0].newCard(8);
                // Ranks 7, 0 and 8 complete a scoring pile, which empties while the score rises by
                // 1100.
                game.ClickButton(0);
                Assert.True(pile[0].isEmpty());
                Assert.Equal(100 + 1000, game.Score);
                pile[1].newCard(8, false);
                pile[1].newCard(9, false);
                slot[0].newCard(10);
                // Ranks 8, 9 and 10 bust: the label reads Bust, and a second click leaves slot 0's
                // card as it was, so the busted pile takes no more.
                game.ClickButton(1);
                Assert.Equal("Bust", game.MenuButtons[1].returnLabel());
                int shown = slot[0].whatCard();
                game.ClickButton(1);
                Assert.Equal(shown, slot[0].whatCard());
                pile[3].newValue(19);
                // With the stock emptied, playing the last card ends the round, and the pile bonus
                // comes to 3000 once the wait is over.
                game.Set("stock", new McStockPile());
                slot[0].newCard(2);
                game.ClickButton(2);
                Assert.Equal("Round completed!", game.Condition);
                game.Until(() => !game.Get<bool>("waitingforbonus"));
                Assert.Equal(3000, game.Get<int>("pilebonus"));
            }, full: true);
        }

        [Fact]
        public void FiveByFivePokerScoresAFinishedRowAndEndsWhenTheGridIsFull()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("5x5 Poker");
                McCardSlot[] slot = game.Slots;
                // Row 0 gets cards 0, 2, 4 and 6, all suit 0, and slot 25 holds the next card, 8.
                for (int i = 0; i < 25; i++) slot[i].newCard(i < 4 ? 2 * i : -1);
                slot[25].newCard(8);
                // Placing card 8 finishes row 0 as five suit-0 cards, worth 6000 both in the row's
                // points and in the score.
                game.ClickSlot(4);
                Assert.Equal(8, slot[4].whatCard());
                Assert.Equal(6000, game.Get<int[]>("pointvalue")[0]);
                Assert.Equal(6000, game.Score);
                for (int i = 0; i < 3; i++) game.Piles[0].newCard(51, false);
                // With button 0 disabled, clicking the filled slot 0 changes neither it nor the
                // next card in slot 25.
                game.MenuButtons[0].disable();
                int next = slot[25].whatCard();
                game.ClickSlot(0);
                Assert.Equal(0, slot[0].whatCard());
                Assert.Equal(next, slot[25].whatCard());
                // Fills slots 5-23 with cards 20-38, so placing into slot 24 fills the grid and
                // ends the round.
                for (int i = 5; i < 24; i++) slot[i].newCard(i + 15);
                game.ClickSlot(24);
                Assert.Equal("Round completed!", game.Condition);
            }, full: true);
        }

        [Fact]
        public void FormElevenRemovesUncoveredCardsWorthElevenAndWinsWhenCleared()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Form-11");
                McCardSlot[] slot = game.Slots;
                // Of the 22 tableau slots only 0, 3, 4 and 12 keep cards; slot 22 is the card that
                // selections pair with.
                for (int i = 0; i < 22; i++) slot[i].newCard(-1);
                slot[0].newCard(9);
                slot[3].newCard(1);
                slot[4].newCard(2);
                slot[12].newCard(3);
                slot[22].newCard(4);
                // Slot 0, with slots 3 and 4 still filled, refuses selection, while slot 12
                // accepts it.
                game.ClickSlot(0);
                Assert.False(slot[0].isSelected());
                game.ClickSlot(12);
                Assert.True(slot[12].isSelected());
                // Ranks 3 and 4 make a pair the game accepts: slot 12 empties and the score goes
                // to 800.
                game.ClickSlot(22);
                Assert.True(slot[12].isEmpty());
                Assert.Equal(800, game.Score);
                slot[0].newCard(-1);
                slot[3].newCard(-1);
                slot[4].newCard(-1);
                slot[20].newCard(5);
                slot[22].newCard(2);
                // Ranks 5 and 2 sum to 7 as 3 and 4 did; taking the last tableau card completes
                // the round.
                game.ClickSlot(20);
                game.ClickSlot(22);
                Assert.Equal("Round completed!", game.Condition);
            }, full: true);
        }
    }
}
