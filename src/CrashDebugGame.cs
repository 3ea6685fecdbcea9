/*
 * Shows a fallback screen for an exception it is given. The constructor keeps the exception and
 * sets up its own graphics device manager and content manager. Initialize derives a text scale
 * from the display height, and LoadContent then loads the font and creates the sprite batch. Each
 * Draw prints an apology line, the exception message and the stack trace in white on black until
 * the Back button on the first gamepad is pressed.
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
    public class CrashDebugGame : Game
    {
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        private readonly Exception exception;
        private ContentManager content;
		/// <summary>
		/// Multiplier applied to every string's scale so text grows with the screen; it is set in
		/// Initialize, before LoadContent and Draw use it.
		/// </summary>
		private float fontSize;

        public CrashDebugGame (Exception exception)
        {
            this.exception = exception;
            // The manager is not stored; constructing it attaches it to this game, which is what
            // provides GraphicsDevice to LoadContent and Draw.
            new GraphicsDeviceManager (this);
            // A separate ContentManager over this game's services, rooted at Content; the crash
            // font is loaded through it.
            content = new ContentManager (Services);
            content.RootDirectory = "Content";
        }

        protected override void Initialize ()
        {
            int screenHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            // Scale relative to a 600-pixel-high display: a 1080-pixel display gives 1.8, and a
            // 600-pixel one gives 1.0.
            fontSize = (float)screenHeight/(float)600;
            base.Initialize ();
        }

        protected override void LoadContent ()
        {
            font = content.Load<SpriteFont> ("tradfontsmall");
            spriteBatch = new SpriteBatch (GraphicsDevice);
        }

        protected override void Update (GameTime gameTime)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                Exit();

            base.Update (gameTime);
        }

        protected override void Draw (GameTime gameTime)
        {
            GraphicsDevice.Clear (Color.Black);
            spriteBatch.Begin ();

            DrawString ("sorry,  cardarcade  has  crashed.  please  post  this  info  to",
              new Vector2 (100, 100), 0.25f, Color.White);
            DrawString ("the forums at www.cardforums.example.  press  back  to  exit.",
              new Vector2 (100, 120), 0.25f, Color.White);
            // Message and stack trace are read on every frame, so exception must not be null when
            // this game runs.
            DrawString (string.Format ("Exception: {0}", exception.Message),
              new Vector2 (100, 140), 0.25f, Color.White);
            // The heading ends in a newline, so the trace starts on the next line and its later
            // lines continue downward from y 160.
            DrawString (string.Format ("Stack Trace:\n{0}", exception.StackTrace), 
              new Vector2 (100, 160), 0.25f, Color.White);

            spriteBatch.End ();
            base.Draw (gameTime);
        }

		void DrawString (string gameString, Vector2 position, float size, Color color)
		{
			// A zero origin makes position the top-left corner of the text, and rotation 0 with no
			// effects draws it upright. The final scale is size times fontSize, e.g. 0.25 × 1.8 =
			// 0.45 on a 1080-pixel display.
			Vector2 origin = new Vector2 (0.0f, 0.0f);
			byte alpha = color.A;

			// this way allows controlling the size
			spriteBatch.DrawString (font, gameString, position, color, 0, origin, size * fontSize, 
			                        SpriteEffects.None, 0);
		}
    }
}
