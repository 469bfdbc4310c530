/*
 * Groups a background texture and a list of ButtonNonComponent areas into one panel that starts
 * hidden. While isVisible is false, Update and Draw do nothing, so its buttons neither respond to
 * the mouse nor render.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

/**
 * An onscreen interactive screen that is the backdrop for various buttons on the screen.
 * The screen may have more than one button on it.
 */

namespace QuaternionGame
{
    public class InteractiveScreen
    {
        private List<ButtonNonComponent> listOfClickableAreas;
        private Texture2D texBackground;
        private Vector2 vPosition;
        public bool isVisible;

        public InteractiveScreen(Texture2D newBackgroundTexture, Vector2 newPosition)
        {
            listOfClickableAreas = new List<ButtonNonComponent>();
            texBackground = newBackgroundTexture;
            vPosition = newPosition;
            isVisible = false;
        }

        public void Update(GameTime gameTime)
        {
            if (isVisible)
            {
                foreach (ButtonNonComponent b in listOfClickableAreas)
                {
                    b.Update(gameTime);
                }
            }
        }

        /// <summary>
        /// The background is drawn in its own Begin/End pair before the buttons, since each button
        /// opens and closes the shared Game1.spriteBatch itself; drawing it first puts the buttons
        /// on top.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            if (isVisible)
            {
                Game1.spriteBatch.Begin();

                Game1.spriteBatch.Draw(texBackground, vPosition, Color.White);

                Game1.spriteBatch.End();

                foreach (ButtonNonComponent b in listOfClickableAreas)
                {
                    b.Draw(gameTime);
                }
            }
        }

        /// <summary>
        /// Buttons keep their own screen positions, and the panel's position does not offset them.
        /// </summary>
        public void addClickableArea(ButtonNonComponent newClickableArea)
        {
            listOfClickableAreas.Add(newClickableArea);
        }
    }
}
