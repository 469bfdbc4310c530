using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

/**
 * A button that is not a Monogame GameComponent, and is instead rendered and updated
 * as a sub-component in its parent GameComponent.
 */

namespace QuaternionGame
{
    /// <summary>
    /// A click fires on mouse release, and only when the press began over the button and the mouse
    /// is over it again on release. Dragging off and back before releasing still clicks.
    /// </summary>
    public class ButtonNonComponent
    {
        /// <summary>
        /// Static and shared by every button. Each Update overwrites it with a fresh poll, so it
        /// only ever holds the latest read.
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

        PopUpMessage popUpMessage;
        string popUpMessageText;

        bool isMouseOverButton;
        bool isButtonPressed;
        bool isMouseDown;

        public delegate void OnClickMethod();
        OnClickMethod onClickMethodList;

        public ButtonNonComponent(Game1 gameInit, Texture2D texNorm, Texture2D texOver,
            Texture2D texPress, Texture2D texPressButNotOver,
            Vector2 vLoc, string sName = "", string newPopUpMessageText = "")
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
            spriteBatch = Game1.spriteBatch;

            // This instance is only used for the lookup below. The message actually added to
            // Game1.popUpMessages is a new one built from the same text and the same 200.
            popUpMessage = new PopUpMessage(newPopUpMessageText, 200);
            popUpMessageText = newPopUpMessageText;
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

        public void Update(GameTime gameTime)
        {
            mState = Mouse.GetState();
            // The hit area is the current texture's size. Passing a differently sized texture to
            // setAllButtonTextures changes where the button can be clicked.
            if (OverArea(mState.X, mState.Y, vButtonLoc, texCurrent.Width, texCurrent.Height)) // Set flags for mouse over and button press
            {
                isMouseOverButton = true;

                //if the new message is not a duplicate of an existing one, add a new on-screen message.
                if (Game1.popUpMessages.Contains(popUpMessage))
                {
                    // Every listed message with the same text gets its time set to 10, not just
                    // one.
                    foreach (PopUpMessage message in Game1.popUpMessages)
                    {
                        //a message that is already being displayed exists
                        if (message.getMessage() == popUpMessage.getMessage())
                        {
                            //refresh the message's time remaining on screen
                            message.setTimeRemaining(10);
                        }
                    }
                }
                else //new message does not exist on screen, create a new message.
                {
                    Game1.popUpMessages.Add(new PopUpMessage(popUpMessageText, 200));
                }
            }
            else
                isMouseOverButton = false;

            // isMouseDown holds the press state seen on an earlier Update, so this branch runs
            // once per press. A press that starts off the button sets isMouseDown but not
            // isButtonPressed. Sliding onto the button and releasing then does nothing.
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
                if (isButtonPressed)
                {
                    if (isMouseOverButton)
                    {
                        if (onClickMethodList != null)
                        {
                            // Runs every added delegate, in the order added.
                            onClickMethodList();
                        }
                    }
                    isButtonPressed = false; // If the isMouseOverButton condition is skipped then isButtonPressed still needs to be reset
                }
                isMouseDown = false; // Flag must still be reset on mouse release
            }


            // The branch order decides the texture. A hover with no mouse held shows Over. Pressed
            // and over shows Press. Pressed but off shows PressButNotOver. Anything else shows
            // Norm, including hovering while holding a press that began elsewhere.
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

        public void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(texCurrent, vButtonLoc, Color.White);
            spriteBatch.End();
        }

        private bool OverArea(int posX, int posY, Vector2 origin, int width, int height) // Check if mouse position is over button or other rectangular object
        {
            // Comparisons are strict, so the edge row and column do not count. With origin X 100
            // and width 64, X from 101 to 163 is inside; 100 and 164 are not.
            if (posX > origin.X && posX < origin.X + width && posY > origin.Y && posY < origin.Y + height)
            {
                return true;
            }
            return false;
        }

        public void AddOnClickMethod(OnClickMethod newMethod) // This method allows other objects to tell the button what to do when it is clicked by passing a delegate method
        {
            // Adding the same method twice makes it run twice per click. Removing a method that
            // was never added leaves the list unchanged.
            onClickMethodList += newMethod;
        }

        public void RemoveOnClickMethod(OnClickMethod oldMethod) // This method allows other objects to tell the button what to do when it is clicked by passing a delegate method
        {
            onClickMethodList -= oldMethod;
        }
    }
}
