using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

/**
 * Many of the buttons marked with Component may later be converted to ButtonNonComponent.
 * Using Monogame GameComponents is generally not recommended because they cause
 * considerable overhead.
 */

namespace QuaternionGame
{
    /// <summary>
    /// Component form of the button. The Game updates and draws it once it is added to Components.
    /// Click and texture rules match ButtonNonComponent, but there are no hover hints.
    /// </summary>
    public class Button : DrawableGameComponent
    {
        /// <summary>
        /// Static and shared by all Button instances. Each Update replaces it with a fresh poll.
        /// </summary>
        static MouseState mState;
        SpriteBatch spriteBatch;

        Texture2D texButtonNorm;
        Texture2D texButtonOver;
        Texture2D texButtonPress;
        Texture2D texButtonPressButNotOver; //press down and hover off
        Texture2D texCurrent;
        Vector2 vButtonLoc;
        string sButtonName; //Name of button, eg "btnStart"

        bool isMouseOverButton;
        bool isButtonPressed;
        bool isMouseDown;

        public delegate void OnClickMethod();
        OnClickMethod onClickMethodList;

        public Button(Game1 gameInit, Texture2D texNorm, Texture2D texOver, 
            Texture2D texPress, Texture2D texPressButNotOver, 
            Vector2 vLoc, string sName = "")
            : base(gameInit)
        {
            texButtonNorm = texNorm;
            texButtonOver = texOver;
            texButtonPress = texPress;
            texCurrent = texNorm;
            texButtonPressButNotOver = texPressButNotOver;
            vButtonLoc = vLoc;
            isMouseOverButton = false;
            isButtonPressed = false;
            isMouseDown = false;
            sButtonName = sName;
        }

        public Texture2D getCurrentButtonTexture()
        {
            return texCurrent;
        }

        public void setAllButtonTextures(Texture2D newTexture)
        {
            texButtonNorm = newTexture;
            texButtonOver = newTexture;
            texButtonPress = newTexture;
            texCurrent = newTexture;
            texButtonPressButNotOver = newTexture;
        }

        public Vector2 getButtonLocation()
        {
            return vButtonLoc;
        }

        public void setButtonLocation(Vector2 vNewButtonLocation)
        {
            vButtonLoc = vNewButtonLocation;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Each Button owns this batch, so its Begin/End never nests inside another component's
            // batch. Draw depends on it, so Initialize must run before the first Draw.
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        public override void Update(GameTime gameTime)
        {
            mState = Mouse.GetState();
            // The hit area follows the current texture size. Swapping in a texture of another size
            // through setAllButtonTextures moves the clickable edges.
            if (OverArea(mState.X, mState.Y, vButtonLoc, texCurrent.Width, texCurrent.Height)) // Set flags for mouse over and button press
            {
                isMouseOverButton = true;
            }
            else
                isMouseOverButton = false;

            // Edge detection: this runs only on the first Update that sees the button held.
            // isButtonPressed is set only if that press began over the button.
            if (!isMouseDown && mState.LeftButton == ButtonState.Pressed) // Starting actions on button press
            {
                if (isMouseOverButton)
                {
                    isButtonPressed = true;
                }
                isMouseDown = true;
            }
            else if (isMouseDown && mState.LeftButton == ButtonState.Released) // Finishing action on button when mouse button is released
            {
                // A release counts as a click only if the press began here and the mouse is over
                // the button now.
                if (isButtonPressed)
                {
                    if (isMouseOverButton)
                    {
                        if (onClickMethodList != null)
                        {
                            onClickMethodList();
                        }
                    }
                    isButtonPressed = false; // If the isMouseOverButton condition is skipped then isButtonPressed still needs to be reset
                }
                isMouseDown = false; // Flag must still be reset on mouse release
            }


            // The first true branch wins. Holding a press that began elsewhere while hovering
            // falls through to the normal texture.
            if (isMouseOverButton && !isMouseDown) // changing texture appearance depending on state
            {
                texCurrent = texButtonOver;
            }
            else if (isButtonPressed && isMouseOverButton)
            {
                texCurrent = texButtonPress;
            }
            else if (isButtonPressed && !isMouseOverButton)
            {
                texCurrent = texButtonPressButNotOver;
            }
            else
            {
                texCurrent = texButtonNorm;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(texCurrent, vButtonLoc, Color.White);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        private bool OverArea(int posX, int posY, Vector2 origin, int width, int height) // Check if mouse position is over button or other rectangular object
        {
            // Strict bounds exclude the edge pixels. With origin Y 50 and height 32, Y from 51 to
            // 81 is inside.
            if (posX > origin.X && posX < origin.X + width && posY > origin.Y && posY < origin.Y + height)
            {
                return true;
            }
            return false;
        }

        public void AddOnClickMethod(OnClickMethod newMethod) // This method allows other objects to tell the button what to do when it is clicked by passing a delegate method
        {
            // Multicast delegate: duplicates run once per addition, and removing an absent method
            // does nothing.
            onClickMethodList += newMethod;
        }

        public void RemoveOnClickMethod(OnClickMethod oldMethod) // This method allows other objects to tell the button what to do when it is clicked by passing a delegate method
        {
            onClickMethodList -= oldMethod;
        }
    }
}
