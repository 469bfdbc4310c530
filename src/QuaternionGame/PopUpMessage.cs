/*
 * Shows a line of text for a limited time: Update counts the remaining milliseconds down by the
 * frame's elapsed time, and Draw renders the text only while that count is above zero. The count
 * can go negative, and setTimeRemaining can bring the message back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuaternionGame {
    public class PopUpMessage {
        private string message;
        private int timeRemainingMs;
        private Vector2 vPosition;
        private Color messageColor;

        public PopUpMessage( string newMessage, int newTimeRemainingMs = 200 ) {
            message = newMessage;
            timeRemainingMs = newTimeRemainingMs;
            // Centres the text horizontally and puts its bottom edge on the bottom of the galaxy
            // map; for example, an 800-wide window and 200-wide text give x = 300.
            vPosition = new Vector2( ( Game1.windowWidth - Game1.damageTakenFont.MeasureString( message ).X ) / 2, Game1.galaxyMapOffset.Y + Game1.texGalaxyMap.Height - Game1.damageTakenFont.MeasureString( message ).Y );
            messageColor = Color.White;
        }

        public virtual void Update( GameTime gameTime ) {
            timeRemainingMs -= Game1.currentGameTime.ElapsedGameTime.Milliseconds;
        }

        public virtual void Draw( GameTime gameTime ) {
            if ( timeRemainingMs > 0 ) {
                Game1.spriteBatch.Begin();
                Game1.DrawText( message, vPosition, messageColor, 1f, true );
                Game1.spriteBatch.End();
            }
        }

        public string getMessage() {
            return message;
        }

        public void setTimeRemaining( int newTimeRemaining ) {
            timeRemainingMs = newTimeRemaining;
        }

        public int getTimeRemaining() {
            return timeRemainingMs;
        }

        public void setColor( Color newColor ) {
            messageColor = newColor;
        }
    }
}
