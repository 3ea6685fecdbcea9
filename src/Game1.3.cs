/*
 * Draws the card table and its overlays for several card game modes: card slots, card piles, the
 * stock, buttons, the mouse pointer, the title screen, the round banner, the player status line
 * and extra panels for each mode. Each routine reads positions and state from the shared slot,
 * pile, stock and button objects. For FillSolidRect it runs rectangle corners through transform,
 * except on calls with a trailing true argument; DrawRect, DrawCard and the print helpers get
 * untransformed coordinates. Selected and recommended highlights pulse with the millisecond part
 * of the total game time. SetupTitleScreen fills titlecards and the buttons that DrawTitleScreen
 * later reads, and DrawTitleScreen calls it again whenever trial mode no longer matches the
 * layout.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace CardArcade6
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Builds slot `which` in layers: a styled frame if empty, otherwise a card face or back,
        /// then an optional value tag, then the blue selected overlay and the green recommended
        /// overlay, so later layers tint what was drawn before.
        /// </summary>
        void DrawCardSlot(int which, GameTime gameTime)
        {
            if (slot[which].isEmpty())
            {
                // Style 0 paints the empty slot's interior solid black, inset one pixel on every
                // side so the white outline drawn below stays visible.
                if (slot[which].whatStyle() == 0)
                {
                    int x1, y1, x2, y2;

                    x1 = slot[which].returnX();
                    y1 = slot[which].returnY();
                    x2 = x1 + cardwidth;
                    y2 = y1 + cardheight;
                    // Both corners are transformed separately, so the width and height handed to
                    // FillSolidRect are already in screen pixels and scale with the resolution.
                    transform(ref x1, ref y1);
                    transform(ref x2, ref y2);

                    FillSolidRect(x1 + 1, y1 + 1, x2 - x1 - 2, y2 - y1 - 2, Color.Black);
                }

                // Style 2 uses the same inset fill but with a translucent black (alpha 96) instead
                // of an opaque one.
                if (slot[which].whatStyle() == 2)
                {
                    int x1, y1, x2, y2;

                    x1 = slot[which].returnX();
                    y1 = slot[which].returnY();
                    x2 = x1 + cardwidth;
                    y2 = y1 + cardheight;
                    transform(ref x1, ref y1);
                    transform(ref x2, ref y2);

                    FillSolidRect(x1 + 1, y1 + 1, x2 - x1 - 2, y2 - y1 - 2, new Color(0, 0, 0, 96));
                }

                // Style 1 leaves an empty slot invisible, while styles 0 and 2 get an outline;
                // subtracting 1 makes the outline span exactly cardwidth by cardheight units.
                if (slot[which].whatStyle() != 1)
                {
                    DrawRect(slot[which].returnX(), slot[which].returnY(), slot[which].returnX() + cardwidth - 1, slot[which].returnY() + cardheight - 1, Color.White);
                }
            }
            else
            {
                // draw it
                if (slot[which].isFlipped())
                {
                    // Passing -1 as the card index draws the card back instead of a face.
                    DrawCard(slot[which].returnX(), slot[which].returnY(), -1);
                }
                else
                {
                    DrawCard(slot[which].returnX(), slot[which].returnY(), slot[which].whatCard());
                }
            }

            // A value of -1 means no tag. Any other value draws a dark strip 12 units tall that
            // sits just above the slot's top edge and prints the number on it.
            if (slot[which].whatValue() != -1)
            {
                String strval = slot[which].whatValue().ToString();
                // Each digit moves the printed number five units left, so a value of 21 ("21", len
                // 10) starts 10 units left of returnX() + MENU_HOWTOPLAY5X5POKER.
                int len = strval.Length * 5;

                int x1, y1, x2, y2;

                x1 = slot[which].returnX() + 25 - MENU_NETWORKRANKING;
                y1 = slot[which].returnY() - 12;
                x2 = x1 + RB;
                y2 = y1 + 12;

                transform(ref x1, ref y1);
                transform(ref x2, ref y2);

                Color c = new Color(0, 0, 0, 64);

                float dAdjusted = resY / 480.0f / 3.0f;
                dAdjusted *= 0.9f;
                dAdjusted *= sizeReduction;

                FillSolidRect(x1, y1, x2 - x1, y2 - y1, c);

                printtradint(slot[which].returnX() + MENU_HOWTOPLAY5X5POKER - len, slot[which].returnY() - 12,
                            slot[which].whatValue(), Color.White, false);
            }

            // Alpha Z traces a triangle wave once per second: at 0 ms it is 128 - 64 = 64, at 500
            // ms it reaches 128, and at 999 ms it falls back to about 64 (the byte cast truncates
            // 63.9 to 63, giving 65).
            if (slot[which].isSelected())
            {
                byte Z = 128;
                if (gameTime.TotalGameTime.Milliseconds < 500)
                {
                    Z -= (byte)(((500f - (float)gameTime.TotalGameTime.Milliseconds) / 500f) * 64f);
                }
                else
                {
                    Z -= (byte)((((float)gameTime.TotalGameTime.Milliseconds - 500f) / 500f) * 64f);
                }
                Color c = new Color((byte)0, (byte)0, (byte)255, Z);
                int x1, y1, x2, y2;
                x1 = slot[which].returnX();
                y1 = slot[which].returnY();
                x2 = x1 + cardwidth;
                y2 = y1 + cardheight;
                transform(ref x1, ref y1);
                transform(ref x2, ref y2);

                FillSolidRect(x1, y1, x2 - x1, y2 - y1, c);
            }

            // The green hint overlay uses the same pulse as selection, but it only appears when p
            // is 1.
            if (slot[which].isRecommended() && p == 1)
            {
                byte Z = 128;
                if (gameTime.TotalGameTime.Milliseconds < 500)
                {
                    Z -= (byte)(((500f - (float)gameTime.TotalGameTime.Milliseconds) / 500f) * 64f);
                }
                else
                {
                    Z -= (byte)((((float)gameTime.TotalGameTime.Milliseconds - 500f) / 500f) * 64f);
                }
                Color c = new Color((byte)0, (byte)255, (byte)0, Z);
                int x1, y1, x2, y2;
                x1 = slot[which].returnX();
                y1 = slot[which].returnY();
                x2 = x1 + cardwidth;
                y2 = y1 + cardheight;
                transform(ref x1, ref y1);
                transform(ref x2, ref y2);

                FillSolidRect(x1, y1, x2 - x1, y2 - y1, c);
            }
        }

        /// <summary>
        /// Draws pile `which`. An empty pile gets a fixed 45 by 61 frame, and a non-empty pile has
        /// its cards fanned downward. A value tag follows, which can show "?" instead of a number.
        /// </summary>
        void DrawCardPile(int which)
        {
            int cardpilewidth = 45;
            int cardpileheight = 61;
            // Only styles 0 and 2 draw anything for an empty pile; each branch does its own fill
            // and outline, so any other style leaves the spot blank.
            if (pile[which].isEmpty())
            {
                if (pile[which].whatStyle() == 0)
                {
                    int x1, y1, x2, y2;

                    x1 = pile[which].returnX();
                    y1 = pile[which].returnY();
                    x2 = x1 + cardpilewidth;
                    y2 = y1 + cardpileheight;
                    transform(ref x1, ref y1);
                    transform(ref x2, ref y2);

                    // The inset of one pixel on each side keeps the black fill inside the white
                    // outline drawn just after it.
                    FillSolidRect(x1 + 1, y1 + 1, x2 - x1 - 2, y2 - y1 - 2, Color.Black);

                    if (pile[which].whatStyle() == 0)
                    {
                        DrawRect(pile[which].returnX(), pile[which].returnY(), pile[which].returnX() + cardpilewidth - 1, pile[which].returnY() + cardpileheight - 1, Color.White);
                    }
                }

                if (pile[which].whatStyle() == 2) {
                    int x1, y1, x2, y2;

                    x1 = pile[which].returnX();
                    y1 = pile[which].returnY();
                    x2 = x1 + cardpilewidth;
                    y2 = y1 + cardpileheight;
                    transform(ref x1, ref y1);
                    transform(ref x2, ref y2);

                    // Style 2 matches style 0 except that the fill is translucent black with alpha
                    // 96.
                    FillSolidRect(x1 + 1, y1 + 1, x2 - x1 - 2, y2 - y1 - 2, new Color(0, 0, 0, 96));

                    if (pile[which].whatStyle() == 2)
                    {
                        DrawRect(pile[which].returnX(), pile[which].returnY(), pile[which].returnX() + cardpilewidth - 1, pile[which].returnY() + cardpileheight - 1, Color.White);
                    }
                }
            }
            else
            {
                // Card i is drawn i * MENU_HOWTOPLAYTHREEPEAKS units below the pile top, from
                // index 0 upward, so each later card overlaps the one before it and the last card
                // is fully visible.
                for (int i = 0; i < pile[which].howMany(); i++)
                {
                    // A card reporting flipped is drawn as its back (index -1); otherwise its own
                    // card index is drawn face up.
                    if (pile[which].isFlipped(i))
                    {
                        DrawCard(pile[which].returnX(), pile[which].returnY() + i * MENU_HOWTOPLAYTHREEPEAKS, -1);
                    }
                    else
                    {
                        DrawCard(pile[which].returnX(), pile[which].returnY() + i * MENU_HOWTOPLAYTHREEPEAKS, pile[which].whatCard(i));
                    }
                }
            }

            
            // The tag strip is drawn for any value except -1, using the same geometry as a slot
            // tag.
            if (pile[which].whatValue() != -1)
            {
                int len;
                String strval = pile[which].whatValue().ToString();
                len = strval.Length * 5;

                int x1, y1, x2, y2;

                x1 = pile[which].returnX() + 25 - MENU_NETWORKRANKING;
                y1 = pile[which].returnY() - 12;
                x2 = x1 + RB;
                y2 = y1 + 12;

                transform(ref x1, ref y1);
                transform(ref x2, ref y2);

                Color c = new Color(0, 0, 0, 64);

                float dAdjusted = resY / 480.0f / 3.0f;
                dAdjusted *= 0.9f;
                dAdjusted *= sizeReduction;

                FillSolidRect(x1, y1, x2 - x1, y2 - y1, c);

                // A value of -2 keeps the strip but prints "?" in place of a number; the fixed
                // 5-unit shift matches the width of one character.
                if (pile[which].whatValue() != -2)
                {
                    printtradint(pile[which].returnX() + MENU_HOWTOPLAY5X5POKER - len, pile[which].returnY() - 12, pile[which].whatValue(), Color.White, false);
                }
                else {
                    printtradstring(pile[which].returnX() + MENU_HOWTOPLAY5X5POKER - 5, pile[which].returnY() - 12, "?", Color.White, false);
                }
            }
        }

        /// <summary>
        /// Draws the stock as a single card back when it holds cards, then its card count and an
        /// optional pulsing green hint.
        /// </summary>
        void DrawStockPile(GameTime gameTime)
        {
            if (!stock.isEmpty())
            {
                DrawCard(stock.returnX(), stock.returnY(), -1);
            }

            // The count is printed even when the stock is empty, where it shows as "00".
            String num = stock.howMany().ToString();
            // pad it with a 0 if less than two chars
            if (stock.howMany() < 10)
            {
                // Counts below 10 gain a leading zero, so 7 prints as "07"; counts of 10 or more
                // print unchanged.
                num = "0" + num;
            }
            printtradstring(stock.returnX() + 13, stock.returnY() + 25, num, Color.White, false);

            // Unlike the slot hint, this highlight does not check p. Its alpha follows the same
            // 64-128-64 wave over each second.
            if (stock.isRecommended())
            {
                byte Z = 128;
                if (gameTime.TotalGameTime.Milliseconds < 500)
                {
                    Z -= (byte)(((500f - (float)gameTime.TotalGameTime.Milliseconds) / 500f) * 64f);
                }
                else
                {
                    Z -= (byte)((((float)gameTime.TotalGameTime.Milliseconds - 500f) / 500f) * 64f);
                }
                Color c = new Color((byte)0, (byte)255, (byte)0, Z);

                int x1, y1, x2, y2;
                x1 = stock.returnX();
                y1 = stock.returnY();
                x2 = x1 + cardwidth;
                y2 = y1 + cardheight;
                transform(ref x1, ref y1);
                transform(ref x2, ref y2);
                FillSolidRect(x1, y1, x2 - x1, y2 - y1, c);
            }
        }

        /// <summary>
        /// Draws button `which` as a fill in its own color, an outline and its label. Enabled and
        /// disabled buttons use different outline and text colors.
        /// </summary>
        void DrawButton(int which)
        {
            int x1, x2, y1, y2;

            x1 = button[which].returnX();
            y1 = button[which].returnY();
            x2 = x1 + button[which].returnWidth();
            y2 = y1 + button[which].returnHeight();
            transform(ref x1, ref y1);
            transform(ref x2, ref y2);
            // The fill starts one pixel in from the top-left and runs to the far corner, while the
            // outline below spans the full returnWidth by returnHeight with no -1.
            FillSolidRect(x1 + 1, y1 + 1, x2 - x1 - 1, y2 - y1 - 1, button[which].returnColor());
            
            Color drawThis, fontColor;

            // An enabled button gets a white outline and red text; a disabled one uses
            // NETWORK_IDLE for the grey outline and for the dim red text.
            if (button[which].isEnabled())
            {
                drawThis = Color.White;
                fontColor = new Color(200, 0, 0);
            }
            else
            {
                drawThis = new Color(NETWORK_IDLE, NETWORK_IDLE, NETWORK_IDLE);
                fontColor = new Color(NETWORK_IDLE, 0, 0);
            }

            // When resY is exactly 480 the label drops red: enabled text turns white and disabled
            // text turns the same grey as its outline.
            if (resY == 480)
            {
                if (button[which].isEnabled())
                {
                    drawThis = Color.White;
                    fontColor = Color.White;
                }
                else
                {
                    drawThis = new Color(NETWORK_IDLE, NETWORK_IDLE, NETWORK_IDLE);
                    fontColor = new Color(NETWORK_IDLE, NETWORK_IDLE, NETWORK_IDLE);
                }
            }

            DrawRect(button[which].returnX(), button[which].returnY(), button[which].returnX() + button[which].returnWidth(), button[which].returnY() + button[which].returnHeight(), drawThis);

            String quant = button[which].returnLabel();
            // The label is anchored at the button's horizontal midpoint and 4 units above its
            // vertical middle, and it is passed to the six-argument printtradstring overload with
            // a trailing true.
            int x = button[which].returnX() + (int) (button[which].returnWidth() / 2f);
            int y = button[which].returnY() + (button[which].returnHeight() / 2) - 4;
            printtradstring(x, y, button[which].returnLabel(), fontColor, false, true);
        }

        /// <summary>
        /// The bool argument only picks this overload; it is not read. The button is a fixed 91 by
        /// 41 black box at giveupx, giveupy.
        /// </summary>
        void DrawButton(bool giveUp)
        {
            int x1, x2, y1, y2;

            x1 = giveupx;
            y1 = giveupy;
            x2 = x1 + 91;
            y2 = y1 + 41;
            transform(ref x1, ref y1);
            transform(ref x2, ref y2);
            FillSolidRect(x1 + 1, y1 + 1, x2 - x1 - 1, y2 - y1 - 1, Color.Black);

            Color drawThis, fontColor;

            drawThis = Color.White;
            fontColor = new Color(200, 0, 0);

            DrawRect(giveupx, giveupy, giveupx + 91, giveupy + 41, drawThis);

            int x = giveupx + 45;
            int y = giveupy + MENU_HOWTOPLAYTHREEPEAKS - 4;
            // In gamemode 4, once slotsfull is set, the label reads "End" instead of "Give Up".
            if (gamemode == 4 && slotsfull)
            {
                printtradstring(x, y, "End", fontColor, false, true);
            }
            else
            {
                printtradstring(x, y, "Give Up", fontColor, false, true);
            }
        }

        public void DrawMousePointer()
        {
            float fX, fY;
            fX = mouseScreenPosition.X;
            fY = mouseScreenPosition.Y;
            // The stored pointer position goes through the float overload of transform before
            // drawing, so it uses the same coordinate space as everything else. As with any
            // SpriteBatch.Draw, this must run between the batch's Begin and End.
            transform(ref fX, ref fY);
            Vector2 spriteLocation = new Vector2(fX, fY);
            // The pointer sprite is scaled by twice fontSize, so it grows along with the text
            // scale.
            this.spriteBatch.Draw(mousePointer, spriteLocation, null, Color.White, 0, Vector2.Zero, fontSize * 2, SpriteEffects.None, 0);
        }

        // video test: only used to generate needed screenshot/video for three peaks!
        public void SetupVidTest()
        {
            // stock
            for (int i = 0; i < 8; i++)
            {
                // Puts card indices 0 through 7 into the stock.
                stock.addCard(i);
            }

            // pile
            pile[0].newCard(6, false);
            // Gives pile 0 three cards and a tag value of 5, so its stack and tag have content to
            // draw.
            pile[0].newCard(19, false);
            pile[0].newCard(32, false);
            pile[0].newValue(5);
        }

        public void VidTest()
        {
            // Draws a fixed test layout: text at several sizes, a row of card backs and faces, a
            // pile and a button.
            DrawRect(100, 100, 400, 400, Color.White);
            printtradstring(1, 1, "VIDEO TEST", new Color(0, 200, 0), true);
            printtradstring(81, 201, "This is a StRiNg!!!! ...or is it???", new Color(200, 0, 0), true);
            printtradstring(81, 209, "MegaClick blah blah blah three peaks blah blah blah h4x0r blah blah", new Color(200, 0, 200), true);
            printtradstring(81, 217, "yo mama's dead hamster's dead gerbil's dead underwears d00d--", new Color(0,200,200), false);
            // Prints the values 0, 10, ..., 100 in a column 8 units apart, starting at y = 81.
            for (int i = 0; i < 11; i++)
            {
                printtradint(9, 81 + 8 * i, i * 10, new Color(0, 200, 0), true);
            }

            printtradstring(49, 241, "let them", new Color(180, 180, 180), true);
            printlargestring(121, 241, "mo", new Color(200, 200, 200), false, 2);
            printlargestring(153, 241, "0o", new Color(212, 212, 212), false, 3);
            printlargestring(201, 241, "wo", new Color(224, 224, 224), false, 4);
            printlargestring(265, 241, "uv", new Color(236, 236, 236), false, 5);
            printlargestring(345, 241, "e!", new Color(248, 248, 248), false, 6);

            // Draws twelve cards along y = 390 at 52-unit steps from x = 0. The first is the back
            // (-1) and the rest are faces.
            DrawCard(0, 390, -1);
            DrawCard(52, 390, 0);
            DrawCard(104, 390, 14);
            DrawCard(156, 390, 28);
            DrawCard(208, 390, 42);
            DrawCard(260, 390, 4);
            DrawCard(312, 390, 18);
            DrawCard(364, 390, 32);
            DrawCard(416, 390, 46);
            DrawCard(468, 390, 8);
            DrawCard(520, 390, 22);
            DrawCard(572, 390, 36);

            // Slot 0 and the stock only receive positions and state here; this method itself draws
            // only pile 0 and button 0.
            slot[0].setPositionAndStyle(300, MENU_HOWTOPLAYTHREEPEAKS, 0);
            slot[0].newValue(0);
            slot[0].faceUp();

            stock.setPosition(355, MENU_HOWTOPLAYTHREEPEAKS);

            pile[0].setPositionAndStyle(410, MENU_HOWTOPLAYTHREEPEAKS, 0);
            DrawCardPile(0);

            button[0].setPositionAndDim(300, 120, 80, 40);
            button[0].setLabel("button");
            button[0].enable();
            DrawButton(0);
        }

        /// <summary>
        /// Resets the title screen: clears the demo and ranking flags, picks a background, deals
        /// the decorative cards, rebuilds the buttons to fit trial mode and may raise the advertise
        /// screen.
        /// </summary>
        public void SetupTitleScreen()
        {
            inScriptedDemo = false;
            networkRankingOnScreen = false;

            gameOverTime = -20000f;
            Random random = new Random();
            // Random.Next(8) returns 0 through 7, so one of eight backgrounds is chosen each time
            // the title screen is set up.
            whichBackground = random.Next(8);

            deck.resetDeck();
            int which;
            for (int i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; i++)
            {
                // random cards
                which = deck.returnCard();
                // A card is dealt for every entry, but even entries are then overwritten with -1
                // (a back), so the rows alternate back, face, back. DrawTitleScreen reads entries
                // 0 through 19, so this loop must fill at least those.
                if (i % 2 == 0) { which = -1; }
                titlecards[i] = which;
            }

            // things get messed up if we don't disable the other buttons!
            for (int i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; i++)
            {
                // Every button in the range is blanked, disabled, moved to -1,-1 with zero size
                // and set near-black, so no stale layout from another screen survives before the
                // title buttons are placed.
                button[i].setLabel("");
                button[i].disable();
                button[i].setPositionAndDim(-1, -1, 0, 0);
                button[i].setColor(new Color(8, 8, 8));
            }

            for (int i = 0; i < 3; i++)
            {
                button[i].enable();
                // The three main buttons are 170 by 40 at x = 53, 233 and 413 on y = 220, leaving
                // 10 units between them.
                button[i].setPositionAndDim(53 + i * 180, 220, 170, 40);
                switch (i)
                {
                    case 0:
                        button[i].setLabel("new game");
                        break;
                    case 1:
                        button[i].setLabel("help & options");
                        break;
                    case 2:
                        button[i].setLabel("goals & extras");
                        break;
                }
            }

            // titleScreenTrialMode records which layout was built, so DrawTitleScreen can tell
            // when trialMode has changed. The trial layout puts buy and quit side by side at x =
            // 143 and 323; the full layout puts a single quit at 233, under the middle button.
            if (trialMode)
            {
                titleScreenTrialMode = true;
                
                button[3].enable();
                button[3].setPositionAndDim(143, 265, 170, 40);
                button[3].setLabel("buy full game");

                button[4].enable();
                button[4].setPositionAndDim(323, 265, 170, 40);
                button[4].setLabel("quit");
            }
            else
            {
                titleScreenTrialMode = false;

                button[3].enable();
                button[3].setPositionAndDim(233, 265, 170, 40);
                button[3].setLabel("quit");
            }

            altInputSetup();

            // Zero marks the title as not yet shown; DrawTitleScreen replaces it with the game
            // time of its first frame.
            titleScreenTimeAppeared = 0f;

            for (int i = 0; i < 5; i++)
            {
                scriptedDemoText[i] = "";
                scriptedDemoTextTwo[i] = "";
            }
            scriptedDemoNumText = 0;
            // showedAdvertiseScreen is set together with advertiseOnScreen, so the advertise
            // screen is raised at most once while that flag stays true. It needs p to be 0 and
            // more than one game played.
            if (p == 0 && numberOfGamesPlayed > 1 && !showedAdvertiseScreen)
            {
                showedAdvertiseScreen = true;
                advertiseOnScreen = true;
            }
        }

        /// <summary>
        /// Draws the title screen each frame: the version lines, two rows of decorative cards, the
        /// title text and, when input is allowed, the button set matching the current mode.
        /// </summary>
        public void DrawTitleScreen(GameTime gameTime)
        {
            // If trialMode no longer matches the layout SetupTitleScreen built, the buttons are
            // rebuilt before drawing.
            if ((titleScreenTrialMode == true && !trialMode) || (titleScreenTrialMode == false && trialMode))
            {
                SetupTitleScreen();
            }

            // Records the first frame's time only while the value is still the 0 set by
            // SetupTitleScreen.
            if (titleScreenTimeAppeared == 0f)
            {
                titleScreenTimeAppeared = gameTime.TotalGameTime.TotalMilliseconds;
            }

            printlargestring(MENU_STATISTICS, 424, version, new Color(200, 200, 200), false, 0.75f);
            printlargestring(MENU_STATISTICS, 436, version2, new Color(200, 200, 200), false, 0.75f);

            // Two rows of ten cards at y = 41 and y = 361, spaced 54 units from x = 53, read
            // titlecards[0..9] and titlecards[10..19].
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 10; i++)
                {
                    DrawCard(53 + 54 * i, 41 + 320 * j, titlecards[j*10+i]);
                }
            }

            printlargestring(-1, 130, titlestring, Color.White, false, 4.5f);
            printlargestring(-1, 190, "(c) 2009 pat sample", Color.White, false, 1.25f);
            printtradstring(-1, 320, "Select \"how to play\" for guided demos of each game!", Color.White, false);

            // Buttons are drawn only when p is 1 and stallingForTime is false. Trial mode draws
            // buttons 0 to 4 to include "buy full game", and the full game draws 0 to 3.
            if (p == 1 && stallingForTime == false)
            {
                if (trialMode)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        DrawButton(i);
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        DrawButton(i);
                    }
                }

            }

        }

        /// <summary>
        /// Shows the round or stage banner for 1000 ms after roundBoxTime. Once that time passes,
        /// or if round is 0, it clears roundboxvisible, so the banner stays hidden until that flag
        /// is set again.
        /// </summary>
        private void DrawRoundBox(GameTime gameTime)
        {
            if (roundboxvisible)
            {
                if ((gameTime.TotalGameTime.TotalMilliseconds < roundBoxTime + 1000.0) && round != 0)
                {
                    // The 128 by 40 box at 255,217 matches the outline's far corner of 383,257.
                    FillSolidRect(255, 217, 128, 40, Color.Black, true);
                    DrawRect(255, 217, 383, 257, Color.White);

                    int offset = 0;
                    // Two-digit rounds move both the word and the number 5 units left, so round 12
                    // prints starting at 277 and 340.
                    if (round > 9)
                    {
                        offset = -5;
                    }

                    // Challenge mode labels the counter "stage"; every other mode uses "round".
                    string mark;
                    if (challengemode)
                    {
                        mark = "stage";
                    }
                    else
                    {
                        mark = "round";
                    }

                    printtradstring(282 + offset, 233, mark, Color.White, false);
                    printtradint(345 + offset, 233, round, new Color(0, 200, 0), false);
                }
                else
                {
                    roundboxvisible = false;
                }
            }
        }

        /// <summary>
        /// Draws the status text: the player name, round, mode label, timer, bonus threshold and
        /// current score when p is 1, and the high score in every case.
        /// </summary>
        private void DrawPlayerStatus(GameTime gameTime)
        {
            // player name
            if (p == 1)
            {
                // While progmode is 3, the name is hidden during the second half of each second,
                // which makes it blink.
                if (!(progmode == 3 && gameTime.TotalGameTime.Milliseconds > 500))
                {
                    printtradstring(27, MENU_STATISTICS, curPlayerSave.curplayer, new Color(0, 200, 0), false);
                }
            }
            printtradstring(271, MENU_STATISTICS, "high score", new Color(200, 0, 0), false);

            if (p == 1)
            {
                if (round != 0)
                {
                    string word;
                    if (challengemode)
                    {
                        word = "stage";
                    }
                    else
                    {
                        word = "round";
                    }
                    printtradstring(34, 436, word, Color.White, false);
                    printtradint(96, 436, round, new Color(0, 200, 0), false);
                }

                // Later checks override earlier ones: gametype 2 shows "free" even in challenge
                // mode, and challenge beats the default "arcade".
                string xname = "arcade";
                if (challengemode)
                {
                    xname = "challenge";
                }
                if (gametype == 2)
                {
                    xname = "free";
                }
                float xscale = 1f;

                // Challenge mode in gamemode 1 shrinks the label to 0.9 scale.
                if (challengemode && gamemode == 1)
                {
                    xscale = 0.9f;
                }
                printlargestring(34, 419, xname, Color.White, false, xscale);

                bool timerset = curPlayerSave.timerset;

                string strval = "";

                int len;
                if (timerset)
                {
                    printtradstring(434, 419, "time", Color.White, false);
                    Color c;
                    // The time turns red once timeleft is no longer above
                    // MENU_HOWTOPLAYTHREEPEAKS.
                    if (timeleft > MENU_HOWTOPLAYTHREEPEAKS)
                    {
                        c = new Color(0, 200, 0);
                    }
                    else
                    {
                        c = new Color(200, 0, 0);
                    }
                    strval = timeleft.ToString();
                    len = strval.Length;
                    // Right-aligns the time in three 10-unit cells: 45 has 2 characters, so it
                    // shifts 10 and prints at 495. A value with more than 3 digits gives a
                    // negative shift.
                    len = (3 - len) * 10;
                    printtradint(485 + len, 419, timeleft, c, false);
                }

                // The bonus threshold appears only for gametype 1 and only when round is not 3.
                if (gametype == 1 && round != 3)
                {
                    printtradstring(434, 436, "bonus at", Color.White, false);
                    int bon = curPlayerSave.bonusset;
                    printtradint(535, 436, bon, new Color(0, 200, 0), false);
                }

                strval = score1.ToString();
                len = strval.Length;
                // Right-aligns the score in six 10-unit cells: 1234 has 4 characters, a shift of
                // 20, so it prints at x = 49.
                len = (6 - len) * 10;
                printtradint(29 + len, 47, score1, Color.White, false);
            }

            // The high score uses the same six-cell alignment, based at x = 293, and is drawn
            // whatever p is.
            string highval = highscore.ToString();
            int len2 = highval.Length;
            len2 = (6 - len2) * 10;
            printtradint(293 + len2, 47, highscore, Color.White, false);
        }

        /// <summary>
        /// Draws the side panels for each mode: run counts and records in modes 1, 6, 3, 8 and 5,
        /// end-of-round bonus tags in modes 3 and 8, and the point values, NEXT box and payout
        /// table in mode 4.
        /// </summary>
        private void DrawExtraInfo()
        {
            if (gamemode == 1 || gamemode == 6)
            {
                if (p == 1)
                {
                    printtradstring(434, 379, "your run", Color.White, false);
                    printtradstring(434, 396, "best run", Color.White, false);

                    int offset = 0;

                    // One-digit counts move one 10-unit cell right, so 7 and 12 end at the same
                    // right edge.
                    if (currun < 10)
                    {
                        offset = 1;
                    }

                    printtradint(534 + offset * 10, 379, currun, new Color(0, 200, 0), false);

                    offset = 0;
                    // Records are indexed by gamemode - 1, so mode 1 reads gamerecord[0] and mode
                    // 6 reads gamerecord[5].
                    if (hs.gamerecord[gamemode - 1] < 10)
                    {
                        offset = 1;
                    }

                    printtradint(534 + offset * 10, 396, hs.gamerecord[gamemode - 1], new Color(200, 0, 0), false);
                }
            }

            if (gamemode == 3 || gamemode == 8)
            {
                if (p == 1)
                {
                    printtradstring(259, 419, "no of 21s", Color.White, false);
                    printtradstring(259, 436, "record", Color.White, false);

                    int offset = 0;
                    if (currun < 10)
                    {
                        offset = 1;
                    }
                    printtradint(369 + offset * 10, 419, currun, new Color(0, 200, 0), false);

                    offset = 0;
                    if (hs.gamerecord[gamemode - 1] < 10)
                    {
                        offset = 1;
                    }
                    printtradint(369 + offset * 10, 436, hs.gamerecord[gamemode - 1], new Color(200, 0, 0), false);

                    // When endround is 1, each of the first four piles totalling 17 to 20 gets a
                    // bonus tag worth (value - 16) * 1000, so 17 shows 1000 and 20 shows 4000. A
                    // total of 21 or anything below 17 gets no tag.
                    if (endround == 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            int val = 0;
                            if (pile[i].whatValue() >= 17 && pile[i].whatValue() < 21)
                            {
                                val = (pile[i].whatValue() - 16) * 1000;

                                // The +25 and -25 cancel, so the tag lines up with the pile's left
                                // edge and sits 38 units above its top, with the box drawn 8 units
                                // higher still.
                                int x1 = pile[i].returnX() + 25 - 25;
                                int y1 = pile[i].returnY() - 33 - 5;

                                FillSolidRect(x1, y1 - 8, 50, 25, new Color(0, 0, 0, 96), true);
                                

                                printtradstring(x1, y1 - 8, "bonus", Color.White, false);
                                printtradstring(x1 + 5, y1 + 4, val.ToString(), new Color(0, 200, 0), false);
                            }
                        }
                    }
                }
            }
            if (gamemode == 4)
            {
                // each value to be shown
                Color drawThis = new Color(0, 0, 0, 64);
                // The five pointvalue entries are stacked 66 units apart from y = 77 +
                // MENU_STATISTICS, each on an RB-wide translucent strip, moved left 5 units per
                // digit.
                for (int i = 0; i < 5; i++)
                {
                    int x = 457;
                    int y = 77 + i * 66 + MENU_STATISTICS;

                    FillSolidRect(452, 77 + i * 66 + MENU_STATISTICS, RB, 12, drawThis, true);
                    String quant = pointvalue[i].ToString();
                    int len = quant.Length * 5;
                    printtradstring(x+25-len, y, quant, Color.White, false);
                }

                // draw the next card box
                {
                    // The NEXT label box runs from 520,43 to 580,55 and is transformed the same
                    // way as the slot corners.
                    int x1 = 520;
                    int y1 = 43;
                    int x2 = 580;
                    int y2 = 55;
                    transform(ref x1, ref y1);
                    transform(ref x2, ref y2);

                    FillSolidRect(x1, y1, x2 - x1, y2 - y1, drawThis);
                }
                printtradstring(528, 43, "NEXT", Color.White, false);

                // draw stats
                {
                    // The payout panel is 148 by 256 at 23,91, matching the outline's far corner
                    // of 171,347.
                    FillSolidRect(23, 91, 148, 256, new Color(8, 8, 8), true);

                    DrawRect(23, 91, 171, 91 + 256, Color.White);

                    Color val1 = new Color(0, 200, 0);
                    Color val2 = new Color(200, 0, 200);
                    printtradstring(26, 95, "---PAYOUTS---", val1, false);

                    printtradstring(26, 111, "royal flush  ", val1, false);
                    printtradstring(26, 124, "........30000", val2, false);

                    printtradstring(26, 137, "straight     ", val1, false);
                    printtradstring(26, 150, "flush        ", val1, false);
                    // The payout is printed on the same row as "flush" with leading spaces, so its
                    // dots start after the word; "jacks or better" below uses the same overlay
                    // trick.
                    printtradstring(26, 150, "     ...20000", val2, false);

                    printtradstring(26, 163, "4 of a kind ", val1, false);
                    printtradstring(26, 176, "........12000", val2, false);

                    printtradstring(26, 189, "full house   ", val1, false);
                    printtradstring(26, 202, "........10000", val2, false);

                    printtradstring(26, 215, "straight     ", val1, false);
                    printtradstring(26, 228, ".........7000", val2, false);

                    printtradstring(26, 241, "flush        ", val1, false);
                    printtradstring(26, 254, ".........6000", val2, false);

                    printtradstring(26, 267, "3 of a kind  ", val1, false);
                    printtradstring(26, 280, ".........4000", val2, false);

                    printtradstring(26, 293, "two pair     ", val1, false);
                    printtradstring(26, 306, ".........2000", val2, false);

                    printtradstring(26, 319, "jacks or     ", val1, false);
                    printtradstring(26, 332, "better       ", val1, false);
                    printtradstring(26, 332, "      ...1000", val2, false);
                }
            }

            if (gamemode == 5)
            {
                if (p == 1)
                {
                    // Mode 5 repeats the run and record pattern of modes 1 and 6, with the numbers
                    // based at x = 544 instead of 534.
                    printtradstring(434, 379, "no of 11s", Color.White, false);
                    printtradstring(434, 396, "record", Color.White, false);

                    int offset = 0;

                    if (currun < 10)
                    {
                        offset = 1;
                    }

                    printtradint(544 + offset * 10, 379, currun, new Color(0, 200, 0), false);

                    offset = 0;
                    if (hs.gamerecord[gamemode - 1] < 10)
                    {
                        offset = 1;
                    }
                    printtradint(544 + offset * 10, 396, hs.gamerecord[gamemode - 1], new Color(200, 0, 0), false);
                }
            }
        }
    }
}
