using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace QuaternionGame
{
    /// <summary>
    /// Draws a backdrop texture with clickable areas over it. Nothing updates or draws while
    /// isVisible is false, which is its starting state.
    /// </summary>
    public class GalaxyMap
    {
        //  Holds a list of mouseclickable areas. This is drawn on top of the galaxytexture
        private List<ButtonNonComponent> listOfClickableAreas;

        private Texture2D texGalaxy;

        private Vector2 vPosition;

        // Determine if this object is being drawn.
        public bool isVisible;

        public GalaxyMap(Texture2D newGalaxyTexture, Vector2 newPosition)
        {
            listOfClickableAreas = new List<ButtonNonComponent>();
            texGalaxy = newGalaxyTexture;
            vPosition = newPosition;
            isVisible = false;
        }

        public void Update(GameTime gameTime)
        {
            if (isVisible)
            {
                // Used for updating the area the mouse is interacting with. Primarily used for highlights
                foreach (ButtonNonComponent node in listOfClickableAreas)
                {
                    node.Update(gameTime);
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (isVisible)
            {
                // The batch is ended before the areas draw, which flushes the backdrop so the
                // areas land on top of it.
                Game1.spriteBatch.Begin();
                Game1.spriteBatch.Draw(texGalaxy, vPosition, Color.White);
                Game1.spriteBatch.End();

                // This is the draw call for creating the highlight effect over a specific area
                foreach (ButtonNonComponent node in listOfClickableAreas)
                {
                    node.Draw(gameTime);
                }
            }
        }

        // Used for child classes
        public void addClickableAreaToGalaxyMap(ButtonNonComponent newClickableArea)
        {
            // Areas are updated and drawn in the order added, so later ones draw over earlier
            // ones. The same area added twice is handled twice.
            listOfClickableAreas.Add(newClickableArea);
        }
    }
}
