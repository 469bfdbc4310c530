/*
 * Runs a full-screen XNA space shooter. It loads every model, texture, sound and song once, then
 * Update and Draw drive a state machine of menu, controls, credits, play, level-transition,
 * victory and defeat screens. Most game objects live in public static lists and fields, so other
 * classes can reach the player ship, the view and projection matrices and the shared particle
 * systems. Objects leave their lists only through matching ToDelete queues that are emptied after
 * each loop, because a List cannot change while a foreach walks it. Click handlers switch states
 * and add or remove button components, and the tutorial is a numbered pop-up sequence advanced
 * partly by clicks and partly by in-game events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using QuaternionGame.MicrosoftParticleSystem.ParticleSystems;
using Particle3DSample;


namespace QuaternionGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Properties
        public const float CONVERT_3DSMAX2011_UNITS_TO_XNA = 0.025f;
        /// <summary>
        /// Set at the start of every Update so code that has no GameTime argument, such as the
        /// engine-flare timer in Draw, can read this frame's elapsed time.
        /// </summary>
        public static GameTime currentGameTime;
        /// <summary>
        /// The game's Components collection, published by the constructor so code outside this
        /// class can add or remove game components such as particle systems and buttons.
        /// </summary>
        public static GameComponentCollection gameComponents;
        /// <summary>
        /// Set in the constructor to the running game, giving static code a way back to this
        /// instance.
        /// </summary>
        public static Game1 quaternionGameInstance;

        public static SpriteFont myFont;
        public static SpriteFont damageTakenFont;
        public static ParticleSystem explosionParticles;
        public static ParticleSystem playerEngineFlaresParticles;
        public static ParticleSystem playerBulletParticles;
        public static ParticleSystem blackHoleBulletParticles;
        public static ParticleSystem enemyBulletParticles_Green;
        public static ParticleSystem enemyBulletParticles_Orange;
        public static ParticleSystem asteroidExplosionParticles;
        public static ParticleSystem blackHoleCenterParticles;
        public static ParticleSystem blackHoleFlareParticles;
        public static ParticleSystem teleportationParticles;
        /// <summary>
        /// Copied from the preferred back-buffer size in Initialize; every screen-centred position
        /// computed in LoadContent starts from these two values.
        /// </summary>
        public static int windowWidth;
        public static int windowHeight;
        /// <summary>
        /// One-based level number: level N is levelList[N - 1]. It starts at 1 and is changed by
        /// Update on completion and by the game-over and main-menu paths.
        /// </summary>
        int currentLevel;
        int numberOfLevels;
        /// <summary>
        /// Remaining ships of each type in the current level. They are loaded from the Level
        /// whenever a level starts, lowered as ships of that type are removed, and printed by Draw
        /// in the objectives list.
        /// </summary>
        int currentNumberOfBehemothShips;
        int currentNumberOfEnemyPulsarShips;
        int currentNumberOfEnemyDroneShips;
        int currentNumberOfEnemyWaspShips;
        int currentNumberOfEnemyBlinkerShips;

        /// <summary>
        /// Health of the enemy ship most recently hit by a player bullet. The enemy health bar is
        /// drawn only while this is above zero, and game over sets it back to 0.
        /// </summary>
        int healthOfCurrentEnemyTarget = 0;

        /// <summary>
        /// True until the last tutorial pop-up is clicked past. While it is true, Update runs the
        /// tutorial triggers, skips level progression and the skip key, and ignores asteroid
        /// collisions with the player.
        /// </summary>
        public static bool inTutorialMode;
        bool isTutorialOver;
        /// <summary>
        /// Number of the tutorial pop-up on screen, from 1 to 18. TutorialButtonClicked maps it to
        /// an image and ends the tutorial once the number passes 18.
        /// </summary>
        public static int currentTutorialPopUp;

        /// <summary>
        /// Input captured once per Update and shared statically, so every object updated in the
        /// frame reads the same snapshot.
        /// </summary>
        public static KeyboardState keyboard;
        public static GamePadState controller;

        public static System.Random randomNumberGenerator;

        public static Matrix projectionMatrix;
        public static Matrix viewMatrix;

        /// <summary>
        /// Holds the last 1-to-100 roll used to choose the power-up dropped by a destroyed
        /// asteroid.
        /// </summary>
        int powerUpDiceRoll;
        /// <summary>
        /// Height of one line of myFont, measured in LoadContent and used as the line spacing for
        /// the objectives and timer lists.
        /// </summary>
        float textHeight;
        public static bool isShipInTutorialLevel;
        public static bool arePitchControlsInverted;
        /// <summary>
        /// Edge-detection flags for the two pitch-inversion toggles; the Play branch of Update
        /// shows how each one is armed and fired.
        /// </summary>
        bool isYControllerButtonPressed;
        bool isPKeyboardButtonPressed;

        /// <summary>
        /// Starts far above timeBetweenEngineFlaresMs so the victory screen emits flares on its
        /// first frame. It is reset to 0 after each emission, so flares come roughly every 50 ms
        /// plus one frame's time.
        /// </summary>
        int timeSinceLastGeneratedEngineFlareMs = 99999;
        int timeBetweenEngineFlaresMs = 50;
        #endregion

        #region Camera Modes
        /// <summary>
        /// Menu is the still view behind the menus. During play the F1, F2 and F3 keys pick first
        /// person, fixed or third person.
        /// </summary>
        public enum CameraModes { Fixed, FirstPerson, ThirdPerson, Menu };
        public static CameraModes currentCameraMode = CameraModes.Menu;
        /// <summary>
        /// Update and Draw branch on this value every frame. It changes only in the click handlers
        /// and in Update.
        /// </summary>
        enum GameStates { Menu, Play, Complete, ShowControls, ShowCredits, LevelTransition, GameOver }
        GameStates currentState = GameStates.Menu;

        /// <summary>
        /// Latch for the M key, so that holding the key toggles the galaxy map once rather than on
        /// every frame.
        /// </summary>
        bool keyWasRecentlyPressed_M = false;

        //FIXED CAMERA (Constant Camera)

        Vector3 fixedCameraPosition;
        Vector3 fixedCameraLookAtPoint;
        Vector3 fixedCameraUpDirection;

        /// <summary>
        /// Smoothed third-person camera state. Update moves each value part of the way toward its
        /// target every frame, so the values carry over between frames.
        /// </summary>
        Vector3 thirdPersonCameraPosition;
        Vector3 thirdPersonCameraLookAtPoint;
        Vector3 thirdPersonCameraUpDirection;

        /// <summary>
        /// Recomputed from the ship every frame in first-person mode, with no smoothing.
        /// </summary>
        Vector3 firstPersonCameraPosition;
        Vector3 firstPersonCameraLookAtPoint;
        Vector3 firstPersonCameraUpDirection;
        #endregion

        #region Back to Menu camera

        /// <summary>
        /// Still view shared by the menu, level-transition, victory and defeat screens, and by the
        /// Escape and Main Menu paths.
        /// </summary>
        Vector3 fixedMenuCameraPosition;
        Vector3 fixedMenuCameraLookAtPoint;
        Vector3 fixedMenuCameraUpDirection;

        #endregion

        #region Models

        /// <summary>
        /// Loaded once in LoadContent and kept in static fields so any class can reach the loaded
        /// model.
        /// </summary>
        public static Model playerShipModel;
        public static Model playerShipModel_PowerUpBulletSpread;
        public static Model playerShipModel_PowerUpPhaseShift;
        Model referenceBox;

        public static Model redBulletModel;
        public static Model greenBulletModel;
        public static Model greenBulletRoundModel;
        public static Model blueBulletModel;
        public static Model orangeBulletRoundModel;
        public static Model blackHoleBulletModel;



        public static Model asteroidModel_0;
        public static Model asteroidModel_1;
        public static Model asteroidModel_2;
        public static Model asteroidModel_3;
        public static Model asteroidModel_4;


        public static Model mEnemyShip_Pulsar;
        public static Model mEnemyShip_Behemoth;
        public static Model mEnemyShip_Drone;
        public static Model mEnemyShip_Wasp;
        public static Model mHomingMine;
        public static Model mEnemyShip_Blinker;

        public static Model mSparkOrange;
        public static Model mSparkRed;
        public static Model mSparkYellow;
        public static Model mSparkWhite;

        /// <summary>
        /// Drawn first in every state by DrawSkyBoxModel: at the origin on the menu screens, and
        /// centred on the player during play.
        /// </summary>
        public Model mSkybox;

        //Power Ups

        public static Model mPowerUp_BulletSpread;
        public static Model mPowerUp_Omniweapon;
        public static Model mPowerUp_PhaseShift;
        public static Model mPowerUp_Heal;
        public static Model mPowerUp_SplittingBullets;
        public static Model mPowerUp_BlackHole;

        //Boss Stage
        public static Model mSatellite;
        public static Model mMars;
        public static Model mBeacon;

        //Game menu - victory screen
        public static Model mBigSpaceStation;
        #endregion

        #region Power Ups

        /// <summary>
        /// Milliseconds left to show the image for mostRecentPowerUp. A pick-up sets it to 3000,
        /// and Update counts it down by each frame's elapsed time.
        /// </summary>
        float powerUpTextDuration = 0;
        PowerUp.PowerUpType mostRecentPowerUp;

        #endregion

        #region Player

        /// <summary>
        /// The single player ship, created in LoadContent and never replaced. It persists across
        /// levels, restarts and returns to the menu.
        /// </summary>
        public static Ship playerShip;

        #endregion

        #region Tutorial Variables

        /// <summary>
        /// The point the player flies to at tutorial pop-up 7. It is drawn only in tutorial mode
        /// and is kept out of placeableObjectsInPlay, so the scenery loops never touch it.
        /// </summary>
        PlaceableObject tutorialBeacon;

        #endregion

        #region Buttons and positions

        Button playGameButton;
        Button exitButton;
        Button controlsButton;
        Button nextLevelButton;
        Button mainMenuButton;
        Button creditsButton;
        /// <summary>
        /// The tutorial pop-up itself, built as a button whose four state textures are all the
        /// current pop-up image, so it looks the same whether hovered or pressed. Clicking it runs
        /// TutorialButtonClicked.
        /// </summary>
        public static Button tutorialButton;

        Vector2 vPlayGameButtonLoc;
        Vector2 vExitButtonLoc;
        Vector2 vControlsButtonLoc;
        Vector2 vNextLevelButtonLoc;
        Vector2 vMainMenuButtonLoc;
        Vector2 vCreditsButtonLoc;

        /// <summary>
        /// Tops of the right-hand text column for the objectives and for the power-up timers,
        /// computed in LoadContent.
        /// </summary>
        Vector2 vObjectivesStringPosition;
        Vector2 vTimerStringPosition;

        /// <summary>
        /// Position of the enemy last hit by a player bullet, stored next to its health.
        /// </summary>
        Vector3 vCurrentEnemyTargetPosition;

        #endregion

        #region Textures

        Texture2D texPlayGameButtonNorm;
        Texture2D texPlayGameButtonOver;
        Texture2D texPlayGameButtonPress;
        Texture2D texPlayGameButtonPressButNotOver;

        Texture2D texExitButtonNorm;
        Texture2D texExitButtonOver;
        Texture2D texExitButtonPress;
        Texture2D texExitButtonPressButNotOver;

        Texture2D texControlsButtonNorm;
        Texture2D texControlsButtonOver;
        Texture2D texControlsButtonPress;
        Texture2D texControlsButtonPressButNotOver;

        Texture2D texNextLevelButtonNorm;
        Texture2D texNextLevelButtonOver;
        Texture2D texNextLevelButtonPress;
        Texture2D texNextLevelButtonPressButNotOver;

        Texture2D texMainMenuButtonNorm;
        Texture2D texMainMenuButtonOver;
        Texture2D texMainMenuButtonPress;
        Texture2D texMainMenuButtonPressButNotOver;

        Texture2D texCreditsButtonNorm;
        Texture2D texCreditsButtonOver;
        Texture2D texCreditsButtonPress;
        Texture2D texCreditsButtonPressButNotOver;

        Texture2D texPhaseShift;
        Texture2D texBulletSpread;
        Texture2D texOmniweapon;
        Texture2D texHeal;
        Texture2D texSplittingBullets;
        Texture2D texBlackHole;

        Texture2D texLockOn;

        Texture2D texCrosshair;

        // POP UPS FOR TUTORIAL.
        Texture2D texTutorialPopUp1;
        Texture2D texTutorialPopUp2;
        Texture2D texTutorialPopUp3;
        Texture2D texTutorialPopUp4;
        Texture2D texTutorialPopUp5;
        Texture2D texTutorialPopUp6;
        Texture2D texTutorialPopUp7;
        Texture2D texTutorialPopUp8;
        Texture2D texTutorialPopUp9;
        Texture2D texTutorialPopUp10;
        Texture2D texTutorialPopUp11;
        Texture2D texTutorialPopUp12;
        Texture2D texTutorialPopUp13;
        Texture2D texTutorialPopUp14;
        Texture2D texTutorialPopUp15;
        Texture2D texTutorialPopUp16;
        Texture2D texTutorialPopUp17;
        Texture2D texTutorialPopUp18;

        /// <summary>
        /// Top-right placement: x is the window width minus the first pop-up's width, and y is 0.
        /// Every later pop-up reuses this position.
        /// </summary>
        Vector2 vTutorialPopUpLocation;

        public static Texture2D texHealthbar;
        public static Texture2D texHealthbarBackground;
        Texture2D texLife;

        /// <summary>
        /// Only the X component changes. updateHealthbar sets it to the health fraction, and Draw
        /// passes it as the sprite scale with a zero origin, so the bar shortens from its right
        /// end.
        /// </summary>
        static Vector2 vHealthbarScale;
        /// <summary>
        /// The enemy bar's width fraction, set by updateEnemyHealthbar in the same way as the
        /// player bar.
        /// </summary>
        public static Vector2 vEnemyHealthbarScale;
        public static Vector2 vHealthbarBackgroundScale;
        Vector2 vHealthbarLoc;
        Vector2 vEnemyHealthbarLoc;
        Vector2 vFirstLifeLocation;
        Vector2 vPowerUpTextLocation;
        Vector2 vLockOnTextLocation;
        Vector2 vOutOfBoundsLocation;

        Texture2D texMainScreen;
        Vector2 vMainScreenLocation;

        Texture2D texControlsScreen;
        Vector2 vControlsScreenLocation;

        Texture2D texCreditsScreen;
        Vector2 vCreditsScreenLocation;

        Texture2D texGameOverScreen;
        Vector2 vGameInfoScreenLocation;

        Texture2D texYouWinScreen;

        Texture2D texNextLevelScreen;

        Texture2D texOutOfBoundsMessage;

        #endregion

        #region Graphics

        GraphicsDeviceManager graphics;
        public static GraphicsDeviceManager graphics2;
        public static SpriteBatch spriteBatch;
        public static GraphicsDevice graphicsDevice;

        #endregion

        #region Sounds and Music

        SoundEffect hitSound;
        SoundEffect explosionSound;
        public static SoundEffect laserSound;
        SoundEffect powerUpSound;
        public static SoundEffect blackHoleSound;

        Song songCurrent;
        Song songIntro;
        Song songBattle;
        Song songVictory;
        Song songDefeat;

        #endregion

        #region Lists of Objects

        /// <summary>
        /// Live player bullets. New bullets wait in playerBulletsToAdd and are merged at the start
        /// of the play update, and removals go through playerBulletsToDelete, so this list is never
        /// changed while it is being enumerated.
        /// </summary>
        public static List<Bullet> playerBulletsInPlay;
        //This list stores bullets currently in the game space
        public static List<Bullet> playerBulletsToAdd;

        /// <summary>
        /// Live enemy bullets. They are removed through enemyBulletsToDelete, either after a hit,
        /// when needsToDie reports true, or when they leave the bounds.
        /// </summary>
        public static List<Bullet> enemyBulletsInPlay;
        //This list stores bullets currently in the game space

        public static List<EnemyShip> enemyShipsInPlay;
        /// <summary>
        /// Ships queued for removal. The removal pass also lowers the per-type counter, so each
        /// ship must be queued only once; the Contains check at the kill site keeps that rule.
        /// </summary>
        public static List<EnemyShip> enemyShipsToDelete;

        public static List<Asteroid> asteroidsInPlay;
        public static List<Asteroid> asteroidsToDelete;

        /// <summary>
        /// Filled in LoadContent with one Level per stage, in order, and indexed with currentLevel
        /// - 1.
        /// </summary>
        List<Level> levelList;

        public static List<Bullet> playerBulletsToDelete;
        //This list stores bullets that've hit their target, and can be deleted
        public static List<Bullet> enemyBulletsToDelete;
        //This list stores bullets that've hit their target, and can be deleted

        public static List<HomingMine> enemyHomingMinesInPlay;
        //This list stores homing mines currently in the game space
        public static List<HomingMine> enemyHomingMinesToDelete;
        //This list stores homing mines to be deleted

        public static List<Spark> sparksInPlay;
        public static List<Spark> sparksToDelete;

        public static List<PowerUp> powerUpsInPlay;
        public static List<PowerUp> powerUpsToDelete;

        /// <summary>
        /// Scenery that is updated and drawn during play.
        /// </summary>
        public static List<PlaceableObject> placeableObjectsInPlay;

        public static List<BlackHole> blackHolesInPlay;
        public static List<BlackHole> blackHolesToDelete;

        /// <summary>
        /// Separate scenery and idle ships for each background scene. The prepare methods fill
        /// these lists once, and each is updated only while its own screen is showing.
        /// </summary>
        public static List<EnemyShip> enemyShipsInMenu;
        public static List<PlaceableObject> placeableObjectsInMenu;

        public static List<EnemyShip> enemyShipsInDefeatScreen;
        public static List<PlaceableObject> placeableObjectsInDefeatScreen;

        public static List<EnemyShip> enemyShipsInVictoryScreen;
        public static List<PlaceableObject> placeableObjectsInVictoryScreen;

        /// <summary>
        /// Messages updated every frame in every state. Only the last one in the list is drawn, and
        /// messages with no time left are removed through popUpMessagesToRemove.
        /// </summary>
        public static List<PopUpMessage> popUpMessages;
        public static List<PopUpMessage> popUpMessagesToRemove;

        /// <summary>
        /// Scratch lists rebuilt during each play-state Draw and cleared at its end, so they never
        /// hold more than one frame's lines.
        /// </summary>
        List<string> timerDurationStrings;
        List<string> enemyCountStrings;

        #endregion

        #region Planet Menu Stuff

        /// <summary>
        /// Built in LoadContent together with the buttons that switch between them; the click
        /// handlers flip their isVisible flags.
        /// </summary>
        private GalaxyMap galaxyMap = null;
        private PlanetScreen altenaScreen = null;
        private PlanetScreen dailaronScreen = null;
        private PlanetScreen graskScreen = null;
        private PlanetScreen kuulScreen = null;
        /// <summary>
        /// The four planet screens, updated and drawn every frame while the menu, controls or
        /// credits screen is up.
        /// </summary>
        public static List<InteractiveScreen> screensToDraw;

        /// <summary>
        /// Top-left corner that centres the galaxy-map image in the window. Every planet, sector
        /// and planet-screen button position is given relative to that image and shifted by this
        /// offset.
        /// </summary>
        public static Vector2 galaxyMapOffset;

        ButtonNonComponent buttonGreenPlanet; ButtonNonComponent buttonRedPlanet; ButtonNonComponent buttonBluePlanet; ButtonNonComponent buttonOrangePlanet;
        ButtonNonComponent buttonGreenSector1; ButtonNonComponent buttonGreenSector2; ButtonNonComponent buttonGreenSector3;
        ButtonNonComponent buttonBlueSector1; ButtonNonComponent buttonBlueSector2; ButtonNonComponent buttonBlueSector3;
        ButtonNonComponent buttonOrangeSector1; ButtonNonComponent buttonOrangeSector2; ButtonNonComponent buttonOrangeSector3;
        ButtonNonComponent buttonRedSector1; ButtonNonComponent buttonRedSector2; ButtonNonComponent buttonRedSector3;

        ButtonNonComponent buttonMissionHub;
        Texture2D texMissionHub;
        Texture2D texMissionHub_MouseOver;
        Vector2 vMissionHubLocation;


        ButtonNonComponent buttonGalacticTrader;
        Texture2D texGalacticTrader;
        Texture2D texGalacticTrader_MouseOver;
        Vector2 vGalacticTraderLocation;

        ButtonNonComponent buttonLeavePlanet;
        Texture2D texLeavePlanet;
        Texture2D texLeavePlanet_MouseOver;
        Vector2 vLeavePlanetLocation;


        Texture2D texGreenPlanet; Texture2D texGreenPlanet_MouseOver;
        Texture2D texRedPlanet; Texture2D texRedPlanet_MouseOver;
        Texture2D texBluePlanet; Texture2D texBluePlanet_MouseOver;
        Texture2D texOrangePlanet; Texture2D texOrangePlanet_MouseOver;

        Texture2D texGreenSector; Texture2D texGreenSector_MouseOver;
        Texture2D texBlueSector; Texture2D texBlueSector_MouseOver;
        Texture2D texOrangeSector; Texture2D texOrangeSector_MouseOver;
        Texture2D texRedSector; Texture2D texRedSector_MouseOver;


        public static Texture2D texGalaxyMap;
        Texture2D texAltenaScreen;
        Texture2D texDailaronScreen;
        Texture2D texGraskScreen;
        Texture2D texKuulScreen;

        Vector2 vGreenPlanetLocation;
        Vector2 vRedPlanetLocation;
        Vector2 vBluePlanetLocation;
        Vector2 vOrangePlanetLocation;

        Vector2 vGreenSector1Location; Vector2 vGreenSector2Location; Vector2 vGreenSector3Location;
        Vector2 vBlueSector1Location; Vector2 vBlueSector2Location; Vector2 vBlueSector3Location;
        Vector2 vOrangeSector1Location; Vector2 vOrangeSector2Location; Vector2 vOrangeSector3Location;
        Vector2 vRedSector1Location; Vector2 vRedSector2Location; Vector2 vRedSector3Location;

        float currentRotation = 0;

        #endregion
        #region Constructor's and initial loadout of the game
        /// <summary>
        /// Constructor for the game
        /// </summary>
        public Game1()
        {
            // Initialize graphics manager
            graphics = new GraphicsDeviceManager(this);
            // Static copy of the same manager for code outside this class.
            graphics2 = graphics;

            /////////////////////////////////////////////////
            //Display Resolution stuff                     //
            DisplayMode fullScreenWindow = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            /////////////////////////////////////////////////



            //Particle System Initialization
            explosionParticles = new ExplosionParticleSystem(this, Content);
            // Each particle system is a game component, so base.Draw renders it after the body of
            // Draw, in ascending DrawOrder: teleportation at 300, bullet trails at 400, black-hole
            // centres at 500, flares at 600 and explosions at 700. Systems that share a value,
            // such as the four at 400, get no order among themselves here.
            explosionParticles.DrawOrder = 700;
            Components.Add(explosionParticles);

            playerEngineFlaresParticles = new PlayerEngineFlareParticleSystem(this, Content);
            playerEngineFlaresParticles.DrawOrder = 600;
            Components.Add(playerEngineFlaresParticles);

            playerBulletParticles = new PlayerBulletParticleSystem(this, Content);
            playerBulletParticles.DrawOrder = 400;
            Components.Add(playerBulletParticles);

            blackHoleBulletParticles = new BlackHoleBulletParticleSystem(this, Content);
            blackHoleBulletParticles.DrawOrder = 400;
            Components.Add(blackHoleBulletParticles);

            asteroidExplosionParticles = new AsteroidDestructionParticleSystem(this, Content);
            asteroidExplosionParticles.DrawOrder = 700;
            Components.Add(asteroidExplosionParticles);

            enemyBulletParticles_Green = new EnemyBulletParticleSystem(this, Content);
            enemyBulletParticles_Green.DrawOrder = 400;
            Components.Add(enemyBulletParticles_Green);

            enemyBulletParticles_Orange = new PulsarBulletParticleSystem(this, Content);
            enemyBulletParticles_Orange.DrawOrder = 400;
            Components.Add(enemyBulletParticles_Orange);

            blackHoleCenterParticles = new BlackHoleCenterParticleSystem(this, Content);
            blackHoleCenterParticles.DrawOrder = 500;
            Components.Add(blackHoleCenterParticles);

            blackHoleFlareParticles = new BlackHoleFlareParticleSystem(this, Content);
            blackHoleFlareParticles.DrawOrder = 600;
            Components.Add(blackHoleFlareParticles);

            teleportationParticles = new TeleportationParticleSystem(this, Content);
            teleportationParticles.DrawOrder = 300;
            Components.Add(teleportationParticles);

            gameComponents = Components;

            // Runs full screen at the desktop's current resolution, read from the default adapter
            // above. Initialize copies these sizes into windowWidth and windowHeight.
            graphics.IsFullScreen = true;
            graphics.PreferredBackBufferWidth = (fullScreenWindow.Width);
            graphics.PreferredBackBufferHeight = (fullScreenWindow.Height);

            // Set the content root directory
            Content.RootDirectory = "Content";

            quaternionGameInstance = this;

        }

        /// <summary>
        /// Initialization method for game
        /// </summary>
        protected override void Initialize()
        {
            // Set the game to show the mouse pointer
            IsMouseVisible = true;

            ////////////////////////////////////////////////////////////////////
            //Instantiation of lists, randomNumberGenerator, and List objects //
            randomNumberGenerator = new System.Random();
            // Every shared list is created here, before base.Initialize, because base.Initialize
            // calls LoadContent, which at once adds scenery, menu ships and levels to these lists.
            playerBulletsInPlay = new List<Bullet>();
            playerBulletsToAdd = new List<Bullet>();
            enemyBulletsInPlay = new List<Bullet>();
            asteroidsInPlay = new List<Asteroid>();
            enemyShipsInPlay = new List<EnemyShip>();
            enemyHomingMinesInPlay = new List<HomingMine>();
            blackHolesInPlay = new List<BlackHole>();
            blackHolesToDelete = new List<BlackHole>();

            levelList = new List<Level>();

            //List initializations for enemies and bullets to dispose of

            playerBulletsToDelete = new List<Bullet>();
            enemyBulletsToDelete = new List<Bullet>();
            enemyHomingMinesToDelete = new List<HomingMine>();
            asteroidsToDelete = new List<Asteroid>();
            enemyShipsToDelete = new List<EnemyShip>();
            sparksInPlay = new List<Spark>();
            sparksToDelete = new List<Spark>();
            powerUpsInPlay = new List<PowerUp>();
            powerUpsToDelete = new List<PowerUp>();

            placeableObjectsInPlay = new List<PlaceableObject>();

            enemyCountStrings = new List<string>();
            timerDurationStrings = new List<string>();

            enemyShipsInMenu = new List<EnemyShip>();
            placeableObjectsInMenu = new List<PlaceableObject>();

            enemyShipsInDefeatScreen = new List<EnemyShip>();
            placeableObjectsInDefeatScreen = new List<PlaceableObject>();

            enemyShipsInVictoryScreen = new List<EnemyShip>();
            placeableObjectsInVictoryScreen = new List<PlaceableObject>();

            popUpMessages = new List<PopUpMessage>();
            popUpMessagesToRemove = new List<PopUpMessage>();

            screensToDraw = new List<InteractiveScreen>();

            //////////////////////////////////////////////////////////////////////
            //  Setting button locations                                        //
            vPlayGameButtonLoc = new Vector2(0, 0);
            // The menu buttons sit in one row along the top edge, 150 pixels apart: play at x 0,
            // controls at 150, credits at 300 and exit at 450.
            vControlsButtonLoc = new Vector2(150, 0);
            vCreditsButtonLoc = new Vector2(300, 0);
            vExitButtonLoc = new Vector2(450, 0);

            // Setting of  the health bar's scale vector
            vHealthbarScale = new Vector2(1, 1);
            vEnemyHealthbarScale = new Vector2(1, 1);
            vHealthbarBackgroundScale = new Vector2(1, 1);

            vCurrentEnemyTargetPosition = Vector3.Zero;

            windowWidth = graphics.PreferredBackBufferWidth;
            windowHeight = graphics.PreferredBackBufferHeight;
            //////////////////////////////////////////////////////////////////////
            //Projection Matrix Stuff                                           //
            float fieldOfView = MathHelper.ToRadians(60.0f);
            // The aspect ratio comes from the viewport so the 60-degree vertical field of view is
            // not stretched. Geometry nearer than 0.5 or farther than 2000 units from the camera
            // is clipped.
            float aspectRatio = graphics.GraphicsDevice.Viewport.AspectRatio;
            float nearPlane = .5f;
            float farPlane = 2000f;
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlane, farPlane);
            //Setting camera position and view perspective information          //

            //////////////////////////////////////////////////////////////////////
            //Fixed camera setup                                                //
            fixedCameraPosition = new Vector3(0.0f, 10.0f, 10.0f);
            fixedCameraLookAtPoint = Vector3.Zero;
            fixedCameraUpDirection = new Vector3(0.0f, 1.0f, 0.0f);
            fixedMenuCameraPosition = Vector3.Zero;
            // The menu camera sits at the origin and looks up and away toward (0, 200, -700).
            // Scene objects with negative z, such as the menu pulsar at (100, 100, -150), are
            // therefore in front of it.
            fixedMenuCameraLookAtPoint = new Vector3(0.0f, 200f, -700.0f);
            fixedMenuCameraUpDirection = Vector3.Up;

            // Set now so the first Draw, which runs before any state change, already has a valid
            // view.
            viewMatrix = Matrix.CreateLookAt(fixedMenuCameraPosition, fixedMenuCameraLookAtPoint, fixedMenuCameraUpDirection);
            /////////////////////////////////////////////////////////////////////
            //Initialize universal variables                                   //
            currentLevel = 1;
            numberOfLevels = 3;
            inTutorialMode = true;
            isTutorialOver = false;
            currentTutorialPopUp = 1;
            isShipInTutorialLevel = false;

            ////////////////////////////////////////////////////////////////////
            //Initializations Related to Power Ups                            //
            powerUpTextDuration = 0;
            ////////////////////////////////////////////////////////////////////
            //Initialize Game State                                            //
            currentState = GameStates.Menu;
            currentCameraMode = CameraModes.Menu;
            //////////////////////////////////////////////////////////////////////
            arePitchControlsInverted = false;
            isYControllerButtonPressed = false;
            isPKeyboardButtonPressed = false;


            base.Initialize();
        }

        /// <summary>
        /// Content loading method for game
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Static copies of the sprite batch and device let DrawText and other classes draw
            // without a reference to the game.
            graphicsDevice = GraphicsDevice;

            //Initialization of the font for the game
            myFont = Content.Load<SpriteFont>("SpriteFont1");
            damageTakenFont = Content.Load<SpriteFont>("damageTakenFont");

            #region Texture Loading

            //Loading of button tegtures at beginning of game
            texPlayGameButtonNorm = Content.Load<Texture2D>("buttons//PlayGameNorm");
            texPlayGameButtonOver = Content.Load<Texture2D>("buttons//PlayGameOver");
            texPlayGameButtonPress = Content.Load<Texture2D>("buttons//PlayGamePress");
            texPlayGameButtonPressButNotOver = Content.Load<Texture2D>("buttons//PlayGamePressButNotOver");

            texExitButtonNorm = Content.Load<Texture2D>("buttons//ExitNorm");
            texExitButtonOver = Content.Load<Texture2D>("buttons//ExitOver");
            texExitButtonPress = Content.Load<Texture2D>("buttons//ExitPress");
            texExitButtonPressButNotOver = Content.Load<Texture2D>("buttons//ExitPressButNotOver");

            texControlsButtonNorm = Content.Load<Texture2D>("buttons//ControlsNorm");
            texControlsButtonOver = Content.Load<Texture2D>("buttons//ControlsOver");
            texControlsButtonPress = Content.Load<Texture2D>("buttons//ControlsPress");
            texControlsButtonPressButNotOver = Content.Load<Texture2D>("buttons//ControlsPressButNotOver");

            texCreditsButtonNorm = Content.Load<Texture2D>("buttons//CreditsNorm");
            texCreditsButtonOver = Content.Load<Texture2D>("buttons//CreditsOver");
            texCreditsButtonPress = Content.Load<Texture2D>("buttons//CreditsPress");
            texCreditsButtonPressButNotOver = Content.Load<Texture2D>("buttons//CreditsPressButNotOver");

            texNextLevelButtonNorm = Content.Load<Texture2D>("buttons//NextLevelNorm");
            texNextLevelButtonOver = Content.Load<Texture2D>("buttons//NextLevelOver");
            texNextLevelButtonPress = Content.Load<Texture2D>("buttons//NextLevelPress");
            texNextLevelButtonPressButNotOver = Content.Load<Texture2D>("buttons//NextLevelPressButNotOver");

            texMainMenuButtonNorm = Content.Load<Texture2D>("buttons//ReturnToMenuNorm");
            texMainMenuButtonOver = Content.Load<Texture2D>("buttons//ReturnToMenuOver");
            texMainMenuButtonPress = Content.Load<Texture2D>("buttons//ReturnToMenuPress");
            texMainMenuButtonPressButNotOver = Content.Load<Texture2D>("buttons//ReturnToMenuPressButNotOver");

            texHealthbar = Content.Load<Texture2D>("images//healthbar");
            texHealthbarBackground = Content.Load<Texture2D>("images//healthbarBackground");
            texLife = Content.Load<Texture2D>("images//life2");

            texCrosshair = Content.Load<Texture2D>("images//crosshairs");

            texPhaseShift = Content.Load<Texture2D>("images//popup_phaseshift");
            texBulletSpread = Content.Load<Texture2D>("images//popup_bulletspread");
            texOmniweapon = Content.Load<Texture2D>("images//popup_omniweapon");
            texHeal = Content.Load<Texture2D>("images//popup_healing");
            texSplittingBullets = Content.Load<Texture2D>("images//popup_splittingbullets");
            texBlackHole = Content.Load<Texture2D>("images//popup_blackhole");

            texLockOn = Content.Load<Texture2D>("images//popup_warningtargetlocked");
            texOutOfBoundsMessage = Content.Load<Texture2D>("images//popup_outofbounds");

            /////////////////////////////// Texture Loading for Pop up windows
            texTutorialPopUp1 = Content.Load<Texture2D>("tutorial//popup1");
            texTutorialPopUp2 = Content.Load<Texture2D>("tutorial//popup2");
            texTutorialPopUp3 = Content.Load<Texture2D>("tutorial//popup3");
            texTutorialPopUp4 = Content.Load<Texture2D>("tutorial//popup4");
            texTutorialPopUp5 = Content.Load<Texture2D>("tutorial//popup5");
            texTutorialPopUp6 = Content.Load<Texture2D>("tutorial//popup6");
            texTutorialPopUp7 = Content.Load<Texture2D>("tutorial//popup7");
            texTutorialPopUp8 = Content.Load<Texture2D>("tutorial//popup8");
            texTutorialPopUp9 = Content.Load<Texture2D>("tutorial//popup9");
            texTutorialPopUp10 = Content.Load<Texture2D>("tutorial//popup10");
            texTutorialPopUp11 = Content.Load<Texture2D>("tutorial//popup11");
            texTutorialPopUp12 = Content.Load<Texture2D>("tutorial//popup12");
            texTutorialPopUp13 = Content.Load<Texture2D>("tutorial//popup13");
            texTutorialPopUp14 = Content.Load<Texture2D>("tutorial//popup14");
            texTutorialPopUp15 = Content.Load<Texture2D>("tutorial//popup15");
            texTutorialPopUp16 = Content.Load<Texture2D>("tutorial//popup16");
            texTutorialPopUp17 = Content.Load<Texture2D>("tutorial//popup17");
            texTutorialPopUp18 = Content.Load<Texture2D>("tutorial//popup18");

            vTutorialPopUpLocation = new Vector2(windowWidth - texTutorialPopUp1.Width, 0);

            texMainScreen = Content.Load<Texture2D>("images//mainscreen");
            // Centres the main-screen image. For example, a 1920 by 1080 window and a 1024 by 768
            // image give (448, 156). Dividing by 2f keeps half-pixel results instead of truncating
            // them.
            vMainScreenLocation = new Vector2((windowWidth - texMainScreen.Width) / 2f, (windowHeight - texMainScreen.Height) / 2f);

            texControlsScreen = Content.Load<Texture2D>("images//controls");
            vControlsScreenLocation = new Vector2((windowWidth - texControlsScreen.Width) / 2f, (windowHeight - texControlsScreen.Height) / 2f);

            texCreditsScreen = Content.Load<Texture2D>("images//credits");
            vCreditsScreenLocation = new Vector2((windowWidth - texCreditsScreen.Width) / 2f, (windowHeight - texCreditsScreen.Height) / 2f);

            texGameOverScreen = Content.Load<Texture2D>("images//gameover2");
            texYouWinScreen = Content.Load<Texture2D>("images//youwin2");
            texNextLevelScreen = Content.Load<Texture2D>("images//levelcomplete");
            // One location serves the game-over, victory and level-complete images. It is measured
            // from the game-over image, so the other two are placed as if they had its size.
            vGameInfoScreenLocation = new Vector2((windowWidth - texGameOverScreen.Width) / 2f, (windowHeight - texGameOverScreen.Height) / 2f);
            vOutOfBoundsLocation = new Vector2((windowWidth - texOutOfBoundsMessage.Width) / 2f, (windowHeight - texOutOfBoundsMessage.Height) / 2f);
            // Places the main-menu button so it straddles the bottom edge of the centred game-over
            // image. With a 1080-high window, a 600-high image and a 100-high button, the image
            // spans y 240 to 840 and the button's top is (1080 - 100 + 600) / 2 = 790, so it runs
            // from 790 to 890. The next-level button reuses this spot.
            vMainMenuButtonLoc = new Vector2((windowWidth - texMainMenuButtonNorm.Width) / 2f, (windowHeight - texMainMenuButtonNorm.Height + texGameOverScreen.Height) / 2f);
            vNextLevelButtonLoc = vMainMenuButtonLoc;

            // The player bar sits 20 pixels in from the left and 20 above the bottom; the enemy
            // bar sits in the top-left corner with the same margin.
            vHealthbarLoc = new Vector2(20, windowHeight - texHealthbar.Height - 20);
            vEnemyHealthbarLoc = new Vector2(20, 20);

            // The life icons sit one icon height above the health bar.
            vFirstLifeLocation = new Vector2(10, windowHeight - texHealthbar.Height - texLife.Height - 20);

            // A right-aligned text column: it starts one label's width from the right edge, and
            // the label is padded with " 999" so a three-digit count still fits on screen.
            float textColumnPositionWidth = (windowWidth - myFont.MeasureString("Current Mission Objectives 999").X);
            // Objectives start two text lines above the vertical middle, and the timers block
            // starts five lines up from the bottom. The string "WWW" serves only as a sample for
            // measuring line height.
            float objectivesPositionHeight = (windowHeight / 2) - (2 * myFont.MeasureString("WWW").Y);
            textHeight = myFont.MeasureString("WWW").Y;

            float timerPositionHeight = windowHeight - (5 * myFont.MeasureString("WWW").Y);

            vObjectivesStringPosition = new Vector2(textColumnPositionWidth, objectivesPositionHeight);
            vTimerStringPosition = new Vector2(textColumnPositionWidth, timerPositionHeight);

            // Power-up pop-ups are centred horizontally using the heal image's width and placed a
            // third of the way down. The lock-on warning uses the same x and sits at 80 percent of
            // the height.
            vPowerUpTextLocation = new Vector2((windowWidth - texHeal.Width) / 2f, (windowHeight) * (1 / 3f));
            vLockOnTextLocation = new Vector2((windowWidth - texHeal.Width) / 2f, (windowHeight) * (0.8f));
            #endregion

            #region Model Loading

            //Load the players ship
            playerShipModel = Content.Load<Model>("models//playership");
            playerShip = new Ship(playerShipModel, 3);

            //Asteroid Loading 
            asteroidModel_0 = Content.Load<Model>("models//asteroid0_150_BT");
            asteroidModel_1 = Content.Load<Model>("models//asteroid1_150_BT");
            asteroidModel_2 = Content.Load<Model>("models//asteroid2_150_BT");
            asteroidModel_3 = Content.Load<Model>("models//asteroid3_150_BT");
            asteroidModel_4 = Content.Load<Model>("models//asteroid4_150_BT");

            //Skybox
            mSkybox = Content.Load<Model>("models//skybox_detailed");

            //Power Ups
            mPowerUp_BulletSpread = Content.Load<Model>("models//powerup_bulletspread");
            mPowerUp_Omniweapon = Content.Load<Model>("models//powerup_omniweapon");
            mPowerUp_PhaseShift = Content.Load<Model>("models//powerup_phaseshift");
            mPowerUp_Heal = Content.Load<Model>("models//powerup_heal");
            mPowerUp_SplittingBullets = Content.Load<Model>("models//powerup_splittingbullets");
            mPowerUp_BlackHole = Content.Load<Model>("models//powerup_blackhole");

            playerShipModel_PowerUpBulletSpread = Content.Load<Model>("models//fancyship_powerupbulletspread");

            //Boss Stage
            mSatellite = Content.Load<Model>("models//sattelite_Test");

            //Enemy Ship Models
            mEnemyShip_Pulsar = Content.Load<Model>("models//ships//spacestation//spacestation");
            mEnemyShip_Behemoth = Content.Load<Model>("models//enemyship_behemoth");
            mEnemyShip_Drone = Content.Load<Model>("models//enemyship_drone");
            mEnemyShip_Wasp = Content.Load<Model>("models//wasp2");
            mEnemyShip_Blinker = Content.Load<Model>("models//ships//blinkership//blinkership");
            mHomingMine = Content.Load<Model>("models//homingmine");

            mMars = Content.Load<Model>("models//mars");
            mBeacon = Content.Load<Model>("models//beacon");

            mBigSpaceStation = Content.Load<Model>("models//bigspacestation5");

            referenceBox = Content.Load<Model>("models//box1");

            redBulletModel = Content.Load<Model>("models//bullet_red2");
            greenBulletModel = Content.Load<Model>("models//bullet_green2");
            blackHoleBulletModel = Content.Load<Model>("models//bullets//bullet_blackhole");

            blueBulletModel = Content.Load<Model>("models//bullet_blue2");
            orangeBulletRoundModel = Content.Load<Model>("models//bullet_orange_round2");
            greenBulletRoundModel = Content.Load<Model>("models//bullet_green_round");

            mSparkOrange = Content.Load<Model>("models//spark_orange");
            mSparkRed = Content.Load<Model>("models//spark_red");
            mSparkYellow = Content.Load<Model>("models//spark_yellow");
            mSparkWhite = Content.Load<Model>("models//spark_White");
            #endregion

            #region Button Loading

            /////////////////////////////////////////////////////////
            // Button Loading
            /////////////////////////////////////////////////////////
            playGameButton = new Button(this, texPlayGameButtonNorm, texPlayGameButtonOver, texPlayGameButtonPress, texPlayGameButtonPressButNotOver, vPlayGameButtonLoc, "Play Game");
            // Every button is initialized and given its click handler here. Only the four menu
            // buttons are added to Components now; the next-level, main-menu and tutorial buttons
            // are added and removed later as the state changes.
            playGameButton.Initialize();
            playGameButton.AddOnClickMethod(StartClicked);

            exitButton = new Button(this, texExitButtonNorm, texExitButtonOver, texExitButtonPress, texExitButtonPressButNotOver, vExitButtonLoc, "Exit");
            exitButton.Initialize();
            exitButton.AddOnClickMethod(ExitClicked);

            controlsButton = new Button(this, texControlsButtonNorm, texControlsButtonOver, texControlsButtonPress, texControlsButtonPressButNotOver, vControlsButtonLoc, "Controls");
            controlsButton.Initialize();
            controlsButton.AddOnClickMethod(ControlsClicked);

            nextLevelButton = new Button(this, texNextLevelButtonNorm, texNextLevelButtonOver, texNextLevelButtonPress, texNextLevelButtonPressButNotOver, vNextLevelButtonLoc, "Next Level");
            nextLevelButton.Initialize();
            nextLevelButton.AddOnClickMethod(NextLevelClicked);

            mainMenuButton = new Button(this, texMainMenuButtonNorm, texMainMenuButtonOver, texMainMenuButtonPress, texMainMenuButtonPressButNotOver, vMainMenuButtonLoc, "Main Menu");
            mainMenuButton.Initialize();
            mainMenuButton.AddOnClickMethod(MainMenuClicked);

            creditsButton = new Button(this, texCreditsButtonNorm, texCreditsButtonOver, texCreditsButtonPress, texCreditsButtonPressButNotOver, vCreditsButtonLoc, "Credits");
            creditsButton.Initialize();
            creditsButton.AddOnClickMethod(CreditsClicked);

            tutorialButton = new Button(this, texTutorialPopUp1, texTutorialPopUp1, texTutorialPopUp1, texTutorialPopUp1, vTutorialPopUpLocation, "Tutorial");
            tutorialButton.Initialize();
            tutorialButton.AddOnClickMethod(TutorialButtonClicked);

            Components.Add(playGameButton);
            Components.Add(exitButton);
            Components.Add(controlsButton);
            Components.Add(creditsButton);

            #endregion

            #region Sounds

            /////////////////////////////////////////////////////////
            // Sound Loading                                       
            /////////////////////////////////////////////////////////
            hitSound = Content.Load<SoundEffect>("sounds//hit");
            explosionSound = Content.Load<SoundEffect>("sounds//explosion");
            laserSound = Content.Load<SoundEffect>("sounds//laser");
            powerUpSound = Content.Load<SoundEffect>("sounds//powerup");
            blackHoleSound = Content.Load<SoundEffect>("sounds//blackhole");

            songIntro = Content.Load<Song>("music//intro");
            songBattle = Content.Load<Song>("music//battle");
            songVictory = Content.Load<Song>("music//victory");
            songDefeat = Content.Load<Song>("music//defeat");
            songCurrent = songIntro;

            // Songs loop. The intro starts immediately, and each later state change swaps
            // songCurrent and calls Play again.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(songCurrent);

            #endregion

            #region Tutorial Level Stuff
            //Tutorial Level Stuff

            tutorialBeacon = new PlaceableObject(mBeacon, new Vector3(0, 0, 40), new Vector3(40, 0, 40), true, false, false, 0.0001f);

            // Mars is the only scenery added for play, and it is shared by every level.
            placeableObjectsInPlay.Add(new PlaceableObject(mMars, new Vector3(-400, -400, 400), false, false, true, .001f));
            #endregion

            #region Level Creation and Scene Loading

            /////////////////////////////////////////////////////////
            //Loading the content for some scenes to render        //
            /////////////////////////////////////////////////////////

            prepareGameMenuScene();
            prepareGameDefeatScene();
            prepareGameVictoryScene();

            /////////////////////////////////////////////////////////
            // Level creation                                      //
            /////////////////////////////////////////////////////////

            levelList.Add(new Level(0, 0, 0, 0, 0, 0));
            levelList.Add(new Level(5, 2, 0, 0, 0, 0));
            levelList.Add(new Level(5, 4, 0, 0, 2, 0));
            levelList.Add(new Level(5, 5, 0, 0, 2, 2));
            levelList.Add(new Level(6, 5, 1, 0, 3, 3));
            levelList.Add(new Level(8, 6, 2, 1, 3, 3));
            levelList.Add(new Level(10, 8, 4, 1, 3, 4));
            levelList.Add(new Level(11, 10, 4, 1, 4, 5));
            levelList.Add(new Level(12, 12, 5, 1, 5, 6));
            levelList.Add(new Level(13, 14, 5, 1, 6, 6));
            levelList.Add(new Level(15, 15, 6, 2, 8, 8));

            //Setting proper number of each type of ship for the level
            currentNumberOfBehemothShips = levelList[currentLevel - 1].getNumberOfBehemothShips();
            currentNumberOfEnemyPulsarShips = levelList[currentLevel - 1].getNumberOfEnemyPulsarShips();
            currentNumberOfEnemyDroneShips = levelList[currentLevel - 1].getNumberOfEnemyDroneShips();
            currentNumberOfEnemyWaspShips = levelList[currentLevel - 1].getNumberOfEnemyWaspShips();
            currentNumberOfEnemyBlinkerShips = levelList[currentLevel - 1].getNumberOfEnemyBlinkerShips();

            // Replaces the 3 set in Initialize with the actual count, 11, so completing the
            // eleventh entry leads to the victory screen.
            numberOfLevels = levelList.Count;

            #endregion

            #region Galaxy Map and Planet Map Loading

            //Galaxy Map and Planet Maps
            texGreenPlanet = Content.Load<Texture2D>("images//galaxy//planets//planetGreenSmall"); texGreenPlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planets//planetGreenSmall_MouseOver");
            texRedPlanet = Content.Load<Texture2D>("images//galaxy//planets//planetRedSmall"); texRedPlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planets//planetRedSmall_MouseOver");
            texBluePlanet = Content.Load<Texture2D>("images//galaxy//planets//planetBlueSmall"); texBluePlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planets//planetBlueSmall_MouseOver");
            texOrangePlanet = Content.Load<Texture2D>("images//galaxy//planets//planetOrangeSmall"); texOrangePlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planets//planetOrangeSmall_MouseOver");

            texGalaxyMap = Content.Load<Texture2D>("images//galaxy//galaxymap");

            texAltenaScreen = Content.Load<Texture2D>("images//galaxy//planets//altena_screen");
            texDailaronScreen = Content.Load<Texture2D>("images//galaxy//planets//dailaron_screen");
            texGraskScreen = Content.Load<Texture2D>("images//galaxy//planets//grask_screen");
            texKuulScreen = Content.Load<Texture2D>("images//galaxy//planets//kuul_screen");

            texGreenSector = Content.Load<Texture2D>("images//galaxy//sectors//greenSector"); texGreenSector_MouseOver = Content.Load<Texture2D>("images//galaxy//sectors//greenSector_MouseOver");
            texBlueSector = Content.Load<Texture2D>("images//galaxy//sectors//blueSector"); texBlueSector_MouseOver = Content.Load<Texture2D>("images//galaxy//sectors//blueSector_MouseOver");
            texOrangeSector = Content.Load<Texture2D>("images//galaxy//sectors//orangeSector"); texOrangeSector_MouseOver = Content.Load<Texture2D>("images//galaxy//sectors//orangeSector_MouseOver");
            texRedSector = Content.Load<Texture2D>("images//galaxy//sectors//redSector"); texRedSector_MouseOver = Content.Load<Texture2D>("images//galaxy//sectors//redSector_MouseOver");

            galaxyMapOffset = new Vector2((windowWidth - texGalaxyMap.Width) / 2f, (windowHeight - texGalaxyMap.Height) / 2f);

            // Planet and sector positions are pixel offsets within the galaxy-map image, shifted
            // by the centring offset so clicks line up wherever the image lands. For example, the
            // green planet at (209, 511) on a map offset by (448, 156) ends up at (657, 667).
            vGreenPlanetLocation = new Vector2(209, 511) + galaxyMapOffset;
            vRedPlanetLocation = new Vector2(689, 100) + galaxyMapOffset;
            vBluePlanetLocation = new Vector2(524, 501) + galaxyMapOffset;
            vOrangePlanetLocation = new Vector2(783, 320) + galaxyMapOffset;

            vGreenSector1Location = new Vector2(118, 445) + galaxyMapOffset;
            vGreenSector2Location = new Vector2(107, 303) + galaxyMapOffset;
            vGreenSector3Location = new Vector2(256, 384) + galaxyMapOffset;

            vBlueSector1Location = new Vector2(397, 458) + galaxyMapOffset;
            vBlueSector2Location = new Vector2(501, 395) + galaxyMapOffset;
            vBlueSector3Location = new Vector2(632, 466) + galaxyMapOffset;

            vOrangeSector1Location = new Vector2(673, 328) + galaxyMapOffset;
            vOrangeSector2Location = new Vector2(822, 404) + galaxyMapOffset;
            vOrangeSector3Location = new Vector2(824, 246) + galaxyMapOffset;

            vRedSector1Location = new Vector2(700, 165) + galaxyMapOffset;
            vRedSector2Location = new Vector2(756, 96) + galaxyMapOffset;
            vRedSector3Location = new Vector2(583, 75) + galaxyMapOffset;


            //Buttons for the galaxy map and planets
            buttonGreenPlanet = new ButtonNonComponent(this, texGreenPlanet, texGreenPlanet_MouseOver, texGreenPlanet_MouseOver, texGreenPlanet_MouseOver, vGreenPlanetLocation, "", "Altena"); buttonGreenPlanet.AddOnClickMethod(GreenPlanetClicked);
            buttonRedPlanet = new ButtonNonComponent(this, texRedPlanet, texRedPlanet_MouseOver, texRedPlanet_MouseOver, texRedPlanet_MouseOver, vRedPlanetLocation, "", "Kuul"); buttonRedPlanet.AddOnClickMethod(RedPlanetClicked);
            buttonBluePlanet = new ButtonNonComponent(this, texBluePlanet, texBluePlanet_MouseOver, texBluePlanet_MouseOver, texBluePlanet_MouseOver, vBluePlanetLocation, "", "Dailaron"); buttonBluePlanet.AddOnClickMethod(BluePlanetClicked);
            buttonOrangePlanet = new ButtonNonComponent(this, texOrangePlanet, texOrangePlanet_MouseOver, texOrangePlanet_MouseOver, texOrangePlanet_MouseOver, vOrangePlanetLocation, "", "Grask"); buttonOrangePlanet.AddOnClickMethod(OrangePlanetClicked);
            buttonGreenSector1 = new ButtonNonComponent(this, texGreenSector, texGreenSector_MouseOver, texGreenSector_MouseOver, texGreenSector_MouseOver, vGreenSector1Location, "", "Altena: Sector 001"); buttonGreenSector1.AddOnClickMethod(GreenSector1Clicked);
            buttonGreenSector2 = new ButtonNonComponent(this, texGreenSector, texGreenSector_MouseOver, texGreenSector_MouseOver, texGreenSector_MouseOver, vGreenSector2Location, "", "Altena: Sector 002"); buttonGreenSector2.AddOnClickMethod(GreenSector2Clicked);
            buttonGreenSector3 = new ButtonNonComponent(this, texGreenSector, texGreenSector_MouseOver, texGreenSector_MouseOver, texGreenSector_MouseOver, vGreenSector3Location, "", "Altena: Sector 003"); buttonGreenSector3.AddOnClickMethod(GreenSector3Clicked);
            buttonBlueSector1 = new ButtonNonComponent(this, texBlueSector, texBlueSector_MouseOver, texBlueSector_MouseOver, texBlueSector_MouseOver, vBlueSector1Location, "", "Dailaron: Sector 001"); buttonBlueSector1.AddOnClickMethod(BlueSector1Clicked);
            buttonBlueSector2 = new ButtonNonComponent(this, texBlueSector, texBlueSector_MouseOver, texBlueSector_MouseOver, texBlueSector_MouseOver, vBlueSector2Location, "", "Dailaron: Sector 002"); buttonBlueSector2.AddOnClickMethod(BlueSector2Clicked);
            buttonBlueSector3 = new ButtonNonComponent(this, texBlueSector, texBlueSector_MouseOver, texBlueSector_MouseOver, texBlueSector_MouseOver, vBlueSector3Location, "", "Dailaron: Sector 003"); buttonBlueSector3.AddOnClickMethod(BlueSector3Clicked);
            buttonOrangeSector1 = new ButtonNonComponent(this, texOrangeSector, texOrangeSector_MouseOver, texOrangeSector_MouseOver, texOrangeSector_MouseOver, vOrangeSector1Location, "", "Grask: Sector 001"); buttonOrangeSector1.AddOnClickMethod(OrangeSector1Clicked);
            buttonOrangeSector2 = new ButtonNonComponent(this, texOrangeSector, texOrangeSector_MouseOver, texOrangeSector_MouseOver, texOrangeSector_MouseOver, vOrangeSector2Location, "", "Grask: Sector 002"); buttonOrangeSector2.AddOnClickMethod(OrangeSector2Clicked);
            buttonOrangeSector3 = new ButtonNonComponent(this, texOrangeSector, texOrangeSector_MouseOver, texOrangeSector_MouseOver, texOrangeSector_MouseOver, vOrangeSector3Location, "", "Grask: Sector 003"); buttonOrangeSector3.AddOnClickMethod(OrangeSector3Clicked);
            buttonRedSector1 = new ButtonNonComponent(this, texRedSector, texRedSector_MouseOver, texRedSector_MouseOver, texRedSector_MouseOver, vRedSector1Location, "", "Kuul: Sector 001"); buttonRedSector1.AddOnClickMethod(RedSector1Clicked);
            buttonRedSector2 = new ButtonNonComponent(this, texRedSector, texRedSector_MouseOver, texRedSector_MouseOver, texRedSector_MouseOver, vRedSector2Location, "", "Kuul: Sector 002"); buttonRedSector2.AddOnClickMethod(RedSector2Clicked);
            buttonRedSector3 = new ButtonNonComponent(this, texRedSector, texRedSector_MouseOver, texRedSector_MouseOver, texRedSector_MouseOver, vRedSector3Location, "", "Kuul: Sector 003"); buttonRedSector3.AddOnClickMethod(RedSector3Clicked);

            // The galaxy map receives all four planets and twelve sectors as clickable areas.
            galaxyMap = new GalaxyMap(texGalaxyMap, galaxyMapOffset);
            galaxyMap.addClickableAreaToGalaxyMap(buttonGreenPlanet); galaxyMap.addClickableAreaToGalaxyMap(buttonRedPlanet); galaxyMap.addClickableAreaToGalaxyMap(buttonBluePlanet); galaxyMap.addClickableAreaToGalaxyMap(buttonOrangePlanet);
            galaxyMap.addClickableAreaToGalaxyMap(buttonGreenSector1); galaxyMap.addClickableAreaToGalaxyMap(buttonGreenSector2); galaxyMap.addClickableAreaToGalaxyMap(buttonGreenSector3);
            galaxyMap.addClickableAreaToGalaxyMap(buttonBlueSector1); galaxyMap.addClickableAreaToGalaxyMap(buttonBlueSector2); galaxyMap.addClickableAreaToGalaxyMap(buttonBlueSector3);
            galaxyMap.addClickableAreaToGalaxyMap(buttonOrangeSector1); galaxyMap.addClickableAreaToGalaxyMap(buttonOrangeSector2); galaxyMap.addClickableAreaToGalaxyMap(buttonOrangeSector3);
            galaxyMap.addClickableAreaToGalaxyMap(buttonRedSector1); galaxyMap.addClickableAreaToGalaxyMap(buttonRedSector2); galaxyMap.addClickableAreaToGalaxyMap(buttonRedSector3);

            //Planet Screen
            altenaScreen = new PlanetScreen(texAltenaScreen, galaxyMapOffset);

            // Each planet screen gets its own three buttons. The loads repeat for every screen,
            // but the content manager returns the asset it has already loaded. The button fields
            // are overwritten each time, so after this block they hold only the Kuul screen's
            // buttons; each screen keeps its own buttons through addClickableArea.
            texMissionHub = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub");
            texMissionHub_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub_mouseover");
            vMissionHubLocation = new Vector2(412, 275) + galaxyMapOffset;
            buttonMissionHub = new ButtonNonComponent(this, texMissionHub, texMissionHub_MouseOver, texMissionHub_MouseOver, texMissionHub_MouseOver, vMissionHubLocation, "", "Visit the Mission Hub to seek out contracts");
            buttonMissionHub.AddOnClickMethod(buttonMissionHubClicked); altenaScreen.addClickableArea(buttonMissionHub);

            texGalacticTrader = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader");
            texGalacticTrader_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader_mouseover");
            vGalacticTraderLocation = new Vector2(723, 275) + galaxyMapOffset;
            buttonGalacticTrader = new ButtonNonComponent(this, texGalacticTrader, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, vGalacticTraderLocation, "", "Visit the Galactic Trader to spend credits");
            buttonGalacticTrader.AddOnClickMethod(buttonGalacticTraderClicked); altenaScreen.addClickableArea(buttonGalacticTrader);

            texLeavePlanet = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet");
            texLeavePlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet_mouseover");
            vLeavePlanetLocation = new Vector2(567, 462) + galaxyMapOffset;
            buttonLeavePlanet = new ButtonNonComponent(this, texLeavePlanet, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, vLeavePlanetLocation, "", "Leave the surface to go back to the Galaxy Map");
            // Only the leave handler differs between planets, because each one must hide its own
            // screen.
            buttonLeavePlanet.AddOnClickMethod(buttonLeaveAltenaPlanetClicked); altenaScreen.addClickableArea(buttonLeavePlanet);

            ///////
            dailaronScreen = new PlanetScreen(texDailaronScreen, galaxyMapOffset);

            texMissionHub = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub");
            texMissionHub_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub_mouseover");
            vMissionHubLocation = new Vector2(412, 275) + galaxyMapOffset;
            buttonMissionHub = new ButtonNonComponent(this, texMissionHub, texMissionHub_MouseOver, texMissionHub_MouseOver, texMissionHub_MouseOver, vMissionHubLocation, "", "Visit the Mission Hub to seek out contracts");
            buttonMissionHub.AddOnClickMethod(buttonMissionHubClicked); dailaronScreen.addClickableArea(buttonMissionHub);

            texGalacticTrader = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader");
            texGalacticTrader_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader_mouseover");
            vGalacticTraderLocation = new Vector2(723, 275) + galaxyMapOffset;
            buttonGalacticTrader = new ButtonNonComponent(this, texGalacticTrader, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, vGalacticTraderLocation, "", "Visit the Galactic Trader to spend credits");
            buttonGalacticTrader.AddOnClickMethod(buttonGalacticTraderClicked); dailaronScreen.addClickableArea(buttonGalacticTrader);

            texLeavePlanet = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet");
            texLeavePlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet_mouseover");
            vLeavePlanetLocation = new Vector2(567, 462) + galaxyMapOffset;
            buttonLeavePlanet = new ButtonNonComponent(this, texLeavePlanet, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, vLeavePlanetLocation, "", "Leave the surface to go back to the Galaxy Map");
            buttonLeavePlanet.AddOnClickMethod(buttonLeaveDailaronPlanetClicked); dailaronScreen.addClickableArea(buttonLeavePlanet);

            ///////
            graskScreen = new PlanetScreen(texGraskScreen, galaxyMapOffset);

            texMissionHub = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub");
            texMissionHub_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub_mouseover");
            vMissionHubLocation = new Vector2(412, 275) + galaxyMapOffset;
            buttonMissionHub = new ButtonNonComponent(this, texMissionHub, texMissionHub_MouseOver, texMissionHub_MouseOver, texMissionHub_MouseOver, vMissionHubLocation, "", "Visit the Mission Hub to seek out contracts");
            buttonMissionHub.AddOnClickMethod(buttonMissionHubClicked); graskScreen.addClickableArea(buttonMissionHub);

            texGalacticTrader = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader");
            texGalacticTrader_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader_mouseover");
            vGalacticTraderLocation = new Vector2(723, 275) + galaxyMapOffset;
            buttonGalacticTrader = new ButtonNonComponent(this, texGalacticTrader, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, vGalacticTraderLocation, "", "Visit the Galactic Trader to spend credits");
            buttonGalacticTrader.AddOnClickMethod(buttonGalacticTraderClicked); graskScreen.addClickableArea(buttonGalacticTrader);

            texLeavePlanet = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet");
            texLeavePlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet_mouseover");
            vLeavePlanetLocation = new Vector2(567, 462) + galaxyMapOffset;
            buttonLeavePlanet = new ButtonNonComponent(this, texLeavePlanet, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, vLeavePlanetLocation, "", "Leave the surface to go back to the Galaxy Map");
            buttonLeavePlanet.AddOnClickMethod(buttonLeaveGraskPlanetClicked); graskScreen.addClickableArea(buttonLeavePlanet);

            ///////
            kuulScreen = new PlanetScreen(texKuulScreen, galaxyMapOffset);

            texMissionHub = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub");
            texMissionHub_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//mission_hub_mouseover");
            vMissionHubLocation = new Vector2(412, 275) + galaxyMapOffset;
            buttonMissionHub = new ButtonNonComponent(this, texMissionHub, texMissionHub_MouseOver, texMissionHub_MouseOver, texMissionHub_MouseOver, vMissionHubLocation, "", "Visit the Mission Hub to seek out contracts");
            buttonMissionHub.AddOnClickMethod(buttonMissionHubClicked); kuulScreen.addClickableArea(buttonMissionHub);

            texGalacticTrader = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader");
            texGalacticTrader_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//galactic_trader_mouseover");
            vGalacticTraderLocation = new Vector2(723, 275) + galaxyMapOffset;
            buttonGalacticTrader = new ButtonNonComponent(this, texGalacticTrader, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, texGalacticTrader_MouseOver, vGalacticTraderLocation, "", "Visit the Galactic Trader to spend credits");
            buttonGalacticTrader.AddOnClickMethod(buttonGalacticTraderClicked); kuulScreen.addClickableArea(buttonGalacticTrader);

            texLeavePlanet = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet");
            texLeavePlanet_MouseOver = Content.Load<Texture2D>("images//galaxy//planetscreen//leave_planet_mouseover");
            vLeavePlanetLocation = new Vector2(567, 462) + galaxyMapOffset;
            buttonLeavePlanet = new ButtonNonComponent(this, texLeavePlanet, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, texLeavePlanet_MouseOver, vLeavePlanetLocation, "", "Leave the surface to go back to the Galaxy Map");
            buttonLeavePlanet.AddOnClickMethod(buttonLeaveKuulPlanetClicked); kuulScreen.addClickableArea(buttonLeavePlanet);

            // The planets are added in the order Altena, Dailaron, Grask, Kuul, which is the order
            // in which they update and draw.
            screensToDraw.Add(altenaScreen);
            screensToDraw.Add(dailaronScreen);
            screensToDraw.Add(graskScreen);
            screensToDraw.Add(kuulScreen);

            #endregion

        }

        #endregion

        #region Button Clicks

        /// <summary>
        /// Clicking a planet on the galaxy map swaps the map for that planet's screen by flipping
        /// the two visibility flags. The four planet handlers differ only in which screen they
        /// show.
        /// </summary>
        public void GreenPlanetClicked()
        {
            altenaScreen.isVisible = true;
            galaxyMap.isVisible = false;
        }
        public void RedPlanetClicked()
        {
            kuulScreen.isVisible = true;
            galaxyMap.isVisible = false;
        }
        public void BluePlanetClicked()
        {
            dailaronScreen.isVisible = true;
            galaxyMap.isVisible = false;
        }
        public void OrangePlanetClicked()
        {
            graskScreen.isVisible = true;
            galaxyMap.isVisible = false;
        }
        public void GreenSector1Clicked() { }
        public void GreenSector2Clicked() { }
        public void GreenSector3Clicked() { }
        public void BlueSector1Clicked() { }
        public void BlueSector2Clicked() { }
        public void BlueSector3Clicked() { }
        public void OrangeSector1Clicked() { }
        public void OrangeSector2Clicked() { }
        public void OrangeSector3Clicked() { }
        public void RedSector1Clicked() { }
        public void RedSector2Clicked() { }
        public void RedSector3Clicked() { }


        public void buttonMissionHubClicked() { }
        public void buttonGalacticTraderClicked() { }

        /// <summary>
        /// Leaving a planet reverses the planet click: its screen hides and the galaxy map shows
        /// again. With no planet screen visible, the M key works again in Update.
        /// </summary>
        public void buttonLeaveAltenaPlanetClicked()
        {
            altenaScreen.isVisible = false;
            galaxyMap.isVisible = true;
        }
        public void buttonLeaveDailaronPlanetClicked()
        {
            dailaronScreen.isVisible = false;
            galaxyMap.isVisible = true;
        }
        public void buttonLeaveGraskPlanetClicked()
        {
            graskScreen.isVisible = false;
            galaxyMap.isVisible = true;
        }
        public void buttonLeaveKuulPlanetClicked()
        {
            kuulScreen.isVisible = false;
            galaxyMap.isVisible = true;
        }

        #endregion

        #region Preparation functions for Menu, Defeat Screen, Victory Screen

        private void prepareGameMenuScene()
        {
            // Forty-four identical drones are added with only a model, so their starting positions
            // come from EnemyShip's own constructor. A pulsar at (100, 100, -150) and Mars at
            // (-200, 0, -300) complete the scene. These lists are never cleared, so the scene
            // keeps its state between visits to the menu.
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInMenu.Add(new PulsarShip(mEnemyShip_Pulsar, new Vector3(100, 100, -150)));

            placeableObjectsInMenu.Add(new PlaceableObject(mMars, new Vector3(-200, 0, -300), false, false, true, .001f));



            // disableAggro is called on every ship in the scene, the pulsar included. Bullet
            // collisions check only enemyShipsInPlay, so these ships are never hit.
            foreach (EnemyShip s in enemyShipsInMenu)
            {
                s.disableAggro();
            }
        }
        private void prepareGameDefeatScene()
        {
            // The same forty-four drones as the menu plus three pulsars. The behemoth model is
            // shown as static scenery through PlaceableObject rather than as a ship.
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new EnemyShip(mEnemyShip_Drone));
            enemyShipsInDefeatScreen.Add(new PulsarShip(mEnemyShip_Pulsar, new Vector3(100, 100, -150)));
            enemyShipsInDefeatScreen.Add(new PulsarShip(mEnemyShip_Pulsar, new Vector3(60, 0, -150)));
            enemyShipsInDefeatScreen.Add(new PulsarShip(mEnemyShip_Pulsar, new Vector3(-100, 100, -150)));

            placeableObjectsInDefeatScreen.Add(new PlaceableObject(mEnemyShip_Behemoth, new Vector3(0, 100, -150), Vector3.Zero, false, false, true, .001f));
            placeableObjectsInDefeatScreen.Add(new PlaceableObject(mMars, new Vector3(-200, 0, -300), false, false, true, .001f));

            foreach (EnemyShip s in enemyShipsInDefeatScreen)
            {
                s.disableAggro();
            }

        }
        private void prepareGameVictoryScene()
        {
            // The victory scene shows the player's own model through the EnemyShip class. Draw
            // uses its position and direction vectors to emit engine flares behind it.
            enemyShipsInVictoryScreen.Add(new EnemyShip(playerShipModel, true, new Vector3(0, 20, -80)));

            placeableObjectsInVictoryScreen.Add(new PlaceableObject(mBigSpaceStation, new Vector3(80, 50, -150), false, false, true, 0.0005f));
            placeableObjectsInVictoryScreen.Add(new PlaceableObject(mMars, new Vector3(-200, 0, -300), false, false, true, .001f));
            foreach (EnemyShip s in enemyShipsInVictoryScreen)
            {
                s.disableAggro();
            }

        }
        #endregion

        private Model getRandomAsteroidModel()
        {
            // Random.Next(0, 5) returns 0 to 4 because the upper bound is exclusive, so each of
            // the five models has a one-in-five chance. The return after the switch is never
            // reached, but C# requires every path to return a value.
            switch (randomNumberGenerator.Next(0, 5))
            {
                case 0:
                    return asteroidModel_0;
                case 1:
                    return asteroidModel_1;
                case 2:
                    return asteroidModel_2;
                case 3:
                    return asteroidModel_3;
                case 4:
                    return asteroidModel_4;
            }

            return asteroidModel_0;
        }


        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">time spent in game</param>
        protected override void Update(GameTime gameTime)
        {
            // Frame time and input go into statics first, so everything updated below sees the
            // same snapshot.
            currentGameTime = gameTime;
            keyboard = Keyboard.GetState();

            controller = GamePad.GetState(PlayerIndex.One);
            // The pad is read twice, into controller and currentPadState, and both hold player
            // one's state for this frame. Back on the pad exits immediately from any state.
            GamePadState currentPadState = GamePad.GetState(PlayerIndex.One);

            if (currentPadState.Buttons.Back == ButtonState.Pressed) Exit();
            #region ALWAYS UPDATE ---- POP UP MESSAGES
            // Pop-up messages age in every game state. Finished ones are collected first and
            // removed after the loop, because removing from popUpMessages inside its own foreach
            // would throw.
            foreach (PopUpMessage m in popUpMessages)
            {
                m.Update(gameTime);

                if (m.getTimeRemaining() <= 0)
                {
                    popUpMessagesToRemove.Add(m);
                }
            }

            foreach (PopUpMessage m in popUpMessagesToRemove)
            {
                popUpMessages.Remove(m);
            }
            popUpMessagesToRemove.Clear();

            #endregion

            // Menu, controls and credits share one update: Start on a connected pad begins play,
            // the background scene animates, and the galaxy map and planet screens get their
            // input.
            if (this.currentState == GameStates.Menu || this.currentState == GameStates.ShowControls || this.currentState == GameStates.ShowCredits)
            {
                #region MENU SCREEN UPDATE
                if (controller.IsConnected)
                {
                    if (currentPadState.Buttons.Start == ButtonState.Pressed)
                    {
                        StartClicked();
                    }
                }

                foreach (PlaceableObject p in placeableObjectsInMenu)
                {
                    p.Update(gameTime);
                }
                foreach (EnemyShip s in enemyShipsInMenu)
                {
                    s.Update(gameTime);
                }


                ///////////////////////////////
                if (keyboard.IsKeyDown(Keys.M) && !keyWasRecentlyPressed_M && (altenaScreen.isVisible == false && dailaronScreen.isVisible == false && graskScreen.isVisible == false && kuulScreen.isVisible == false))
                {
                    // The M key flips the galaxy map once per press. The latch is set on the first
                    // frame the key is down and cleared only once the key is up, and both steps
                    // are skipped while any planet screen is showing.
                    keyWasRecentlyPressed_M = true;
                    galaxyMap.isVisible = !galaxyMap.isVisible;
                }
                if (keyboard.IsKeyUp(Keys.M) && keyWasRecentlyPressed_M && (altenaScreen.isVisible == false && dailaronScreen.isVisible == false && graskScreen.isVisible == false && kuulScreen.isVisible == false))
                {
                    keyWasRecentlyPressed_M = false;
                }
                ///////////////////////////////




                galaxyMap.Update(gameTime);
                foreach (InteractiveScreen pS in screensToDraw)
                {
                    pS.Update(gameTime);
                }

                #endregion
            }
            // The defeat and victory screens return to the menu on pad X, just like clicking the
            // main-menu button, and keep their scenes animating in the meantime.
            if (this.currentState == GameStates.GameOver) 
            {
                #region DEFEAT SCREEN UPDATE
                if (controller.IsConnected)
                {
                    if (currentPadState.Buttons.X == ButtonState.Pressed)
                    {
                        MainMenuClicked();
                    }
                }

                foreach (PlaceableObject p in placeableObjectsInDefeatScreen)
                {
                    p.Update(gameTime);
                }

                foreach (EnemyShip s in enemyShipsInDefeatScreen)
                {
                    s.Update(gameTime);
                }
                #endregion
            }
            if (this.currentState == GameStates.Complete ) 
            {
                #region VICTORY SCREEN UPDATE
                if (controller.IsConnected)
                {
                    if (currentPadState.Buttons.X == ButtonState.Pressed)
                    {
                        MainMenuClicked();
                    }
                }

                foreach (PlaceableObject p in placeableObjectsInVictoryScreen)
                {
                    p.Update(gameTime);
                }

                foreach (EnemyShip s in enemyShipsInVictoryScreen)
                {
                    s.Update(gameTime);
                }

                #endregion
            }
            // Pad X stands in for the next-level button.
            if (this.currentState == GameStates.LevelTransition) 
            {
                #region Level Transition UPDATE
                if (controller.IsConnected)
                {
                    if (currentPadState.Buttons.X == ButtonState.Pressed)
                    {
                        NextLevelClicked();
                    }
                }

                #endregion
            }
            // Order of the play frame: input toggles, tutorial triggers, level and game-over
            // checks, entity updates, camera, collisions, removal passes, then power-up pick-ups.
            if(this.currentState == GameStates.Play)
            {
                #region GAME PLAY

                if (controller.IsConnected)
                {
                    // The Y button toggles pitch inversion on release. Pressing sets the flag, and
                    // the first frame the button is up again clears it and flips the setting, so
                    // holding Y flips it only once.
                    if (currentPadState.Buttons.Y == ButtonState.Pressed)
                    {
                        isYControllerButtonPressed = true;
                    }
                    if (isYControllerButtonPressed)
                    {
                        if (currentPadState.Buttons.Y == ButtonState.Released)
                        {
                            isYControllerButtonPressed = false;
                            arePitchControlsInverted = !arePitchControlsInverted;
                        }
                    }
                }
                // The P key works the other way round. The flag is armed on every frame the key is
                // up, the flip fires on the first frame the key is down, and the flag then stays
                // disarmed until the key is released.
                if (keyboard.IsKeyUp(Keys.P))
                {
                    isPKeyboardButtonPressed = true;
                }
                if (isPKeyboardButtonPressed && keyboard.IsKeyDown(Keys.P))
                {
                    isPKeyboardButtonPressed = false;
                    arePitchControlsInverted = !arePitchControlsInverted;
                }



                // Handle pop ups for the tutorial level.

                if (inTutorialMode)
                {

                    // Pop-ups 2, 3, 7, 16 and 17 wait for an action in the game rather than a
                    // click. At 2, pressing W moves to 3, and TutorialButtonClicked only repaints,
                    // because 3 is one of the pop-ups it holds.
                    if (currentTutorialPopUp == 2)
                    {
                        if (keyboard.IsKeyDown(Keys.W))
                        {
                            currentTutorialPopUp++;
                            this.TutorialButtonClicked();
                        }
                    }

                    else if (currentTutorialPopUp == 3)
                    {
                        if (keyboard.IsKeyDown(Keys.S))
                        {
                            // The texture is set directly here instead of through
                            // TutorialButtonClicked, because 4 is not one of that method's held
                            // pop-ups and a call would step on to 5.
                            currentTutorialPopUp++;
                            tutorialButton.setAllButtonTextures(texTutorialPopUp4);
                        }
                    }

                    else if (currentTutorialPopUp == 7)
                    {
                        // Pop-up 7 ends when the ship comes within 5 units of the beacon. Pop-up 8
                        // then shows and a practice asteroid appears at (0, 0, 70).
                        if (Vector3.Distance(tutorialBeacon.getPosition(), playerShip.getPosition()) < 5)
                        {
                            currentTutorialPopUp++;
                            tutorialButton.setAllButtonTextures(texTutorialPopUp8);
                            asteroidsInPlay.Add(new Asteroid(asteroidModel_0, new Vector3(0, 0, 70), Vector3.Zero, 150, 3f, 40));
                        }
                    }

                    else if (currentTutorialPopUp == 16)
                    {
                        if (!isShipInTutorialLevel)
                        {
                            // The practice drone is spawned once, 60 units ahead of the ship and
                            // 20 above it along the ship's own axes. The flag stops a second spawn
                            // on later frames.
                            EnemyShip tutorialDrone = new EnemyShip(mEnemyShip_Drone);
                            tutorialDrone.setPosition(playerShip.getPosition() + (playerShip.getFrontVector() * 60) + (playerShip.getTopVector() * 20));
                            enemyShipsInPlay.Add(tutorialDrone);
                            isShipInTutorialLevel = true;
                        }
                        else if (isShipInTutorialLevel)
                        {
                            // Index 0 is read on the assumption that the drone is the only ship in
                            // play. Once it has aggroed, the tutorial moves to 17, which
                            // TutorialButtonClicked holds and only displays.
                            if (enemyShipsInPlay[0].hasAggroed())
                            {
                                currentTutorialPopUp++;
                                this.TutorialButtonClicked();
                            }
                        }
                    }
                    else if (currentTutorialPopUp == 17)
                    {
                        // Pop-up 17 ends once the drone has left the list. Image 18 is set
                        // directly for the same reason as 4.
                        if (enemyShipsInPlay.Count == 0)
                        {
                            currentTutorialPopUp++;
                            tutorialButton.setAllButtonTextures(texTutorialPopUp18);
                        }
                    }
                }

                // Handle level progression:
                if (!inTutorialMode)
                {
                    // Completion is checked on the current level's entry. On the last entry the
                    // victory screen, its song and the main-menu button come up; otherwise the
                    // level-complete screen and next-level button do. Either way currentLevel then
                    // rises by one, so after the 11th level it is set to 2 and becomes 3.
                    // Vibration is stopped so the pad does not keep shaking on the new screen.
                    if (levelList[currentLevel - 1].isLevelCompleted())
                    {
                        if (currentLevel == numberOfLevels) // if we completed the HARDEST level
                        {
                            // Bring us to a victory screen.
                            this.currentState = GameStates.Complete;
                            songCurrent = songVictory;
                            MediaPlayer.Volume = 1f;
                            MediaPlayer.Play(songCurrent);
                            Components.Add(mainMenuButton);
                            currentLevel = 2;
                        }
                        else
                        {
                            this.currentState = GameStates.LevelTransition;
                            Components.Add(nextLevelButton);
                        }
                        currentLevel = currentLevel + 1;
                        GamePad.SetVibration(PlayerIndex.One, 0, 0);
                    }
                }

                // Handle game over;
                if (playerShip.getNumberOfLives() == 0)
                {
                    // Game over comes when lives reach exactly zero: pending messages are dropped,
                    // the defeat screen and song come up with the main-menu button, and the enemy
                    // bar is hidden by zeroing its value. The check runs before the ship updates,
                    // and the rest of this frame's play update still runs.
                    popUpMessages.Clear();
                    this.currentState = GameStates.GameOver;
                    Components.Add(mainMenuButton);
                    currentLevel = 2;
                    healthOfCurrentEnemyTarget = 0;
                    songCurrent = songDefeat;
                    MediaPlayer.Volume = 1f;
          
                    MediaPlayer.Play(songCurrent);
                    GamePad.SetVibration(PlayerIndex.One, 0, 0);
                }

                //Skip level when 'N' is pressed
                if (!inTutorialMode && (keyboard.IsKeyDown(Keys.N) || (controller.IsConnected && controller.Buttons.A == ButtonState.Pressed)))
                {
                    // N or pad A calls Level.clearLevel outside the tutorial. It fires on every
                    // frame the key or button is held.
                    Level.clearLevel();
                    GamePad.SetVibration(PlayerIndex.One, 0, 0);
                }

                playerShip.Update(gameTime);

                // Update the list of playerBulletsInPlay to add playerBulletsToAdd.
                foreach (Bullet b in playerBulletsToAdd)
                {
                    // Queued bullets are merged before any bullet updates, so nothing adds to
                    // playerBulletsInPlay while it is being enumerated.
                    playerBulletsInPlay.Add(b);
                }
                playerBulletsToAdd.Clear();
                foreach (Bullet b in playerBulletsInPlay)
                {
                    b.Update(gameTime);
                }
                foreach (Bullet b in enemyBulletsInPlay)
                {
                    b.Update(gameTime);
                }
                foreach (HomingMine h in enemyHomingMinesInPlay)
                {
                    h.Update(gameTime);
                }
                foreach (Asteroid a in asteroidsInPlay)
                {
                    a.Update(gameTime);
                }
                foreach (EnemyShip s in enemyShipsInPlay)
                {
                    s.Update(gameTime);
                }
                // Black holes flagged earlier are removed before the survivors update, so a
                // removed hole neither updates nor draws again.
                foreach (BlackHole b in blackHolesToDelete)
                {
                    blackHolesInPlay.Remove(b);
                }
                blackHolesToDelete.Clear();
                foreach (BlackHole b in blackHolesInPlay)
                {
                    b.Update(gameTime);
                }

                // Sparks leave the list once they report needsToBeRemoved, through the same
                // queue-then-remove pattern.
                foreach (Spark s in sparksInPlay)
                {
                    s.Update(gameTime);
                    if (s.needsToBeRemoved())
                    {
                        sparksToDelete.Add(s);
                    }
                }
                foreach (Spark s in sparksToDelete)
                {
                    sparksInPlay.Remove(s);
                }
                sparksToDelete.Clear();

                foreach (PowerUp p in powerUpsInPlay)
                {
                    p.Update(gameTime);
                }
                foreach (PlaceableObject p in placeableObjectsInPlay)
                {
                    p.Update(gameTime);
                }
                //Handle camera modes
                if (currentCameraMode == CameraModes.ThirdPerson)
                {
                    // The third-person camera eases toward a point 7 units above and 20 behind the
                    // ship, looking 30 units ahead, and covers 15 percent of the remaining gap
                    // each frame. After 10 frames it has covered about 80 percent of a sudden
                    // jump, since 1 - 0.85^10 is roughly 0.80. The factor is per frame, not per
                    // second, so the lag depends on the frame rate.
                    thirdPersonCameraPosition = Vector3.Lerp(thirdPersonCameraPosition, playerShip.getPosition() + (7f * playerShip.getTopVector()) + (20f * playerShip.getBackVector()), 0.15f);
                    thirdPersonCameraLookAtPoint = Vector3.Lerp(thirdPersonCameraLookAtPoint, playerShip.getPosition() + (30f * playerShip.getFrontVector()), 0.15f);
                    thirdPersonCameraUpDirection = Vector3.Lerp(thirdPersonCameraUpDirection, playerShip.getTopVector(), 0.15f);


                    viewMatrix = Matrix.CreateLookAt(thirdPersonCameraPosition, thirdPersonCameraLookAtPoint, thirdPersonCameraUpDirection);
                }
                else if (currentCameraMode == CameraModes.Fixed)
                {
                    // Fixed mode keeps the camera at its set position but aims it at the ship
                    // every frame.
                    viewMatrix = Matrix.CreateLookAt(fixedCameraPosition, playerShip.getPosition(), fixedCameraUpDirection);
                }
                else if (currentCameraMode == CameraModes.FirstPerson)
                {
                    // First person puts the eye at the ship's centre and looks one unit along its
                    // front. Draw skips the ship model in this mode.
                    firstPersonCameraPosition = playerShip.getPosition();
                    firstPersonCameraLookAtPoint = playerShip.getPosition() + playerShip.getFrontVector();
                    firstPersonCameraUpDirection = playerShip.getTopVector();

                    viewMatrix = Matrix.CreateLookAt(firstPersonCameraPosition, firstPersonCameraLookAtPoint, firstPersonCameraUpDirection);
                }
                else if (currentCameraMode == CameraModes.Menu)
                {
                    viewMatrix = Matrix.CreateLookAt(fixedMenuCameraPosition, fixedMenuCameraLookAtPoint, fixedMenuCameraUpDirection);
                }
                // Camera keys are checked in F1, F2, F3 order, so the first held key wins. The
                // view for this frame was already built above, so a new mode shows from the next
                // frame.
                if (keyboard.IsKeyDown(Keys.F1))
                {
                    currentCameraMode = CameraModes.FirstPerson;
                }
                else if (keyboard.IsKeyDown(Keys.F2))
                {
                    currentCameraMode = CameraModes.Fixed;
                }
                else if (keyboard.IsKeyDown(Keys.F3))
                {
                    currentCameraMode = CameraModes.ThirdPerson;
                }
                else if (currentState == GameStates.Menu)
                {
                    currentCameraMode = CameraModes.Menu;
                }

                //Quitting our game back to the menu
                if (keyboard.IsKeyDown(Keys.Escape) || keyboard.IsKeyDown(Keys.F12))
                {
                    // Escape or F12 returns to the menu: the view, song and vibration are reset
                    // and the four menu buttons are added back. The level, the ship and the entity
                    // lists are left as they are, and inTutorialMode is unchanged, so StartClicked
                    // resumes the same play and adds the tutorial button again if needed.
                    currentState = GameStates.Menu;
                    currentCameraMode = CameraModes.Menu;
                    viewMatrix = Matrix.CreateLookAt(fixedMenuCameraPosition, fixedMenuCameraLookAtPoint, fixedMenuCameraUpDirection);

                    songCurrent = songIntro;
                    MediaPlayer.Volume = 1f;
                    MediaPlayer.Play(songCurrent);
                    GamePad.SetVibration(PlayerIndex.One, 0, 0);

                    Components.Add(exitButton);
                    Components.Add(playGameButton);
                    Components.Add(controlsButton);
                    Components.Add(creditsButton);

                    if (inTutorialMode)
                    {
                        Components.Remove(tutorialButton);
                    }
                }

                #region Collision Handling - player bullet with asteroid and with enemy ships
                //Collision Handling - player bullets with enemy entities
                foreach (Bullet playerBullet in playerBulletsInPlay)
                {
                    // Each player bullet is tested against asteroids, then enemy ships, then
                    // homing mines. The hasBeenHit flag stops an asteroid that was already hit
                    // this frame, and still sits in the list until the removal pass, from being
                    // hit again.
                    foreach (Asteroid asteroid in asteroidsInPlay)
                    {

                        if (playerBullet.hasCollidedWith(asteroid.getCollisionVolume()) &&
                            !asteroid.getHasBeenHit())
                        {

                            // Handle tutorial jazz
                            if (inTutorialMode && currentTutorialPopUp == 9)
                            {
                                // Pop-up 9 waits for the first asteroid hit. The hit moves to 10
                                // through TutorialButtonClicked, which holds 10 and only shows its
                                // image. An asteroid scaled above 1.5 splits into two at half its
                                // scale.
                                asteroid.setHasBeenHit(true);
                                hitSound.Play();
                                asteroidsToDelete.Add(asteroid);
                                asteroid.generateDeathEffect();
                                playerBulletsToDelete.Add(playerBullet);
                                generateAsteroidExplosion(asteroid.getPosition());
                                currentTutorialPopUp++;
                                this.TutorialButtonClicked();
                                if (asteroid.getScale() > 1.5f)
                                {
                                    asteroidsInPlay.Add(new Asteroid(asteroidModel_0, asteroid.getPosition(), 150, asteroid.getScale() * .5f, 3f, 40));
                                    asteroidsInPlay.Add(new Asteroid(asteroidModel_0, asteroid.getPosition(), 150, asteroid.getScale() * .5f, 3f, 40));
                                }
                            }
                            else if (inTutorialMode && currentTutorialPopUp == 10)
                            {
                                asteroid.setHasBeenHit(true);
                                hitSound.Play();
                                asteroidsToDelete.Add(asteroid);
                                asteroid.generateDeathEffect();
                                playerBulletsToDelete.Add(playerBullet);
                                generateAsteroidExplosion(asteroid.getPosition());
                                // asteroidsInPlay still holds the asteroid being hit, so a count
                                // of 1 means it was the last one. Image 11 is then set directly,
                                // because calling TutorialButtonClicked would step past it to 12,
                                // and a new asteroid appears at the origin.
                                if (asteroidsInPlay.Count == 1)
                                {
                                    currentTutorialPopUp++;
                                    tutorialButton.setAllButtonTextures(texTutorialPopUp11);
                                    asteroidsInPlay.Add(new Asteroid(asteroidModel_0, new Vector3(0, 0, 0), Vector3.Zero, 150, 3f, 40));
                                }
                            }
                            else if (inTutorialMode && currentTutorialPopUp == 12)
                            {
                                asteroid.setHasBeenHit(true);
                                hitSound.Play();
                                asteroidsToDelete.Add(asteroid);
                                asteroid.generateDeathEffect();
                                playerBulletsToDelete.Add(playerBullet);
                                generateAsteroidExplosion(asteroid.getPosition());
                                // The hit at pop-up 12 always drops a bullet-spread power-up, so
                                // the pick-up step at 13 has something to collect.
                                powerUpsInPlay.Add(new PowerUp(mPowerUp_BulletSpread, asteroid.getPosition(), PowerUp.PowerUpType.BULLET_SPREAD, 1));
                                if (asteroid.getScale() > 1.5f)
                                {
                                    asteroidsInPlay.Add(new Asteroid(asteroidModel_0, asteroid.getPosition(), 150, asteroid.getScale() * .5f, 3f, 40));
                                    asteroidsInPlay.Add(new Asteroid(asteroidModel_0, asteroid.getPosition(), 150, asteroid.getScale() * .5f, 3f, 40));
                                }
                                currentTutorialPopUp++;
                                this.TutorialButtonClicked();
                            }
                            else if (inTutorialMode && currentTutorialPopUp == 13)
                            {
                                // At 13 the tutorial is waiting for that pick-up, so asteroid hits
                                // only destroy the asteroid.
                                asteroid.setHasBeenHit(true);
                                hitSound.Play();
                                asteroidsToDelete.Add(asteroid);
                                asteroid.generateDeathEffect();
                                playerBulletsToDelete.Add(playerBullet);
                                generateAsteroidExplosion(asteroid.getPosition());
                            }
                            else if (inTutorialMode && currentTutorialPopUp == 14)
                            {
                                asteroid.setHasBeenHit(true);
                                hitSound.Play();
                                asteroidsToDelete.Add(asteroid);
                                asteroid.generateDeathEffect();
                                playerBulletsToDelete.Add(playerBullet);
                                generateAsteroidExplosion(asteroid.getPosition());
                                // At 14, destroying the last asteroid leaves the tutorial on
                                // pop-up 15, set directly because calling TutorialButtonClicked
                                // would advance to 16.
                                if (asteroidsInPlay.Count == 1)
                                {
                                    currentTutorialPopUp++;
                                    tutorialButton.setAllButtonTextures(texTutorialPopUp15);
                                }
                            }
                            else
                            {

                                asteroid.setHasBeenHit(true);
                                hitSound.Play();
                                asteroidsToDelete.Add(asteroid);
                                playerBulletsToDelete.Add(playerBullet);
                                asteroid.generateDeathEffect();

                                // Next(1, 101) returns 1 to 100, and each band of 15 gives one
                                // power-up: 1 to 15 bullet spread, 16 to 30 omniweapon, 31 to 45
                                // heal, 46 to 60 phase shift, 61 to 75 splitting bullets, 76 to 90
                                // black hole. A roll of 91 to 100, one time in ten, drops nothing.
                                // For example, a roll of 47 gives phase shift.
                                powerUpDiceRoll = randomNumberGenerator.Next(1, 101);

                                if (powerUpDiceRoll <= 15)
                                {
                                    powerUpsInPlay.Add(new PowerUp(mPowerUp_BulletSpread, asteroid.getPosition(), PowerUp.PowerUpType.BULLET_SPREAD, 1));
                                }
                                else if (powerUpDiceRoll <= 30)
                                {
                                    powerUpsInPlay.Add(new PowerUp(mPowerUp_Omniweapon, asteroid.getPosition(), PowerUp.PowerUpType.OMNIWEAPON, 1));
                                }
                                else if (powerUpDiceRoll <= 45)
                                {
                                    powerUpsInPlay.Add(new PowerUp(mPowerUp_Heal, asteroid.getPosition(), PowerUp.PowerUpType.HEAL, 1));
                                }
                                else if (powerUpDiceRoll <= 60)
                                {
                                    powerUpsInPlay.Add(new PowerUp(mPowerUp_PhaseShift, asteroid.getPosition(), PowerUp.PowerUpType.PHASE_SHIFT, .5f));
                                }
                                else if (powerUpDiceRoll <= 75)
                                {
                                    powerUpsInPlay.Add(new PowerUp(mPowerUp_SplittingBullets, asteroid.getPosition(), PowerUp.PowerUpType.SPLITTING_BULLETS, 1));
                                }
                                else if (powerUpDiceRoll <= 90)
                                {
                                    powerUpsInPlay.Add(new PowerUp(mPowerUp_BlackHole, asteroid.getPosition(), PowerUp.PowerUpType.BLACK_HOLE, .5f));
                                }


                                // Splitting halves the scale: an asteroid at scale 3 leaves two at
                                // 1.5, which are not above 1.5 and so break without splitting
                                // further. The fragments always use asteroidModel_0.
                                if (asteroid.getScale() > 1.5f)
                                {
                                    asteroidsInPlay.Add(new Asteroid(asteroidModel_0, asteroid.getPosition(), 150, asteroid.getScale() * .5f, 3f, 40));
                                    asteroidsInPlay.Add(new Asteroid(asteroidModel_0, asteroid.getPosition(), 150, asteroid.getScale() * .5f, 3f, 40));
                                }
                            }
                            // Leaves the asteroid loop after the first hit, so one bullet destroys
                            // at most one asteroid. The exit also comes before the enumerator
                            // advances, which matters because several branches above add to
                            // asteroidsInPlay and a List enumerator throws on its next step after
                            // the list changes. The bullet is only queued here, so it is still
                            // tested against ships and mines below.
                            break;
                        }
                    }
                    foreach (EnemyShip enemyShip in enemyShipsInPlay)
                    {
                        if (playerBullet.hasCollidedWith(enemyShip.getCollisionVolume()))
                        {
                            // A blinker whose blink() returns true takes no damage here, and the
                            // bullet is not queued for removal.
                            if (enemyShip is BlinkerShip && ((BlinkerShip)enemyShip).blink())
                            {
                                //Do nothing, since we have to assume it just blinked away...
                            }
                            else
                            {
                                hitSound.Play();
                                // A hit deals 10 damage and records the ship's remaining health
                                // and position for the enemy health bar.
                                enemyShip.receiveDamage(10, playerBullet);
                                healthOfCurrentEnemyTarget = enemyShip.getHealth();
                                vCurrentEnemyTargetPosition = enemyShip.getPosition();
                                playerBulletsToDelete.Add(playerBullet);
                                if (enemyShip.isDead())
                                {
                                    // Two bullets can kill the same ship in one frame. The
                                    // Contains check queues it and plays its death effect only
                                    // once, which also stops its type counter from dropping twice.
                                    if (!enemyShipsToDelete.Contains(enemyShip))
                                    {
                                        enemyShipsToDelete.Add(enemyShip);
                                        enemyShip.generateDeathEffect();
                                    }
                                }
                                else
                                {
                                    // A surviving ship shows sparks at the bullet's position and
                                    // calls retaliate. The break stops this bullet from damaging a
                                    // second ship.
                                    generateLocalExplosion(playerBullet.getPosition());
                                    enemyShip.retaliate();
                                }
                                break;
                            }
                        }
                        else if (Vector3.Distance(playerBullet.getPosition(), enemyShip.getPosition()) < (enemyShip.getAggroRange() * .5f))
                        {
                            // A bullet that misses but passes within half the ship's aggro range
                            // still aggros it.
                            enemyShip.aggro();
                        }
                    }

                    foreach (HomingMine enemyHomingMine in enemyHomingMinesInPlay)
                    {
                        // Mines also take 10 damage per bullet, and the same Contains guard keeps
                        // a mine from being queued twice.
                        if (playerBullet.hasCollidedWith(enemyHomingMine.getCollisionVolume()))
                        {
                            hitSound.Play();
                            enemyHomingMine.receiveDamage(10);
                            playerBulletsToDelete.Add(playerBullet);
                            if (enemyHomingMine.isDead())
                            {
                                if (!enemyHomingMinesToDelete.Contains(enemyHomingMine))
                                {
                                    enemyHomingMinesToDelete.Add(enemyHomingMine);
                                    enemyHomingMine.generateDeathEffect();
                                }
                            }
                            break;
                        }
                    }
                }
                #endregion

                #region Collision Handling - enemy entities with player ship
                //Collision handling - enemy entities with player ship
                if (!playerShip.playerShipHasPowerUpPhaseShift()) 
                {
                    // While phase shift is active, enemy bullets and mines pass through the
                    // player. Otherwise each loop breaks after its first hit, so at most one
                    // bullet and one mine can damage the ship per frame; the others stay in play
                    // and are tested again next frame.
                    foreach (Bullet enemyBullet in enemyBulletsInPlay)
                    {
                        if (enemyBullet.hasCollidedWith(playerShip.getCollisionVolume()))
                        {
                            hitSound.Play();
                            enemyBulletsToDelete.Add(enemyBullet);
                            generateLocalExplosion(playerShip.getPosition());
                            playerShip.receiveDamage(enemyBullet.getDamage(), null);
                            break;
                        }
                    }
                    foreach (HomingMine enemyHomingMine in enemyHomingMinesInPlay)
                    {
                        if (enemyHomingMine.hasCollidedWith(playerShip.getCollisionVolume()))
                        {
                            hitSound.Play();
                            // A mine that touches the ship takes 10 damage and is then queued for
                            // removal whatever health it has left.
                            enemyHomingMine.receiveDamage(10);
                            enemyHomingMinesToDelete.Add(enemyHomingMine);
                            generateLocalExplosion(playerShip.getPosition());
                            playerShip.receiveDamage(enemyHomingMine.getDamage(), null);
                            break;
                        }
                    }
                }
                #endregion

                #region Collisions Handling - outOfBounds entities to dispose of, entities that have collided and enemies destroyed
                // Removal pass: the asteroids, player bullets, enemy bullets, mines and ships
                // queued above leave their lists here, after every loop over them has finished.
                // Enemy bullets that report needsToDie join their queue first.
                foreach (Asteroid asteroid in asteroidsToDelete)
                {
                    asteroidsInPlay.Remove(asteroid);
                }
                asteroidsToDelete.Clear();

                foreach (Bullet enemyBullet in enemyBulletsInPlay)
                {
                    if (enemyBullet.needsToDie())
                    {
                        enemyBulletsToDelete.Add(enemyBullet);
                    }
                }

                foreach (Bullet playerBullet in playerBulletsToDelete)
                {
                    playerBulletsInPlay.Remove(playerBullet);
                }
                playerBulletsToDelete.Clear();

                foreach (Bullet enemyBullet in enemyBulletsToDelete)
                {
                    enemyBulletsInPlay.Remove(enemyBullet);
                }
                enemyBulletsToDelete.Clear();

                foreach (HomingMine enemyHomingMine in enemyHomingMinesToDelete)
                {
                    enemyHomingMinesInPlay.Remove(enemyHomingMine);
                }
                enemyHomingMinesToDelete.Clear();

                foreach (EnemyShip enemyShip in enemyShipsToDelete)
                {
                    enemyShipsInPlay.Remove(enemyShip);
                    // Each removed ship lowers the counter for its type. Any ship that is not a
                    // behemoth, pulsar, wasp or blinker counts as a drone, including the tutorial
                    // drone.
                    if (enemyShip is BehemothShip)
                    {
                        currentNumberOfBehemothShips--;
                    }
                    else if (enemyShip is PulsarShip)
                    {
                        currentNumberOfEnemyPulsarShips--;
                    }
                    else if (enemyShip is WaspShip)
                    {
                        currentNumberOfEnemyWaspShips--;
                    }
                    else if (enemyShip is BlinkerShip)
                    {
                        currentNumberOfEnemyBlinkerShips--;
                    }
                    else
                    {
                        currentNumberOfEnemyDroneShips--;
                    }
                }
                enemyShipsToDelete.Clear();
                #endregion

                #region Collision Handling - asteroids with player
                //Collision handling - asteroids with player ship
                if (!playerShip.playerShipHasPowerUpPhaseShift() && !inTutorialMode) 
                {
                    // Asteroid collisions with the player are ignored in the tutorial and during
                    // phase shift. Every asteroid touching the ship damages it in the same frame,
                    // and these asteroids are removed in a second pass because the first removal
                    // pass has already run.
                    foreach (Asteroid asteroid in asteroidsInPlay)
                    {
                        if (asteroid.hasCollidedWith(playerShip.getCollisionVolume()))
                        {
                            asteroid.generateDeathEffect();
                            asteroidsToDelete.Add(asteroid);
                            explosionSound.Play();
                            generateAsteroidExplosion(asteroid.getPosition());
                            playerShip.receiveDamage(asteroid.getDamage(), null);
                        }
                    }
                }

                foreach (Asteroid asteroid in asteroidsToDelete)
                {
                    asteroidsInPlay.Remove(asteroid);
                }
                asteroidsToDelete.Clear();
                #endregion

                #region Destroy out of bounds bullets
                //destroy out of bounds bullets
                destroyOutOfBoundBullets();
                #endregion

                #region Power Up Duration Timer

                // Counts down by the millisecond part of the frame's elapsed time, 16 per frame at
                // 60 frames a second, so 3000 lasts about 188 frames. It may dip below zero on the
                // last step and is set to 0 the frame after.
                if (powerUpTextDuration > 0)
                {
                    powerUpTextDuration -= currentGameTime.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    powerUpTextDuration = 0f;
                }
                #endregion

                #region Power Ups Pick Ups

                foreach (PowerUp p in powerUpsInPlay)
                {
                    // A pick-up grants the power-up, plays the sound and starts the 3-second
                    // pop-up image. At tutorial pop-up 13 it also moves to 14 and spawns a new
                    // asteroid for the next shooting step.
                    if (p.hasCollidedWith(playerShip.getCollisionVolume()))
                    {
                        powerUpsToDelete.Add(p);
                        playerShip.AddPowerUp(p.getPowerUpType());
                        powerUpSound.Play();
                        mostRecentPowerUp = p.getPowerUpType();
                        powerUpTextDuration = 3000;
                        if (inTutorialMode && currentTutorialPopUp == 13)
                        {
                            currentTutorialPopUp++;
                            this.TutorialButtonClicked();
                            asteroidsInPlay.Add(new Asteroid(40));
                        }
                    }
                }

                foreach (PowerUp p in powerUpsToDelete)
                {
                    powerUpsInPlay.Remove(p);
                }

                powerUpsToDelete.Clear();

                #endregion




            #endregion GAME PLAY - end
            }

            // base.Update runs the game components, including the buttons, after this frame's
            // state changes, so a click handled there takes effect in the next frame's update.
            base.Update(gameTime);
        }

        /// <summary>
        ///  This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">time spent in game</param>
        protected override void Draw(GameTime gameTime)
        {
            // Every particle system gets this frame's camera before anything is drawn. The systems
            // render later, inside base.Draw, so a view reset further down, as on the transition,
            // victory and defeat screens, reaches them only in the next frame.
            explosionParticles.SetCamera(viewMatrix, projectionMatrix);
            playerEngineFlaresParticles.SetCamera(viewMatrix, projectionMatrix);
            playerBulletParticles.SetCamera(viewMatrix, projectionMatrix);
            blackHoleBulletParticles.SetCamera(viewMatrix, projectionMatrix);
            asteroidExplosionParticles.SetCamera(viewMatrix, projectionMatrix);
            enemyBulletParticles_Green.SetCamera(viewMatrix, projectionMatrix);
            enemyBulletParticles_Orange.SetCamera(viewMatrix, projectionMatrix);
            blackHoleCenterParticles.SetCamera(viewMatrix, projectionMatrix);
            blackHoleFlareParticles.SetCamera(viewMatrix, projectionMatrix);
            teleportationParticles.SetCamera(viewMatrix, projectionMatrix);

            // Device states are set for 3D models: opaque blending, depth testing and wrapped
            // sampling. SpriteBatch.Begin changes these, which is why they are restored after each
            // 2D block.
            GraphicsDevice.Clear(Color.Black);
            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            if (this.currentState == GameStates.Menu || this.currentState == GameStates.ShowControls || currentState == GameStates.ShowCredits)
            {
                // The menu screens draw the skybox at the origin, then the menu scene, then the 2D
                // screen for the current state on top.
                DrawSkyBoxModel(mSkybox, Vector3.Zero, 1);

                #region draw entities in the world

                foreach (PlaceableObject pO in placeableObjectsInMenu)
                {
                    pO.Draw(gameTime);
                }

                foreach (EnemyShip eS in enemyShipsInMenu)
                {
                    eS.Draw(gameTime);
                }

                #endregion


                if (currentState == GameStates.Menu)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(texMainScreen, vMainScreenLocation, Color.White);
                    spriteBatch.End();
                }
                else if (currentState == GameStates.ShowControls)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(texControlsScreen, vControlsScreenLocation, Color.White);
                    spriteBatch.End();
                }
                else if (currentState == GameStates.ShowCredits)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(texCreditsScreen, vCreditsScreenLocation, Color.White);
                    spriteBatch.End();
                }

                //Draw Planet stuff
                galaxyMap.Draw(gameTime);
                // The planet screens draw after the galaxy map and the menu image, so whichever of
                // them is shown covers those.
                foreach (InteractiveScreen iS in screensToDraw)
                {
                    iS.Draw(gameTime);
                }




                // Restores the 3D device states after the sprite batches above changed them.
                GraphicsDevice.BlendState = BlendState.Opaque;
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            }
            else if (currentState == GameStates.LevelTransition)
            {

                #region Draw level transition screen
                // These screens reset the view to the menu camera, because play leaves a moving
                // camera in viewMatrix.
                viewMatrix = Matrix.CreateLookAt(fixedMenuCameraPosition, fixedMenuCameraLookAtPoint, fixedMenuCameraUpDirection);
                DrawSkyBoxModel(mSkybox, Vector3.Zero, 1);

                spriteBatch.Begin();
                spriteBatch.Draw(texNextLevelScreen, vGameInfoScreenLocation, Color.White);
                spriteBatch.End();
                #endregion

            }
            else if (currentState == GameStates.Complete)
            {

                #region Draw victory screen
                viewMatrix = Matrix.CreateLookAt(fixedMenuCameraPosition, fixedMenuCameraLookAtPoint, fixedMenuCameraUpDirection);
                DrawSkyBoxModel(mSkybox, Vector3.Zero, 1);

                #region draw entities in the world

                foreach (PlaceableObject pO in placeableObjectsInVictoryScreen)
                {
                    pO.Draw(gameTime);
                }

                foreach (EnemyShip eS in enemyShipsInVictoryScreen)
                {
                    eS.Draw(gameTime);
                    // The flare timer is advanced here in Draw with the last Update's elapsed
                    // time, once per ship in the scene. Whenever more than 50 ms have built up,
                    // two flares are added 3 units behind the ship and 0.4 up, one unit to each
                    // side, and given the ship's velocity. The inner loop runs exactly once.
                    this.timeSinceLastGeneratedEngineFlareMs += currentGameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastGeneratedEngineFlareMs > timeBetweenEngineFlaresMs)
                    {
                        for (int i = 0; i < 1; i++) // the number of engines
                        {
                            playerEngineFlaresParticles.AddParticle(eS.vPosition + (eS.vBack * 3) - eS.vRight + (eS.vTop * .4f), eS.vVelocity);
                            playerEngineFlaresParticles.AddParticle(eS.vPosition + (eS.vBack * 3) + eS.vRight + (eS.vTop * .4f), eS.vVelocity);
                        }
                        timeSinceLastGeneratedEngineFlareMs = 0;
                    }
                }
                #endregion

                spriteBatch.Begin();
                spriteBatch.Draw(texYouWinScreen, vGameInfoScreenLocation, Color.White);
                spriteBatch.End();
                #endregion

            }
            else if (currentState == GameStates.GameOver)
            {

                #region Draw defeat screen
                viewMatrix = Matrix.CreateLookAt(fixedMenuCameraPosition, fixedMenuCameraLookAtPoint, fixedMenuCameraUpDirection);
                DrawSkyBoxModel(mSkybox, Vector3.Zero, 1);

                #region draw entities in the world

                foreach (PlaceableObject pO in placeableObjectsInDefeatScreen)
                {
                    pO.Draw(gameTime);
                }

                foreach (EnemyShip eS in enemyShipsInDefeatScreen)
                {
                    eS.Draw(gameTime);
                }
                #endregion

                spriteBatch.Begin();
                spriteBatch.Draw(texGameOverScreen, vGameInfoScreenLocation, Color.White);
                spriteBatch.End();
                #endregion
            }
            else if (currentState == GameStates.Play)
            {
                #region draw game play

                // During play the skybox is centred on the ship, so its distance from the camera
                // never changes as the ship moves.
                DrawSkyBoxModel(mSkybox, playerShip.getPosition(), 1);

                //Draw the players bullets
                foreach (Bullet p in playerBulletsInPlay)
                {
                    p.Draw(gameTime);
                }

                //Draw the enemies bullets
                foreach (Bullet p in enemyBulletsInPlay)
                {
                    p.Draw(gameTime);
                }
                foreach (HomingMine h in enemyHomingMinesInPlay)
                {
                    h.Draw(gameTime);
                }
                foreach (BlackHole b in blackHolesInPlay)
                {
                    b.Draw(gameTime);
                }
                foreach (Asteroid a in asteroidsInPlay)
                {
                    a.Draw(gameTime);
                }
                foreach (EnemyShip e in enemyShipsInPlay)
                {
                    e.Draw(gameTime);
                }
                foreach (Spark s in sparksInPlay)
                {
                    s.Draw(gameTime);
                }

                // Power-ups are drawn with alpha blending, and opaque blending is then restored
                // for the scenery.
                GraphicsDevice.BlendState = BlendState.AlphaBlend;

                foreach (PowerUp p in powerUpsInPlay)
                {
                    p.Draw(gameTime);
                }
                ////// Tutorial beacon

                GraphicsDevice.BlendState = BlendState.Opaque;

                foreach (PlaceableObject pO in placeableObjectsInPlay)
                {
                    pO.Draw(gameTime);
                }

                if (inTutorialMode)
                {
                    tutorialBeacon.Draw(gameTime);
                }



                // The player ship is skipped in first person, because the camera sits inside it.
                if (currentCameraMode != CameraModes.FirstPerson)
                {
                    GraphicsDevice.BlendState = BlendState.AlphaBlend;
                    playerShip.Draw(gameTime);
                    GraphicsDevice.BlendState = BlendState.Opaque;
                }

                // All 2D HUD elements share one sprite batch, which is ended after the timer list
                // below.
                spriteBatch.Begin();

                if (powerUpTextDuration > 0)
                {
                    switch (mostRecentPowerUp)
                    {
                        case PowerUp.PowerUpType.BULLET_SPREAD:
                            spriteBatch.Draw(texBulletSpread, vPowerUpTextLocation, Color.White);
                            break;
                        case PowerUp.PowerUpType.HEAL:
                            spriteBatch.Draw(texHeal, vPowerUpTextLocation, Color.White);
                            break;
                        case PowerUp.PowerUpType.OMNIWEAPON:
                            spriteBatch.Draw(texOmniweapon, vPowerUpTextLocation, Color.White);
                            break;
                        case PowerUp.PowerUpType.PHASE_SHIFT:
                            spriteBatch.Draw(texPhaseShift, vPowerUpTextLocation, Color.White);
                            break;
                        case PowerUp.PowerUpType.SPLITTING_BULLETS:
                            spriteBatch.Draw(texSplittingBullets, vPowerUpTextLocation, Color.White);
                            break;
                        case PowerUp.PowerUpType.BLACK_HOLE:
                            spriteBatch.Draw(texBlackHole, vPowerUpTextLocation, Color.White);
                            break;
                    }
                }

                // The lock-on warning shows whenever any homing mine is in play.
                if (enemyHomingMinesInPlay.Count > 0)
                {
                    spriteBatch.Draw(texLockOn, vLockOnTextLocation, Color.White);
                }

                if (playerShip.isOutOfBounds())
                {
                    spriteBatch.Draw(texOutOfBoundsMessage, vOutOfBoundsLocation, Color.White);
                }

                // The background is drawn first at its own scale, then the bar scaled to the
                // health fraction, both from the same top-left point.
                spriteBatch.Draw(texHealthbarBackground, vHealthbarLoc, null, Color.White, 0, Vector2.Zero, vHealthbarBackgroundScale, SpriteEffects.None, 0);
                spriteBatch.Draw(texHealthbar, vHealthbarLoc, null, Color.White, 0, Vector2.Zero, vHealthbarScale, SpriteEffects.None, 0);




                // The enemy bar reuses the player bar's textures and background scale, at its own
                // location with its own width fraction.
                if (healthOfCurrentEnemyTarget > 0)
                {
                    spriteBatch.Draw(texHealthbarBackground, vEnemyHealthbarLoc, null, Color.White, 0, Vector2.Zero, vHealthbarBackgroundScale, SpriteEffects.None, 0);
                    spriteBatch.Draw(texHealthbar, vEnemyHealthbarLoc, null, Color.White, 0, Vector2.Zero, vEnemyHealthbarScale, SpriteEffects.None, 0);
                }

                for (int i = 0; i < playerShip.getNumberOfLives(); i++)
                {
                    // Each life icon's x is vFirstLifeLocation.X counted twice plus i icon widths.
                    // With the x of 10 and, say, 40-pixel icons, the icons land at x 20, 60 and
                    // 100.
                    spriteBatch.Draw(texLife, vFirstLifeLocation + new Vector2((vFirstLifeLocation.X + (i * texLife.Width)), 0), Color.White);
                }
                if (!inTutorialMode)
                {
                    DrawText("Current Mission Objectives", vObjectivesStringPosition, Color.Green);
                }

                if (currentCameraMode == CameraModes.ThirdPerson)
                {
                    // The crosshair marks the ship's position plus its velocity plus 100 units
                    // along its front. That point is projected to the screen with an identity
                    // world matrix and then centred by subtracting half the crosshair's size.
                    Vector3 vCrosshairScreenPosition = graphics.GraphicsDevice.Viewport.Project((playerShip.getPosition() + (playerShip.getVelocity()) + (playerShip.getFrontVector() * 100)), projectionMatrix, viewMatrix, Matrix.Identity);
                    spriteBatch.Draw(texCrosshair, new Vector2(vCrosshairScreenPosition.X - (texCrosshair.Width / 2f), vCrosshairScreenPosition.Y - (texCrosshair.Height / 2f)), Color.White);
                }

         
                // An objective line is listed only for enemy types whose count in the level entry
                // is above zero, and each line sits one textHeight below the one before it under
                // the heading.
                if (levelList[currentLevel - 1].getNumberOfAsteroids() > 0)
                {
                    enemyCountStrings.Add("Asteroids Remaining: " + asteroidsInPlay.Count);
                }
                if (levelList[currentLevel - 1].getNumberOfEnemyDroneShips() > 0)
                {
                    enemyCountStrings.Add("Drones Remaining: " + currentNumberOfEnemyDroneShips);
                }
                if (levelList[currentLevel - 1].getNumberOfEnemyWaspShips() > 0)
                {
                    enemyCountStrings.Add("Wasps Remaining: " + currentNumberOfEnemyWaspShips);
                }
                if (levelList[currentLevel - 1].getNumberOfEnemyPulsarShips() > 0)
                {
                    enemyCountStrings.Add("Pulsars Remaining: " + currentNumberOfEnemyPulsarShips);
                }
                if (levelList[currentLevel - 1].getNumberOfBehemothShips() > 0)
                {
                    enemyCountStrings.Add("Behemoths Remaining: " + currentNumberOfBehemothShips);
                }
                if (levelList[currentLevel - 1].getNumberOfEnemyBlinkerShips() > 0)
                {
                    enemyCountStrings.Add("Blinkers Remaining: " + currentNumberOfEnemyBlinkerShips);
                }

                for (int i = 0; i < enemyCountStrings.Count; i++)
                {
                    DrawText(enemyCountStrings[i], vObjectivesStringPosition + new Vector2(0, ((i + 1) * textHeight)), Color.White);
                }

                // The Timers heading is drawn only when at least one timer line will follow it.
                if (playerShip.getPowerUpOmniweaponDuration() > 0 ||
                    playerShip.getPowerUpBulletSpreadDuration() > 0 ||
                    playerShip.getPowerUpPhaseShiftDuration() > 0 ||
                    playerShip.getPowerUpSplittingBulletsDuration() > 0 ||
                    playerShip.isBlackHoleGunCharged())
                {
                    DrawText("Timers", vTimerStringPosition, Color.Green);
                }

                if (playerShip.getPowerUpOmniweaponDuration() > 0)
                {
                    timerDurationStrings.Add("Omniweapon Duration: " + playerShip.getShortPowerUpOmniweaponDuration());
                }
                if (playerShip.getPowerUpBulletSpreadDuration() > 0)
                {
                    timerDurationStrings.Add("Bullet Spread Duration: " + playerShip.getShortPowerUpBulletSpreadDuration());
                }
                if (playerShip.getPowerUpPhaseShiftDuration() > 0)
                {
                    timerDurationStrings.Add("Phase Shift Duration: " + playerShip.getShortPowerUpPhaseShiftDuration());
                }
                if (playerShip.getPowerUpSplittingBulletsDuration() > 0)
                {
                    timerDurationStrings.Add("Splitting Bullets Duration: " + playerShip.getShortPowerUpSplittingBulletsDuration());
                }
                if (playerShip.isBlackHoleGunCharged())
                {
                    timerDurationStrings.Add("Black Hole Gun Is Charged");
                }

                for (int i = 0; i < timerDurationStrings.Count; i++)
                {
                    DrawText(timerDurationStrings[i], vTimerStringPosition + new Vector2(0, ((i + 1) * textHeight)), Color.White);
                }     

                spriteBatch.End();

                // Cleared after drawing so the next frame's lists start empty.
                enemyCountStrings.Clear();
                timerDurationStrings.Clear();


                //Set proper presets for graphics card states
                GraphicsDevice.BlendState = BlendState.Opaque;
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
                #endregion
            }

            // Only the newest pop-up message is drawn, in every state and after the screen
            // content; older messages keep ticking down unseen.
            if (popUpMessages.Count != 0)
                popUpMessages.Last().Draw(gameTime);


            // base.Draw renders the game components, so buttons and particle systems appear over
            // everything drawn above.
            base.Draw(gameTime);

        }

        #region DrawModel and scene specific rendering methods
        /// <summary>
        /// Method that draws the 3D model given a model, a position in 3D space, and a scale factor.
        /// </summary>
        /// <param name="m"> model to be drawn </param>
        /// <param name="pos"> translation coordinates </param>
        /// <param name="scale"> scale factor </param>
        public static void DrawModel(Model m, Vector3 pos, float scale = 1.0f)
        {
            //Model Drawing framework
            Matrix[] modelTransforms = new Matrix[m.Bones.Count];
            // Absolute bone transforms place each mesh relative to the model's root. In this
            // overload the world matrix is bone, then translation, then scale, so the scale also
            // multiplies the position: pos (10, 0, 0) at scale 2 ends up at (20, 0, 0).
            m.CopyAbsoluteBoneTransformsTo(modelTransforms);

            foreach (ModelMesh mesh in m.Meshes)
            {
                // Each effect is cast to BasicEffect by the foreach, so a mesh with any other
                // effect type throws InvalidCastException.
                foreach (BasicEffect currentEffect in mesh.Effects)
                {
                    currentEffect.EnableDefaultLighting();
                    currentEffect.World = modelTransforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(pos) * Matrix.CreateScale(scale);
                    currentEffect.View = viewMatrix;
                    currentEffect.Projection = projectionMatrix;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Applies scale in model space first, then the bone transform, rotation and translation,
        /// so the position is not scaled. Opacity goes to the effect's Alpha. These settings are
        /// written into the model's shared effects and stay there until the next draw sets them
        /// again.
        /// </summary>
        public static void DrawModel(Model model, Vector3 position, Matrix rotation, float scale = 1.0f, float opacity = 1.0f, bool useDefaultLighting = true)
        {
            Matrix[] modelTransforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(modelTransforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect currentEffect in mesh.Effects)
                {
                    // Passing false leaves lighting as the shared effects already have it; it does
                    // not switch lighting off.
                    if (useDefaultLighting)
                    {
                        currentEffect.EnableDefaultLighting();
                    }
                    currentEffect.World = Matrix.CreateScale(scale) * modelTransforms[mesh.ParentBone.Index] * rotation * Matrix.CreateTranslation(position);
                    currentEffect.View = viewMatrix;
                    currentEffect.Projection = projectionMatrix;
                    currentEffect.Alpha = opacity;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Draw the model optionally with a tint.  0, 0, 0 will make all color channels black.  1, 1, 1 will make all color channels white.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="tint"></param>
        /// <param name="scale"></param>
        /// <param name="opacity"></param>
        public static void DrawModel(Model model, Vector3 position, Matrix rotation, Color tint, float scale = 1.0f, float opacity = 1.0f)
        {
            Matrix[] modelTransforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(modelTransforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect currentEffect in mesh.Effects)
                {
                    currentEffect.EnableDefaultLighting();
                    // The tint is set after EnableDefaultLighting, because that call resets the
                    // ambient colour. The tint then stays on the shared effects until another call
                    // resets it.
                    currentEffect.AmbientLightColor = tint.ToVector3();
                    currentEffect.World = Matrix.CreateScale(scale) * modelTransforms[mesh.ParentBone.Index] * rotation * Matrix.CreateTranslation(position);
                    currentEffect.View = viewMatrix;
                    currentEffect.Projection = projectionMatrix;
                    currentEffect.Alpha = opacity;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Draws the model without computing lighting
        /// </summary>
        /// <param name="model"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="scale"></param>
        /// <param name="opacity"></param>
        public static void DrawModelNoLighting(Model model, Vector3 position, Matrix rotation, float scale = 1.0f, float opacity = 1.0f)
        {
            Matrix[] modelTransforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(modelTransforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect currentEffect in mesh.Effects)
                {
                    // EnableDefaultLighting is never called here, so the mesh keeps whatever
                    // lighting state its shared effects last had, which an earlier draw of the
                    // same model through another overload may have switched on.
                    currentEffect.World = Matrix.CreateScale(scale) * modelTransforms[mesh.ParentBone.Index] * rotation * Matrix.CreateTranslation(position);
                    currentEffect.View = viewMatrix;
                    currentEffect.Projection = projectionMatrix;
                    currentEffect.Alpha = opacity;
                }
                mesh.Draw();
            }
        }
        public static void DrawSkyBoxModel(Model m, Vector3 pos, float scale = 1.0f)
        {
            //Model Drawing framework
            Matrix[] modelTransforms = new Matrix[m.Bones.Count];
            m.CopyAbsoluteBoneTransformsTo(modelTransforms);
            //Draw skybox background first
            foreach (ModelMesh mesh in m.Meshes)
            {
                foreach (BasicEffect currentEffect in mesh.Effects)
                {
                    // Uses the same translate-then-scale order as the first DrawModel overload but
                    // does not enable lighting. Every call in this class passes scale 1, so the
                    // position is unchanged.
                    currentEffect.World = modelTransforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(pos) * Matrix.CreateScale(scale);
                    currentEffect.View = viewMatrix;
                    currentEffect.Projection = projectionMatrix;
                }
                mesh.Draw();
            }
        }
        #endregion
        #region Click Handlers

        /// <summary>
        /// This would be our Method that is wired to the button for the Start CLick event.
        /// </summary>
        protected void StartClicked()
        {
            System.Console.WriteLine("Start button clicked");
            // Starts play in third person with the battle song at 60 percent volume, removes the
            // four menu buttons, and shows the tutorial pop-up if the tutorial is unfinished. The
            // level, the ship and the entity lists are not reset here, so play continues from
            // where it was left.
            currentState = GameStates.Play;
            currentCameraMode = CameraModes.ThirdPerson;

            songCurrent = songBattle;
            MediaPlayer.Volume = .6f;
            MediaPlayer.Play(songCurrent);



            Components.Remove(playGameButton);
            Components.Remove(exitButton);
            Components.Remove(controlsButton);
            Components.Remove(creditsButton);

            if (inTutorialMode)
            {
                Components.Add(tutorialButton);
            }


            // Device states are set back to the 3D defaults that Draw's sprite drawing may have
            // changed.
            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            if (currentLevel > numberOfLevels)
            {
                levelList[currentLevel - 1].launchLevel();
                powerUpTextDuration = 0;
                currentNumberOfBehemothShips = levelList[currentLevel - 1].getNumberOfBehemothShips();
                currentNumberOfEnemyPulsarShips = levelList[currentLevel - 1].getNumberOfEnemyPulsarShips();
                currentNumberOfEnemyDroneShips = levelList[currentLevel - 1].getNumberOfEnemyDroneShips();
                currentNumberOfEnemyWaspShips = levelList[currentLevel - 1].getNumberOfEnemyWaspShips();
                currentNumberOfEnemyBlinkerShips = levelList[currentLevel - 1].getNumberOfEnemyBlinkerShips();
            }
        }

        /// <summary>
        /// This would be our Method that is wired to the button for the Exit CLick event.
        /// Ideally we would have our Exit logic here.  Wherever this button is wired to, that
        /// logic would be written here.
        /// </summary>
        protected void ExitClicked()
        {
            System.Console.WriteLine("Exit button clicked");
            // Exit ends the game loop.
            this.Exit();
        }

        protected void TutorialButtonClicked()
        {
            // Clicks advance only the pop-ups meant for reading. Pop-ups 2, 3, 7, 9, 10, 12, 13,
            // 14, 16 and 17 wait for an action in the game, which raises the number in Update
            // before calling here, so for those this method only repaints. For example, a click on
            // 5 shows 6, while a click on 7 changes nothing until the beacon is reached.
            if (currentTutorialPopUp != 2 &&
                currentTutorialPopUp != 3 &&
                currentTutorialPopUp != 7 &&
                currentTutorialPopUp != 9 &&
                currentTutorialPopUp != 10 &&
                currentTutorialPopUp != 12 &&
                currentTutorialPopUp != 13 &&
                currentTutorialPopUp != 14 &&
                currentTutorialPopUp != 16 &&
                currentTutorialPopUp != 17
                )
            {
                currentTutorialPopUp += 1;
            }


            // Each number maps to its pop-up image. A click on 18 makes it 19, which falls to the
            // default and finishes the tutorial.
            switch (currentTutorialPopUp)
            {
                case 2:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp2);
                    break;

                case 3:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp3);
                    break;

                case 4:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp4);
                    break;

                case 5:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp5);
                    break;
                case 6:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp6);
                    break;


                case 7:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp7);
                    break;
                case 8:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp8);
                    break;


                case 9:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp9);
                    break;
                case 10:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp10);
                    break;
                case 11:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp11);
                    break;

                case 12:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp12);
                    break;
                case 13:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp13);
                    break;
                case 14:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp14);
                    break;


                case 15:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp15);
                    break;
                case 16:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp16);
                    break;
                case 17:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp17);
                    break;


                case 18:
                    tutorialButton.setAllButtonTextures(texTutorialPopUp18);
                    break;

                default:
                    // From now on Update runs level progression and asteroid collisions with the
                    // player, and StartClicked no longer adds the tutorial button.
                    inTutorialMode = false;
                    Components.Remove(tutorialButton);
                    break;
            }
        }

        /// <summary>
        /// This would be our Method that is wired to the button for the Next Level CLick event.
        /// </summary>
        protected void NextLevelClicked()
        {
            System.Console.WriteLine("Next level button clicked");
            // Update has already raised currentLevel when the level was completed, so this
            // launches that next entry and reloads the remaining-ship counters from it. For
            // example, finishing level 2 leaves currentLevel at 3, and this launches levelList[2].
            currentState = GameStates.Play;
            Components.Remove(nextLevelButton);

            // initialize the level to the correct values.
            levelList[currentLevel - 1].launchLevel();
            powerUpTextDuration = 0;
            currentNumberOfBehemothShips = levelList[currentLevel - 1].getNumberOfBehemothShips();
            currentNumberOfEnemyPulsarShips = levelList[currentLevel - 1].getNumberOfEnemyPulsarShips();
            currentNumberOfEnemyDroneShips = levelList[currentLevel - 1].getNumberOfEnemyDroneShips();
            currentNumberOfEnemyWaspShips = levelList[currentLevel - 1].getNumberOfEnemyWaspShips();
            currentNumberOfEnemyBlinkerShips = levelList[currentLevel - 1].getNumberOfEnemyBlinkerShips();

            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
        }

        /// <summary>
        /// This would be our Method that is wired to the button for the Main Menu CLick event.
        /// </summary>
        protected void MainMenuClicked()
        {
            System.Console.WriteLine("Play again button clicked");
            // Returns to the menu and prepares a new run from currentLevel 2, which is
            // levelList[1], the entry after the one in force during the tutorial. The level is
            // launched and the counters are loaded now, because StartClicked does not launch it.
            currentState = GameStates.Menu;

            viewMatrix = Matrix.CreateLookAt(fixedMenuCameraPosition, fixedMenuCameraLookAtPoint, fixedMenuCameraUpDirection);

            Components.Remove(mainMenuButton);
            Components.Add(playGameButton);
            Components.Add(controlsButton);
            Components.Add(exitButton);
            Components.Add(creditsButton);

            songCurrent = songIntro;
            MediaPlayer.Volume = 1f;
            MediaPlayer.Play(songCurrent);

            currentLevel = 2;
            levelList[currentLevel - 1].launchLevel();
            powerUpTextDuration = 0;
            currentNumberOfBehemothShips = levelList[currentLevel - 1].getNumberOfBehemothShips();
            currentNumberOfEnemyPulsarShips = levelList[currentLevel - 1].getNumberOfEnemyPulsarShips();
            currentNumberOfEnemyDroneShips = levelList[currentLevel - 1].getNumberOfEnemyDroneShips();
            currentNumberOfEnemyWaspShips = levelList[currentLevel - 1].getNumberOfEnemyWaspShips();
            currentNumberOfEnemyBlinkerShips = levelList[currentLevel - 1].getNumberOfEnemyBlinkerShips();

            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
        }

        /// <summary>
        /// This is called when time to go to controls screen. Sets game state to that.
        /// </summary>
        protected void ControlsClicked()
        {
            currentState = GameStates.ShowControls;
        }

        /// <summary>
        /// This is called when time to go to credits screen. Sets game state to that.
        /// </summary>
        protected void CreditsClicked()
        {
            currentState = GameStates.ShowCredits;
        }
        #endregion

        #region Explosion, Destroy Out of Bounds, Draw User Interface, Vector Manipulation
        public void generateExplosion(Vector3 centerOfExplosion)
        {
        }
        /// <summary>
        /// Five sparks at the point; they stay in sparksInPlay until each one reports
        /// needsToBeRemoved.
        /// </summary>
        public void generateLocalExplosion(Vector3 centerOfExplosion)
        {
            for (int i = 0; i < 5; i++)
                sparksInPlay.Add(new Spark(centerOfExplosion));
        }
        public void generateAsteroidExplosion(Vector3 centerOfExplosion)
        {
            // Twenty particles at the point, each with zero starting velocity.
            for (int i = 0; i < 20; i++)
                asteroidExplosionParticles.AddParticle(centerOfExplosion, Vector3.Zero);
        }

        /// <summary>
        /// destroyOutOfBoundBullets destroys bullets once they are out of bounds
        /// </summary>
        public void destroyOutOfBoundBullets()
        {
            // Uses the same queue-then-remove pattern as Update. The queues are empty on entry,
            // because Update's removal pass cleared them just before this call.
            foreach (Bullet b in playerBulletsInPlay)
            {
                if (b.isOutOfBounds())
                {
                    playerBulletsToDelete.Add(b);
                }
            }
            foreach (Bullet b in playerBulletsToDelete)
            {
                playerBulletsInPlay.Remove(b);
            }
            playerBulletsToDelete.Clear();

            foreach (Bullet b in enemyBulletsInPlay)
            {
                if (b.isOutOfBounds())
                {
                    enemyBulletsToDelete.Add(b);
                }
            }
            foreach (Bullet b in enemyBulletsToDelete)
            {
                enemyBulletsInPlay.Remove(b);
            }
            enemyBulletsToDelete.Clear();
        }

        public static void updateHealthbar()
        {
            // Scales only the width. For example, 75 of 100 health gives X = 0.75. The float cast
            // prevents integer division to 0.
            vHealthbarScale.X = ((float)playerShip.getHealth() / playerShip.getMaxHealth());
        }
        /// <summary>
        /// The same ratio as the player bar, but for any ship passed in: with 30 of 120 health the
        /// bar is drawn at 0.25 of its width.
        /// </summary>
        public static void updateEnemyHealthbar(Ship s)
        {
            vEnemyHealthbarScale.X = ((float)s.getHealth() / s.getMaxHealth());
        }

        /// <summary>
        /// Draws markers along the twelve edges of the border cube
        /// </summary>
        public void drawBorderGrid()
        {
            // i runs from -20 to 20 in steps of 5 units, spanning -100 to 100, so 41 markers line
            // each of the 12 edges: 492 draws in all, each at scale 100.
            for (int i = -20; i <= 20; i++)
            {
                DrawModel(mSparkWhite, new Vector3(i * 5, 100, 100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(i * 5, -100, -100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(i * 5, 100, -100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(i * 5, -100, 100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(100, i * 5, 100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(100, i * 5, -100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(-100, i * 5, -100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(-100, i * 5, 100), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(100, 100, i * 5), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(100, -100, i * 5), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(-100, 100, i * 5), Matrix.Identity, 100, 1, true);
                DrawModel(mSparkWhite, new Vector3(-100, -100, i * 5), Matrix.Identity, 100, 1, true);
            }

        }

        /// <summary>
        /// Helper method to print text to the game window
        /// </summary>
        public static void DrawText(string s, Vector2 stringLocation, Color c, float scale = 1.0f, bool useAlternateFont = false)
        {

            // Must be called between spriteBatch.Begin and End, as every call in Draw is; the flag
            // switches to the damage font.
            if (useAlternateFont)
            {

                spriteBatch.DrawString(damageTakenFont, s, stringLocation, c, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
            }
            else
            {
                spriteBatch.DrawString(myFont, s, stringLocation, c, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
            }

        }

        /// <summary>
        /// Gets a direction vector for a target and a source.  Direction points from source to target, with no magnitude.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public Vector3 getDirectionToTarget(Vector3 target, Vector3 source)
        {
            // Normalizing a zero vector gives NaN components, so equal target and source yield no
            // usable direction.
            return Vector3.Normalize(target - source);
        }

        #endregion
    }
}
