/*
 * Adds no behaviour of its own; it passes the background texture and screen position straight to
 * InteractiveScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuaternionGame {
    public class PlanetScreen : InteractiveScreen {
        public PlanetScreen( Texture2D newBackgroundTexture, Vector2 newPosition ) : base( newBackgroundTexture, newPosition ) { }
    }
}
