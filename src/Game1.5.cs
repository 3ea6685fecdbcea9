/*
 * Turns gamepad and keyboard state into cursor movement and button actions for the game. Outside
 * the scripted demo it moves a free cursor with the sticks and d-pad. In the alternative input
 * modes chosen in curPlayerSave, a held direction instead jumps the cursor to the nearest
 * registered target that way, with auto-repeat while held. It then clamps the cursor to 640 by 480
 * and fires click, shortcut, back and start actions through latch flags that rearm on release,
 * passing them to OnLButtonDown, ProcessInput, ProcessMenu and the menu setup methods. During the
 * scripted demo it instead plays timed cursor moves and clicks from the demo arrays. In both cases
 * mousePosition is the logical cursor and mouseScreenPosition eases toward it at the end.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CardArcade6
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Each block below reads fresh pad and keyboard state and updates shared Game1 fields, and
        /// later blocks depend on earlier ones in the same call: the direction blocks build the
        /// target subset that the nearest-target search uses, and the clamp runs after both kinds
        /// of cursor move, so the block order should be kept.
        /// </summary>
        private void updateMouse(GameTime gameTime)
        {
            Vector2 buttonPosition;

            // diagDir holds the code from an analog stick in alternative mode and standardDir the
            // code from the d-pad or arrow keys; both are tested against 0 up, 1 down, 2 left, 3
            // right, 4 up-left, 5 up-right, 6 down-left and 7 down-right, with -1 meaning no
            // direction.
            int diagDir;
            int standardDir;

            Vector2 oldDistFromMouse;

            int l1;
            int l2;

            // Index into altInputElementSubsetTargets of the closest candidate found so far, -1
            // until one is found; newTargetDist holds that candidate's distance on each axis.
            int newTarget;
            Vector2 newTargetDist;
            double newTargetRealDist;
            double oldTargetRealDist;

            Vector2 difference;

            // The live branch handles player input; the demo branch ignores every control except
            // Start or Enter.
            if (!inScriptedDemo)
            {
                // thumbsticks

                GamePadState thumbstickPad = GamePad.GetState(curplayerindex);

                // left stick

                buttonPosition = thumbstickPad.ThumbSticks.Left;

                // Each axis has a 0.05 dead zone, and deflection past it on either axis moves the
                // cursor directly by up to 10 pixels per frame, e.g. X at 0.5 moves 5 pixels
                // right; Y is subtracted because stick up reads positive while screen Y grows
                // downward.
                if(buttonPosition.X > 0.05f || buttonPosition.X < -0.05f || buttonPosition.Y > 0.05f || buttonPosition.Y < -0.05f)
                {
                    // In alternative mode this stick picks a direction code further down instead,
                    // so it must not also move the cursor freely.
                    if (curPlayerSave.altInputLStick == false)
                    {
                        mousePosition.X += buttonPosition.X * 10f;
                        mousePosition.Y -= buttonPosition.Y * 10f;
                        // Setting mouseScreenPosition to the same point skips the easing at the
                        // end so free motion is drawn without lag, and lastInputWasAlt false marks
                        // the cursor as freely placed.
                        mouseScreenPosition = mousePosition;
                        lastInputWasAlt = false;
                    }
                }

                // right stick

                GamePadState thumbstickPad2 = GamePad.GetState(curplayerindex);

                // The right stick follows the left stick's rule with its own flag, so when both
                // are free and deflected their moves add up in the same frame.
                buttonPosition = thumbstickPad2.ThumbSticks.Right;

                if (buttonPosition.X > 0.05f || buttonPosition.X < -0.05f || buttonPosition.Y > 0.05f || buttonPosition.Y < -0.05f)
                {
                    if (curPlayerSave.altInputRStick == false)
                    {
                        mousePosition.X += buttonPosition.X * 10f;
                        mousePosition.Y -= buttonPosition.Y * 10f;
                        mouseScreenPosition = mousePosition;
                lastInputWasAlt = false;
                    }
                }

                // digital pad

                if (curPlayerSave.altInputDigital == false)
                {
                    GamePadState digitalPad = GamePad.GetState(curplayerindex);
                    // Arrow keys share the d-pad's velocity model: a press first zeroes velocity
                    // pointing the other way, then adds mouseAccel each frame.
                    if (digitalPad.DPad.Left == ButtonState.Pressed || (Keyboard.GetState().IsKeyDown(Keys.Left)))
                    {
                        if (mouseVelocity.X > 0f)
                        {
                            mouseVelocity.X = 0f;
                        }
                        // The step is taken while the speed is still under mouseMaxVelocity, so
                        // the last one can pass it; e.g. with mouseAccel 1.5 and mouseMaxVelocity
                        // 4 the speed goes 1.5, 3, 4.5 and stays there.
                        if (mouseVelocity.X > -mouseMaxVelocity)
                        {
                            mouseVelocity.X -= mouseAccel; // move left
                        }
                    }

                    GamePadState digitalPad2 = GamePad.GetState(curplayerindex);
                    if (digitalPad2.DPad.Right == ButtonState.Pressed || (Keyboard.GetState().IsKeyDown(Keys.Right)))
                    {
                        if (mouseVelocity.X < 0f)
                        {
                            mouseVelocity.X = 0f;
                        }
                        if (mouseVelocity.X < mouseMaxVelocity)
                        {
                            mouseVelocity.X += mouseAccel; // move right
                        }
                    }

                    GamePadState digitalPad3 = GamePad.GetState(curplayerindex);
                    // Up lowers the Y velocity because screen Y grows downward.
                    if (digitalPad3.DPad.Up == ButtonState.Pressed || (Keyboard.GetState().IsKeyDown(Keys.Up)))
                    {
                        if (mouseVelocity.Y > 0f)
                        {
                            mouseVelocity.Y = 0f;
                        }
                        if (mouseVelocity.Y > -mouseMaxVelocity)
                        {
                            mouseVelocity.Y -= mouseAccel; // move forwards
                        }
                    }

                    GamePadState digitalPad4 = GamePad.GetState(curplayerindex);
                    if (digitalPad4.DPad.Down == ButtonState.Pressed || (Keyboard.GetState().IsKeyDown(Keys.Down)))
                    {
                        if (mouseVelocity.Y < 0f)
                        {
                            mouseVelocity.Y = 0f;
                        }
                        if (mouseVelocity.Y < mouseMaxVelocity)
                        {
                            mouseVelocity.Y += mouseAccel; // move backwards
                        }
                    }

                    // slow down horiz

                    GamePadState digitalPad5 = GamePad.GetState(curplayerindex);
                    GamePadState digitalPad6 = GamePad.GetState(curplayerindex);
                    // With neither left nor right held on pad or keyboard, horizontal velocity
                    // drops to zero at once, so the cursor never coasts.
                    if (digitalPad5.DPad.Left == ButtonState.Released && digitalPad6.DPad.Right == ButtonState.Released)
                    {
                        if (Keyboard.GetState().IsKeyUp(Keys.Left))
                        {
                            if (Keyboard.GetState().IsKeyUp(Keys.Right))
                            {
                                mouseVelocity.X = 0f;
                            }
                        }
                    }

                    // kill horiz

                    GamePadState digitalPad11 = GamePad.GetState(curplayerindex);
                    GamePadState digitalPad12 = GamePad.GetState(curplayerindex);
                    // Holding both opposite directions also cancels the axis; without this, the
                    // right press, applied after the left one, would leave a rightward velocity.
                    if ((digitalPad11.DPad.Left == ButtonState.Pressed && digitalPad12.DPad.Right == ButtonState.Pressed) || (Keyboard.GetState().IsKeyDown(Keys.Left) && Keyboard.GetState().IsKeyDown(Keys.Right)))
                    {
                        mouseVelocity.X = 0f;
                    }

                    // slow down vert

                    GamePadState digitalPad7 = GamePad.GetState(curplayerindex);
                    GamePadState digitalPad8 = GamePad.GetState(curplayerindex);
                    if (digitalPad7.DPad.Up == ButtonState.Released && digitalPad8.DPad.Down == ButtonState.Released)
                    {
                        if (Keyboard.GetState().IsKeyUp(Keys.Up))
                        {
                            if (Keyboard.GetState().IsKeyUp(Keys.Down))
                            {
                                mouseVelocity.Y = 0f;
                            }
                        }
                    }

                    // kill vert

                    GamePadState digitalPad9 = GamePad.GetState(curplayerindex);
                    GamePadState digitalPad10 = GamePad.GetState(curplayerindex);
                    // The same rule applies to up and down held together.
                    if ((digitalPad9.DPad.Up == ButtonState.Pressed && digitalPad10.DPad.Down == ButtonState.Pressed) || (Keyboard.GetState().IsKeyDown(Keys.Up) && Keyboard.GetState().IsKeyDown(Keys.Down)))
                    {
                        mouseVelocity.Y = 0f;
                    }

                    // The three moves below have disjoint conditions, so at most one runs per
                    // frame: horizontal only, vertical only, or diagonal.
                    if (mouseVelocity.X != 0f && mouseVelocity.Y == 0f)
                    {
                        mousePosition.X += mouseVelocity.X;
                        mouseScreenPosition = mousePosition;
                        lastInputWasAlt = false;
                    }
                    if (mouseVelocity.Y != 0f && mouseVelocity.X == 0f)
                    {
                        mousePosition.Y += mouseVelocity.Y;
                        mouseScreenPosition = mousePosition;
                        lastInputWasAlt = false;
                    }
                    // For diagonals the smaller magnitude is raised to the larger one with each
                    // axis keeping its sign, giving 45 degree motion; e.g. velocity (6, -2) keeps
                    // X, sets Y to -6 and moves by (6, -6). The change is written back into
                    // mouseVelocity, so it carries into the next frame.
                    if (mouseVelocity.X != 0f && mouseVelocity.Y != 0f)
                    {
                        bool standard = true;

                        // Equal magnitudes stay in the standard case, which copies X into Y.
                        if (Math.Abs(mouseVelocity.Y) > Math.Abs(mouseVelocity.X))
                        {
                            standard = false;
                        }

                        if (standard)
                        {
                            if (mouseVelocity.Y > 0f && mouseVelocity.X > 0f)
                            {
                                mouseVelocity.Y = mouseVelocity.X;
                            }
                            if (mouseVelocity.Y > 0f && mouseVelocity.X < 0f)
                            {
                                mouseVelocity.Y = -mouseVelocity.X;
                            }
                            if (mouseVelocity.Y < 0f && mouseVelocity.X > 0f)
                            {
                                mouseVelocity.Y = -mouseVelocity.X;
                            }
                            if (mouseVelocity.Y < 0f && mouseVelocity.X < 0f)
                            {
                                mouseVelocity.Y = mouseVelocity.X;
                            }
                        }
                        else
                        {
                            if (mouseVelocity.Y > 0f && mouseVelocity.X > 0f)
                            {
                                mouseVelocity.X = mouseVelocity.Y;
                            }
                            if (mouseVelocity.Y > 0f && mouseVelocity.X < 0f)
                            {
                                mouseVelocity.X = -mouseVelocity.Y;
                            }
                            if (mouseVelocity.Y < 0f && mouseVelocity.X > 0f)
                            {
                                mouseVelocity.X = -mouseVelocity.Y;
                            }
                            if (mouseVelocity.Y < 0f && mouseVelocity.X < 0f)
                            {
                                mouseVelocity.X = mouseVelocity.Y;
                            }
                        }
                        mousePosition.X += mouseVelocity.X;
                        mousePosition.Y += mouseVelocity.Y;
                        mouseScreenPosition = mousePosition;
                    lastInputWasAlt = false;
                    }
                }

                // Both codes restart at -1 each call, so a direction acts only while it is held in
                // this frame.
                diagDir = -1;
                standardDir = -1;

                if (curPlayerSave.altInputLStick == true)
                {
                    // The right stick is read only when the left stick gave -1, so the left stick
                    // wins when both are in alternative mode.
                    diagDir = AnalogDirection(curplayerindex, true);
                }
                if (curPlayerSave.altInputRStick == true && diagDir == -1)
                {
                    diagDir = AnalogDirection(curplayerindex, false);
                }

                // alt input

                if (curPlayerSave.altInputDigital == true)
                {
                    // Later checks overwrite earlier ones. The diagonal tests come after the
                    // single directions, so up and left on the pad give 2, then 0, then 4. The
                    // keyboard checks come after the pad, so a held arrow replaces the pad's code.
                    GamePadState pad1 = GamePad.GetState(curplayerindex);
                    if ((pad1.DPad.Left == ButtonState.Pressed))
                    {
                        standardDir = 2;
                    }

                    GamePadState pad4 = GamePad.GetState(curplayerindex);
                    if ((pad4.DPad.Right == ButtonState.Pressed))
                    {
                        standardDir = 3;
                    }

                    GamePadState pad6 = GamePad.GetState(curplayerindex);
                    if ((pad6.DPad.Up == ButtonState.Pressed))
                    {
                        standardDir = 0;
                    }

                    GamePadState pad7 = GamePad.GetState(curplayerindex);
                    if ((pad7.DPad.Down == ButtonState.Pressed))
                    {
                        standardDir = 1;
                    }

                    GamePadState pad9 = GamePad.GetState(curplayerindex);
                    GamePadState pad10 = GamePad.GetState(curplayerindex);
                    if ((pad9.DPad.Up == ButtonState.Pressed) && (pad10.DPad.Left == ButtonState.Pressed))
                    {
                        standardDir = 4;
                    }

                    GamePadState pad11 = GamePad.GetState(curplayerindex);
                    GamePadState pad12 = GamePad.GetState(curplayerindex);
                    if ((pad11.DPad.Up == ButtonState.Pressed) && (pad12.DPad.Right == ButtonState.Pressed))
                    {
                        standardDir = 5;
                    }

                    GamePadState pad13 = GamePad.GetState(curplayerindex);
                    GamePadState pad14 = GamePad.GetState(curplayerindex);
                    if ((pad13.DPad.Down == ButtonState.Pressed) && (pad14.DPad.Left == ButtonState.Pressed))
                    {
                        standardDir = 6;
                    }

                    GamePadState pad15 = GamePad.GetState(curplayerindex);
                    GamePadState pad16 = GamePad.GetState(curplayerindex);
                    if ((pad15.DPad.Down == ButtonState.Pressed) && (pad16.DPad.Right == ButtonState.Pressed))
                    {
                        standardDir = 7;
                    }

                    // Arrow keys also feed this mode; with left and right both held, right is
                    // checked later and gives 3.
                    if (Keyboard.GetState().IsKeyDown(Keys.Left))
                    {
                        standardDir = 2;
                    }

                    if (Keyboard.GetState().IsKeyDown(Keys.Right))
                    {
                        standardDir = 3;
                    }

                    if (Keyboard.GetState().IsKeyDown(Keys.Up))
                    {
                        standardDir = 0;
                    }

                    if (Keyboard.GetState().IsKeyDown(Keys.Down))
                    {
                        standardDir = 1;
                    }

                    if ((Keyboard.GetState().IsKeyDown(Keys.Up)) && Keyboard.GetState().IsKeyDown(Keys.Left))
                    {
                        standardDir = 4;
                    }

                    if ((Keyboard.GetState().IsKeyDown(Keys.Up)) && Keyboard.GetState().IsKeyDown(Keys.Right))
                    {
                        standardDir = 5;
                    }

                    if ((Keyboard.GetState().IsKeyDown(Keys.Down)) && Keyboard.GetState().IsKeyDown(Keys.Left))
                    {
                        standardDir = 6;
                    }

                    if ((Keyboard.GetState().IsKeyDown(Keys.Down)) && Keyboard.GetState().IsKeyDown(Keys.Right))
                    {
                        standardDir = 7;
                    }
                }

                // do input

                altInputNumSubsetElements = 0;

                // The subset was emptied just above, and each direction that fires appends every
                // target lying strictly beyond the cursor on that side, e.g. left keeps targets
                // with smaller X. standardDir and diagDir are tested separately, so if they hold
                // different codes both blocks append to the same subset.
                if(standardDir == 2 || diagDir == 2)
                {
                    // canPressLeft allows one move per press; it is cleared here and set again on
                    // release or by the auto-repeat timer below.
                    if (canPressLeft == true)
                    {
                        canPressLeft = false;
                        lastInputWasAlt = true;

                        // Only the first move of a hold stamps inputTime; repeat moves leave it to
                        // the timer, so the 750 ms delay counts from the first press.
                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        // Strict comparison excludes targets at the cursor's exact X, so the
                        // target the cursor sits on is not picked again.
                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            if (mousePosition.X > altInputElementTargets[l1].X)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                // Right keeps targets with greater X.
                if (standardDir == 3 || diagDir == 3)
                {
                    if (canPressRight == true)
                    {
                        canPressRight = false;
                        lastInputWasAlt = true;

                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            if (mousePosition.X < altInputElementTargets[l1].X)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                if(standardDir == 0 || diagDir == 0)
                {
                    if (canPressUp == true)
                    {
                        canPressUp = false;
                        lastInputWasAlt = true;

                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            // Up keeps targets with smaller Y, since screen Y grows downward.
                            if (mousePosition.Y > altInputElementTargets[l1].Y)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                // Down keeps targets with greater Y.
                if (standardDir == 1 || diagDir == 1)
                {
                    if (canPressDown == true)
                    {
                        canPressDown = false;
                        lastInputWasAlt = true;

                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            if (mousePosition.Y < altInputElementTargets[l1].Y)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                // diagonals

                if (standardDir == 4 || diagDir == 4)
                {
                    // A diagonal needs both of its axis latches free and clears both, and it keeps
                    // only targets beyond the cursor on both axes at once; up-left means smaller X
                    // and smaller Y.
                    if (canPressUp == true && canPressLeft == true)
                    {
                        canPressUp = false;
                        canPressLeft = false;
                        lastInputWasAlt = true;

                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            if (mousePosition.X > altInputElementTargets[l1].X && mousePosition.Y > altInputElementTargets[l1].Y)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                // Up-right keeps targets with greater X and smaller Y.
                if (standardDir == 5 || diagDir == 5)
                {
                    if (canPressUp == true && canPressRight == true)
                    {
                        canPressUp = false;
                        canPressRight = false;
                        lastInputWasAlt = true;

                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            if (mousePosition.X < altInputElementTargets[l1].X && mousePosition.Y > altInputElementTargets[l1].Y)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                // Down-left keeps targets with smaller X and greater Y.
                if (standardDir == 6 || diagDir == 6)
                {
                    if (canPressDown == true && canPressLeft == true)
                    {
                        canPressDown = false;
                        canPressLeft = false;
                        lastInputWasAlt = true;

                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            if (mousePosition.X > altInputElementTargets[l1].X && mousePosition.Y < altInputElementTargets[l1].Y)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                // Down-right keeps targets with greater X and greater Y.
                if (standardDir == 7 || diagDir == 7)
                {
                    if (canPressDown == true && canPressRight == true)
                    {
                        canPressDown = false;
                        canPressRight = false;
                        lastInputWasAlt = true;

                        if (repeatingInput == false)
                        {
                            inputTime = gameTime.TotalGameTime.TotalMilliseconds;
                        }

                        for (l1 = 0; l1 < altInputNumElements; l1++)
                        {
                            if (mousePosition.X < altInputElementTargets[l1].X && mousePosition.Y < altInputElementTargets[l1].Y)
                            {
                                altInputElementSubsetTargets[altInputNumSubsetElements] = altInputElementTargets[l1];
                                altInputNumSubsetElements++;
                            }
                        }
                    }
                }

                // return back inputs

                GamePadState pad17 = GamePad.GetState(curplayerindex);
                // A direction latch rearms only when its pad button and key are up and no stick
                // code that includes that side is active, so holding up-left on a stick keeps both
                // left and up latched. Rearming sets inputTime to -4000, which fails the inputTime
                // > 0 test below and stops auto-repeat, and it clears repeatingInput.
                if (pad17.DPad.Left == ButtonState.Released && diagDir != 2 && diagDir != 4 && diagDir != 6 && Keyboard.GetState().IsKeyUp(Keys.Left) && canPressLeft == false)
                {
                    canPressLeft = true;
                    inputTime = -4000f;
                    repeatingInput = false;
                }

                GamePadState pad18 = GamePad.GetState(curplayerindex);
                if (pad18.DPad.Right == ButtonState.Released && diagDir != 3 && diagDir != 5 && diagDir != 7 && Keyboard.GetState().IsKeyUp(Keys.Right) && canPressRight == false)
                {
                    canPressRight = true;
                    inputTime = -4000f;
                    repeatingInput = false;
                }

                GamePadState pad19 = GamePad.GetState(curplayerindex);
                if (pad19.DPad.Up == ButtonState.Released && diagDir != 0 && diagDir != 4 && diagDir != 5 && Keyboard.GetState().IsKeyUp(Keys.Up) && canPressUp == false)
                {
                    canPressUp = true;
                    inputTime = -4000f;
                    repeatingInput = false;
                }

                GamePadState pad20 = GamePad.GetState(curplayerindex);
                if (pad20.DPad.Down == ButtonState.Released && diagDir != 1 && diagDir != 6 && diagDir != 7 && Keyboard.GetState().IsKeyUp(Keys.Down) && canPressDown == false)
                {
                    canPressDown = true;
                    inputTime = -4000f;
                    repeatingInput = false;
                }

                GamePadState pad21 = GamePad.GetState(curplayerindex);
                // The Start, shortcut and back latches rearm the same way and also reset the
                // repeat timer, so releasing one of them after use while a direction is held
                // cancels that direction's auto-repeat.
                if (pad21.Buttons.Start == ButtonState.Released && Keyboard.GetState().IsKeyUp(Keys.Enter) && canPressStart == false)
                {
                    canPressStart = true;
                    inputTime = -4000f;
                    repeatingInput = false;
                }

                // The shortcut latch watches whichever pad button the save selects, plus Tab in
                // every case; if shortcutButton matches none of the three values, canPressShortcut
                // is not rearmed here.
                if (curPlayerSave.shortcutButton == RB)
                {
                    GamePadState pad22 = GamePad.GetState(curplayerindex);
                    if (pad22.Buttons.RightShoulder == ButtonState.Released && Keyboard.GetState().IsKeyUp(Keys.Tab) && canPressShortcut == false)
                    {
                        canPressShortcut = true;
                        inputTime = -4000f;
                        repeatingInput = false;
                    }
                }
                else if (curPlayerSave.shortcutButton == LB)
                {
                    GamePadState pad22 = GamePad.GetState(curplayerindex);
                    if (pad22.Buttons.LeftShoulder == ButtonState.Released && Keyboard.GetState().IsKeyUp(Keys.Tab) && canPressShortcut == false)
                    {
                        canPressShortcut = true;
                        inputTime = -4000f;
                        repeatingInput = false;
                    }
                }
                else if (curPlayerSave.shortcutButton == Y)
                {
                    GamePadState pad22 = GamePad.GetState(curplayerindex);
                    if (pad22.Buttons.Y == ButtonState.Released && Keyboard.GetState().IsKeyUp(Keys.Tab) && canPressShortcut == false)
                    {
                        canPressShortcut = true;
                        inputTime = -4000f;
                        repeatingInput = false;
                    }
                }

                GamePadState gamepad = GamePad.GetState(curplayerindex);
                // Back is pad B, pad Back or Escape, and all three must be up before canPressB
                // rearms.
                if (gamepad.Buttons.B == ButtonState.Released)
                {
                    GamePadState gamepad2 = GamePad.GetState(curplayerindex);
                    if (gamepad2.Buttons.Back == ButtonState.Released && Keyboard.GetState().IsKeyUp(Keys.Escape) && canPressB == false)
                    {
                        canPressB = true;
                        inputTime = -4000f;
                        repeatingInput = false;
                    }
                }

                // Once inputTime is 750 ms in the past, all four direction latches rearm and
                // inputTime moves 250 ms later, so a held direction fires on the next frame and
                // then about every 250 ms. Example: a press at 10000 ms repeats just after 10750,
                // 11000, 11250 and so on.
                if (gameTime.TotalGameTime.TotalMilliseconds > inputTime + 750f && inputTime > 0f)
                {
                    repeatingInput = true;
                    canPressLeft = true;
                    canPressRight = true;
                    canPressUp = true;
                    canPressDown = true;
                    inputTime += 250f;
                }

                // Picks the subset target nearest to the cursor in straight-line distance and
                // jumps there. mouseScreenPosition is left behind, so the drawn cursor eases to
                // the target over the next frames.
                if(altInputNumSubsetElements != 0)
                {
                    newTarget = -1;
                    // A start of 999 on each axis is about 1412.8 pixels, so any candidate closer
                    // than that replaces it, and the <= test lets a later candidate win a tie.
                    newTargetDist.X = 999f;
                    newTargetDist.Y = 999f;

                    for(l2 = 0; l2 < altInputNumSubsetElements; l2++)
                    {
                        oldDistFromMouse = Vector2.Zero;

                        oldDistFromMouse.X = Math.Abs(mousePosition.X - altInputElementSubsetTargets[l2].X);
                        oldDistFromMouse.Y = Math.Abs(mousePosition.Y - altInputElementSubsetTargets[l2].Y);

                        // oldTargetRealDist is this candidate's distance and newTargetRealDist the
                        // best so far; the multiply by 1 leaves the value unchanged.
                        oldTargetRealDist = Math.Sqrt((double)((oldDistFromMouse.X * oldDistFromMouse.X * 1f) + (oldDistFromMouse.Y * oldDistFromMouse.Y)));
                        newTargetRealDist = Math.Sqrt((double)((newTargetDist.X * newTargetDist.X * 1f) + (newTargetDist.Y * newTargetDist.Y)));

                        if(oldTargetRealDist <= newTargetRealDist)
                        {
                            newTarget = l2;
                            newTargetDist = oldDistFromMouse;
                        }
                    }

                    if (newTarget != -1)
                    {
                        // lastInputWasAlt is set true by whichever direction block filled the
                        // subset in this call, so the jump follows that direction press.
                        if (lastInputWasAlt == true)
                        {
                            mousePosition = altInputElementSubsetTargets[newTarget];
                        }
                    }
                }

                // Clamping comes after every cursor move in the live branch, so neither free
                // motion nor a target jump leaves the 0 to 640 and 0 to 480 range; the demo branch
                // does not clamp.
                if (mousePosition.X < 0f)
                {
                    mousePosition.X = 0f;
                }
                if (mousePosition.X > 640f)
                {
                    mousePosition.X = 640f;
                }
                if (mousePosition.Y < 0f)
                {
                    mousePosition.Y = 0f;
                }
                if (mousePosition.Y > 480f)
                {
                    mousePosition.Y = 480f;
                }

                // click left mouse

                GamePadState pad23 = GamePad.GetState(curplayerindex);
                // A press of A or Space counts once: mouseCanClick stays false until both are
                // released.
                if (pad23.Buttons.A == ButtonState.Released && Keyboard.GetState().IsKeyUp(Keys.Space) && mouseCanClick == false)
                {
                    mouseCanClick = true;
                }

                GamePadState pad24 = GamePad.GetState(curplayerindex);
                if (pad24.Buttons.A == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Space))
                {
                    // Clicks reach OnLButtonDown only while p is 1; otherwise the latch stays
                    // armed.
                    if (mouseCanClick == true && p == 1)
                    {
                        mouseCanClick = false;
                        OnLButtonDown(gameTime);
                    }
                }

                // shortcut

                if (curPlayerSave.shortcutButton == RB)
                {
                    GamePadState pad25 = GamePad.GetState(curplayerindex);
                    if (pad25.Buttons.RightShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Tab))
                    {
                        // The shortcut acts only when p is 1, progmode is 3 and no menu is open.
                        // It sets whatclickedon to 3 and, on first use, starts the clock with
                        // lastTick set to now, all before calling ProcessInput.
                        if (canPressShortcut == true && p == 1 && progmode == 3 && inMenu == false)
                        {
                            canPressShortcut = false;

                            whatclickedon = 3;

                            if (timeticking == false)
                            {
                                timeticking = true;
                                lastTick = gameTime.TotalGameTime.TotalMilliseconds;
                            }

                            ProcessInput(gameTime);
                        }
                    }
                }
                else if (curPlayerSave.shortcutButton == LB)
                {
                    GamePadState pad25 = GamePad.GetState(curplayerindex);
                    if (pad25.Buttons.LeftShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Tab))
                    {
                        // Same rule as the right shoulder branch, for the left shoulder button.
                        if (canPressShortcut == true && p == 1 && progmode == 3 && inMenu == false)
                        {
                            canPressShortcut = false;

                            whatclickedon = 3;

                            if (timeticking == false)
                            {
                                timeticking = true;
                                lastTick = gameTime.TotalGameTime.TotalMilliseconds;
                            }

                            ProcessInput(gameTime);
                        }
                    }
                }
                else if (curPlayerSave.shortcutButton == Y)
                {
                    GamePadState pad25 = GamePad.GetState(curplayerindex);
                    if (pad25.Buttons.Y == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Tab))
                    {
                        // Same rule again, for the Y face button.
                        if (canPressShortcut == true && p == 1 && progmode == 3 && inMenu == false)
                        {
                            canPressShortcut = false;

                            whatclickedon = 3;

                            if (timeticking == false)
                            {
                                timeticking = true;
                                lastTick = gameTime.TotalGameTime.TotalMilliseconds;
                            }

                            ProcessInput(gameTime);
                        }
                    }
                }

                // menu

                GamePadState gamepad3 = GamePad.GetState(curplayerindex);
                GamePadState gamepad4 = GamePad.GetState(curplayerindex);
                // B, Back or Escape fires once per press. The three menu flags are tested as
                // separate ifs, so each one that is true when reached runs its action: leave the
                // open menu through ProcessMenu with -1 and exitingMenu set, go from the mode menu
                // back to the title screen, or go from the game menu to the mode menu.
                if (gamepad3.Buttons.B == ButtonState.Pressed || gamepad4.Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                {
                    if (canPressB == true)
                    {
                        canPressB = false;

                        if (inMenu == true) // exit menu
                        {
                            exitingMenu = true;
                            ProcessMenu(gameTime, -1);
                        }
                        if (inModeMenu == true)
                        {
                            inModeMenu = false;
                            SetupTitleScreen();
                        }
                        if (inGameMenu == true)
                        {
                            SetupModeMenu();
                        }
                    }
                }

                GamePadState pad26 = GamePad.GetState(curplayerindex);
                // Start or Enter fires once per press. A pad that reports itself disconnected
                // while p is 1, progmode is 3 and no menu is open also takes this path without any
                // press, so the menu opens.
                if (((pad26.Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Enter)) && canPressStart == true) || (pad26.IsConnected == false && p == 1 && inMenu == false && progmode == 3))
                {
                    canPressStart = false;

                    // During play this opens menu 10 and stores the cursor in mousePositionPaused.
                    // In a menu, or at progmode 0 with p at 1, Start acts as a click and clears
                    // the click latch, so A and Space must be released before the next click.
                    if (inMenu == false && progmode == 3) // enter menu
                    {
                        whichMenu = 10;
                        mousePositionPaused = mousePosition;
                        SetupMenu();
                    }
                    else if (inGameMenu == true || inMenu == true || inModeMenu == true || (p == 1 && progmode == 0))
                    {
                        mouseCanClick = false;
                        OnLButtonDown(gameTime);
                    }
                }
            }
            else // demo video
            {
                // Demo events run only while progmode is 3, and at most one runs per call, so
                // events due at the same moment go out on successive frames.
                if (progmode == 3)
                {
                    // scriptedDemoElementWhen holds each event's offset from
                    // scriptedDemoTimeStarted. scriptedDemoElementUpTo advances after every event
                    // code, including codes with no case, which do nothing.
                    if (gameTime.TotalGameTime.TotalMilliseconds > scriptedDemoTimeStarted + scriptedDemoElementWhen[scriptedDemoElementUpTo])
                    {
                        switch (scriptedDemoElement[scriptedDemoElementUpTo])
                        {
                            case 11: // mouse to slot
                                // scriptedDemoElementWhich picks the slot; the cursor goes 25
                                // pixels right of and 42 below its position.
                                mousePosition.X = slot[scriptedDemoElementWhich[scriptedDemoElementUpTo]].returnX() + 25;
                                mousePosition.Y = slot[scriptedDemoElementWhich[scriptedDemoElementUpTo]].returnY() + 42;
                                break;
                            case 12: // mouse to button
                                // Centres the cursor horizontally on the chosen button and places
                                // it 11 pixels below the button's vertical centre.
                                mousePosition.X = button[scriptedDemoElementWhich[scriptedDemoElementUpTo]].returnX() + (button[scriptedDemoElementWhich[scriptedDemoElementUpTo]].returnWidth() / 2f);
                                mousePosition.Y = button[scriptedDemoElementWhich[scriptedDemoElementUpTo]].returnY() + 11 + (button[scriptedDemoElementWhich[scriptedDemoElementUpTo]].returnHeight() / 2f);
                                break;
                            case 13: // mouse to stock
                                // Same offsets as for a slot, applied to the stock.
                                mousePosition.X = stock.returnX() + 25;
                                mousePosition.Y = stock.returnY() + 42;
                                break;
                            case 10: // leftbuttonclick
                                // Clicks wherever the last move event left the cursor.
                                OnLButtonDown(gameTime);
                                break;
                            // When p is 0 (attract mode), the demo returns to the title
                            // screen and steps scriptedDemoUpTo through 0..4 in a loop. Otherwise
                            // the demo gives way to a real game from round 1 with the score reset.
                            case 15: // END
                                if (p == 0)
                                {
                                    progmode = 0;
                                    scriptedDemoUpTo++;
                                    if (scriptedDemoUpTo == 5)
                                    {
                                        scriptedDemoUpTo = 0;
                                    }
                                    SetupTitleScreen();
                                }
                                else
                                {
                                    // Clearing inScriptedDemo makes the next call take the live
                                    // branch.
                                    inScriptedDemo = false;
                                    score1 = 0;
                                    currentscore = score1;
                                    round = 1;
                                    StartRound(gameTime);
                                }
                                break;
                        }
                        scriptedDemoElementUpTo++;
                    }

                    GamePadState pad26 = GamePad.GetState(curplayerindex);
                    // When p is 1, Start or Enter skips the rest of the demo and starts round 1
                    // with the score reset, as the END event does. canPressStart is cleared, so
                    // the same held press does not open the menu once live input resumes.
                    if (pad26.Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Enter))
                    {
                            if (p == 1 && progmode == 3)
                            {
                                canPressStart = false;
                                inScriptedDemo = false;
                                score1 = 0;
                                currentscore = score1;
                                round = 1;
                                StartRound(gameTime);
                            }
                    }
                }
            }

            // update stuff

            if (mousePosition != mouseScreenPosition)
            {
                // mouseScreenPosition closes a quarter of its gap to mousePosition each call, e.g.
                // a 40 pixel gap becomes 30, then 22.5. Free movement sets both equal and skips
                // this, while target jumps and demo moves ease in.
                difference = (mousePosition - mouseScreenPosition) / 4f;
                mouseScreenPosition += difference;
            }
        }
        
    }
}
