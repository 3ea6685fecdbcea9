/*
 * Checks the card model classes directly, and the local ranking insert through a running game.
 * Cards are numbers 0 to 51 whose rank and suit the slots and piles derive, an empty slot or an
 * index past a pile's end giving -1. The stock is checked as a stack with a way to add under it.
 * The ranking case calls UpdateRanking by reflection and reads the Highscores arrays it fills.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace CardArcade6.Tests
{
    public class ModelTests
    {
        [Fact]
        public void DeckDealsFiftyTwoDistinctCardsAndReshufflesAfterTheLast()
        {
            Deck deck = new Deck();
            // Each pass takes 52 cards and sorts them, so each must be 0 to 51 exactly once; the
            // second pass shows the deck starts a full new cycle after its last card.
            for (int pass = 0; pass < 2; pass++)
                Assert.Equal(Enumerable.Range(0, 52), Enumerable.Range(0, 52).Select(i => deck.returnCard()).OrderBy(c => c));
        }

        [Fact]
        public void SlotsAndPilesTellRankAndSuit()
        {
            // These triples fit rank = card mod 13 and suit = card div 13; for example 27 gives
            // rank 1 and suit 2, and 51 gives rank 12 and suit 3.
            int[] cards = { 0, 12, 13, 27, 40, 51 };
            int[] ranks = { 0, 12, 0, 1, 1, 12 };
            int[] suits = { 0, 0, 1, 2, 3, 3 };
            McCardPile pile = new McCardPile();
            for (int i = 0; i < cards.Length; i++)
            {
                McCardSlot slot = new McCardSlot();
                slot.newCard(cards[i]);
                // Each card is appended, so pile index i holds cards[i] and index cards.Length, 6,
                // is past the end.
                pile.newCard(cards[i], false);
                Assert.Equal(ranks[i], slot.whatRank());
                Assert.Equal(suits[i], slot.whatSuit());
                Assert.Equal(ranks[i], pile.whatRank(i));
                Assert.Equal(suits[i], pile.whatSuit(i));
            }
            Assert.Equal(-1, new McCardSlot().whatRank());
            Assert.Equal(-1, new McCardSlot().whatSuit());
            Assert.Equal(-1, pile.whatSuit(cards.Length));
        }

        [Fact]
        public void StockAddOnBottomKeepsTheOrder()
        {
            McStockPile stock = new McStockPile();
            stock.addCard(1);
            stock.addCard(2);
            stock.addCard(3);
            // addCard puts each card on top and nextCard takes from the top, so 3, 2, 1 come off
            // first and 9, put under them, comes last.
            stock.addOnBottom(9);
            Assert.Equal(new[] { 3, 2, 1, 9 }, Enumerable.Range(0, 4).Select(i => stock.nextCard()));
            Assert.True(stock.isEmpty());
        }

        [Fact]
        public void LocalRankingInsertsAtTheTopMiddleAndEndOfItsTwenty()
        {
            GameThread.Play(game =>
            {
                Highscores hs = game.Get<Highscores>("hs");
                game.Set("gametype", 1);
                game.Set("gamemode", 2);
                int[] scores = { 80000, 60000, 18000, 100 };
                // With the table's entries 76500, 73000, 69500, 66000, 62500, 59000 and so on,
                // 80000 goes first; then 60000 follows 80000 and five defaults at 6; 18000 just
                // fits at 19; 100 gets 20, off the twenty-entry table.
                int[] ranks = { 0, 6, 19, 20 };
                for (int i = 0; i < scores.Length; i++)
                {
                    game.Set("progmode", 5);
                    game.Set("score1", scores[i]);
                    // Call picks the first Game1 method with this name and this many arguments.
                    game.Call("UpdateRanking", new GameTime());
                    Assert.Equal(ranks[i], game.Get<int>("myrank"));
                }
                // With gametype 1 and gamemode 2 the scores land in the twenty entries from index
                // 20; index 0, still 76500, shows the first table unchanged.
                int[] table = hs.highScores.Skip(20).Take(20).ToArray();
                Assert.Equal(new[] { 80000, 76500, 73000, 69500, 66000, 62500, 60000, 59000 }, table.Take(8));
                Assert.Equal(new[] { 20500, 18000 }, table.Skip(18));
                Assert.Equal(76500, hs.highScores[0]);
            });
        }
    }
}
