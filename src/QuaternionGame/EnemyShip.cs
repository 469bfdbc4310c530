using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace QuaternionGame
{
    #region EnemyShip Class
    /// <summary>
    /// Enemy ship that patrols the play area until the player comes within aggroRange, then turns
    /// towards them, drifts in a random direction and fires leading shots while facing them.
    /// </summary>
    public class EnemyShip : Ship
    {
        #region variables
        protected int fireRateMin = 500;
        protected int fireRateMax = 3000;
        protected int rateOfDirectionChangeMs = 10000; // Increase this to decrease the chance of weird movements.
        /// <summary>
        /// Starts very high so the first check against rateOfDirectionChangeMs passes on the first
        /// aggroed frame and an approach direction is picked at once.
        /// </summary>
        protected int timeSinceLastDirectionChange = 999999;
        /// <summary>
        /// Once the player is closer than this, hasAggroedThePlayer is set and nothing in this
        /// class clears it again; disableAggro sets this to zero so the check can no longer pass.
        /// </summary>
        protected float aggroRange = 60;
        protected bool dead = false;
        protected Vector3 directionToPlayer;
        protected float requiredPitchToFacePlayer;
        protected float requiredYawToFacePlayer;
        protected float requiredPitchToTurn; //This is used for turning the ship to violently whack into the player when aggro'ed. Currently not used though.
        protected float requiredYawToTurn; //Same as above.
        protected float speedOfRotation;
        protected float bulletSpeed = 1.8f;
        protected bool hasAggroedThePlayer;
        protected bool hasRecentlyChangedPitchButHasNotYetReturnedToPlayArea;
        protected bool hasRecentlyChangedYawButHasNotYetReturnedToPlayArea;
        protected bool canPickANewLocationIfOutOfBounds;
        protected int randomApproachNumber;
        protected Vector3 vDirectionToInsidePlayArea;
        protected Vector3 vDesiredNewLocation;
        protected float requiredPitchToEnterPlayArea;
        protected float requiredYawToEnterPlayArea;
        private bool useVictoryBounds = false; // This is to use the different bounds on the victoryScreen.
        public bool isSpeedLimitEnabled = true;
        /// <summary>
        /// Kept as a field so Update does not declare a new local every frame; it is overwritten
        /// before each use.
        /// </summary>
        protected Quaternion qRotation; // This is used in the Update() function. It was moved out to save time.
        #endregion
        /// <summary>
        /// Spawns at a random integer point in the cube from -100 to 100 on each axis, which is
        /// exactly the area isOutOfBounds accepts. Yaw and pitch start at a random whole number of
        /// degrees.
        /// </summary>
        public EnemyShip(Model newShipModel) : base(newShipModel, 3)
        {
            maxHealth = 10;
            health = maxHealth;
            vPosition = new Vector3(Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101));
            // Next has an exclusive upper bound, so the +1 makes fireRateMax itself possible,
            // giving 500 to 3000 ms inclusive.
            fireRateMs = Game1.randomNumberGenerator.Next(fireRateMin, fireRateMax + 1);
            speedOfRotation = 0.03f;
            speed = 0.05f;
            maxSpeed = 0.2f;
            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            hasAggroedThePlayer = false;
            hasRecentlyChangedPitchButHasNotYetReturnedToPlayArea = false;
            hasRecentlyChangedYawButHasNotYetReturnedToPlayArea = false;
            canPickANewLocationIfOutOfBounds = true;
            isPlayerShip = false;
        }

        // This is used to override the constructor on the Victory screen where we have different bounds for the enemies.
        public EnemyShip(Model newShipModel, bool newUsesVictoryBounds, Vector3 startingPosition) : base(newShipModel, 3)
        {
            // Same setup as the constructor above, but with a given start position, and patrolling
            // uses the victory screen bounds.
            useVictoryBounds = newUsesVictoryBounds;
            // Boilerplate from the constructor above.
            maxHealth = 10;
            health = maxHealth;
            vPosition = startingPosition;
            fireRateMs = Game1.randomNumberGenerator.Next(fireRateMin, fireRateMax + 1);
            speedOfRotation = 0.03f;
            speed = 0.05f;
            maxSpeed = 0.2f;
            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            hasAggroedThePlayer = false;
            hasRecentlyChangedPitchButHasNotYetReturnedToPlayArea = false;
            hasRecentlyChangedYawButHasNotYetReturnedToPlayArea = false;
            canPickANewLocationIfOutOfBounds = true;
            isPlayerShip = false;
        }

        /// <summary>
        /// Order matters: aim angles come from last frame's vFront; velocity is clamped before the
        /// random approach push, so that push can leave one frame's velocity above maxSpeed; the
        /// basis vectors are rebuilt from the angles; the collision sphere is centred on the old
        /// position before the move.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Here we compare our position and the player's.
            directionToPlayer = Game1.playerShip.getPosition() - vPosition;
            // Quick refresher: theta = tan^-1(y/x), and it's used to initially set the direction on which we approach the player.
            // After we aggro the player, we use speed up and under-the-top fancy movements in order to slam into them.
            requiredPitchToFacePlayer = ComputePitch(ref vFront, ref directionToPlayer);
            // These are angles between vFront and the direction to the player, yet turnToFace and
            // isFacingPlayer compare them with the absolute yawRadians and pitchRadians.
            requiredYawToFacePlayer = ComputeYaw(ref vFront, ref directionToPlayer);

            if (Vector3.Distance(Game1.playerShip.getPosition(), vPosition) < aggroRange)
            {
                hasAggroedThePlayer = true;
            }

            // ElapsedGameTime.Milliseconds is only the milliseconds part of the TimeSpan (0 to
            // 999), so a frame of one second or more adds too little here.
            timeSinceLastDirectionChange += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            timeSinceLastTookDamageMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;

            // The damage flag stays up for just over 500 ms after the last hit.
            if (timeSinceLastTookDamageMs > 500 && recentlyTookDamage)
            {
                recentlyTookDamage = false;
                timeSinceLastTookDamageMs = 0;
            }

            // Only a ship that has not aggroed is respawned; an aggroed ship may chase the player
            // beyond 200 units without being moved.
            if (!hasAggroedThePlayer && IsReallyOutOfBounds())
            { //Respawns us because we're outside of the square that is alive. 
                vPosition = new Vector3(Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101));
            }

            if (hasAggroedThePlayer)
            {
                // Within 30 units the ship stops thrusting forward and, at most once per
                // rateOfDirectionChangeMs, nudges itself along one of its six axes at a fifth of
                // its speed.
                if (Vector3.Distance(vPosition, Game1.playerShip.getPosition()) < 30)
                { //Confronting the player.
                    if (timeSinceLastDirectionChange > rateOfDirectionChangeMs)
                    {
                        timeSinceLastDirectionChange = 0;
                        int randomNumber = Game1.randomNumberGenerator.Next(0, 6);
                        if (randomNumber == 0)
                        {
                            vVelocity += vRight * speed * 0.2f;
                        }
                        else if (randomNumber == 1)
                        {
                            vVelocity += vLeft * speed * 0.2f;
                        }
                        else if (randomNumber == 2)
                        {
                            vVelocity += vTop * speed * 0.2f;
                        }
                        else if (randomNumber == 3)
                        {
                            vVelocity += vBottom * speed * 0.2f;
                        }
                        else if (randomNumber == 4)
                        {
                            vVelocity += vFront * speed * 0.2f;
                        }
                        else if (randomNumber == 5)
                        {
                            vVelocity += vBack * speed * 0.2f;
                        }
                    }
                }
                else
                {
                    // When already lined up, 10% of the old velocity is dropped and a slightly
                    // stronger forward push is added, so the ship swings round to its heading
                    // faster than when it is not facing the player.
                    if (isFacingPlayer())
                    {
                        // Basic attempt to allow ships to swerve to create an "angry" motion towards the player.
                        vVelocity *= 0.9f;
                        vVelocity += vFront * speed * 1.1f;
                    }
                    else
                    {
                        vVelocity += vFront * speed;
                    }
                }
            }
            else if (!hasAggroedThePlayer)
            { //ENEMIES BEHAVE WHEN THEY HAVE NOT AGGRO'ED. THIS IS THE ENEMIES' DEFAULT, AI, BEHAVIOR.
                if (!useVictoryBounds)
                {
                    // A target is picked once on leaving the bounds and is kept until the ship is
                    // back inside, so it does not re-aim every frame while outside.
                    if (isOutOfBounds() && canPickANewLocationIfOutOfBounds)
                    {
                        // The target comes from the inner -80 to 80 cube, so a ship steering
                        // towards it ends up well inside the ±100 bounds.
                        vDesiredNewLocation = new Vector3(Game1.randomNumberGenerator.Next(-80, 81), Game1.randomNumberGenerator.Next(-80, 81), Game1.randomNumberGenerator.Next(-80, 81));
                        vDirectionToInsidePlayArea = Vector3.Normalize(vDesiredNewLocation - vPosition); //Finds a new direction to face, which is inside the play-area.
                        // Absolute heading from the ship's position to the target.
                        requiredPitchToEnterPlayArea = ComputePitch(ref vPosition, ref vDesiredNewLocation); //Computes the new pitch to face the new direction.
                        requiredYawToEnterPlayArea = ComputeYaw(ref vPosition, ref vDesiredNewLocation); //Computes the new yaw to face the new direction.
                        canPickANewLocationIfOutOfBounds = false;
                    }
                    if (!isOutOfBounds() && !canPickANewLocationIfOutOfBounds)
                    {
                        canPickANewLocationIfOutOfBounds = true; //We are back in bounds, so flip the boolean to true to make sure the enemy can, if in the future he tries to pick a way back into the playArea, turn away when he goes to FAR.
                    }

                    // Steering goes on until within one unit of the target, even after the ship is
                    // back in bounds. vDesiredNewLocation is Vector3.Zero until a target is first
                    // picked, so before that the ship steers using the zero default angles.
                    if (Vector3.Distance(vPosition, vDesiredNewLocation) > 1) //If the enemy has not yet reached his target location.
                    { //Turns him towards his target.
                        turnToFace(requiredPitchToEnterPlayArea, requiredYawToEnterPlayArea, 0.05f);
                    }
                }
                else if (useVictoryBounds)
                {
                    if (isOutOfBoundsVictoryScreen() && canPickANewLocationIfOutOfBounds)
                    {
                        // Next excludes its upper bound: X runs from -80 to 29, Y from 10 to 39
                        // and Z from -130 to -21, all inside isOutOfBoundsVictoryScreen's box.
                        vDesiredNewLocation = new Vector3(Game1.randomNumberGenerator.Next(-80, 30), Game1.randomNumberGenerator.Next(10, 40), Game1.randomNumberGenerator.Next(-130, -20));
                        vDirectionToInsidePlayArea = Vector3.Normalize(vDesiredNewLocation - vPosition); //Finds a new direction to face, which is inside the play-area.
                        requiredPitchToEnterPlayArea = ComputePitch(ref vPosition, ref vDesiredNewLocation); //Computes the new pitch to face the new direction.
                        requiredYawToEnterPlayArea = ComputeYaw(ref vPosition, ref vDesiredNewLocation); //Computes the new yaw to face the new direction.
                        canPickANewLocationIfOutOfBounds = false;
                    }
                    if (!isOutOfBoundsVictoryScreen() && !canPickANewLocationIfOutOfBounds)
                    {
                        canPickANewLocationIfOutOfBounds = true; //We are back in bounds, so flip the boolean to true to make sure the enemy can, if in the future he tries to pick a way back into the playArea, turn away when he goes to FAR.
                    }

                    if (Vector3.Distance(vPosition, vDesiredNewLocation) > 1) //If the enemy has not yet reached his target location.
                    { //Turns him towards his target.
                        turnToFace(requiredPitchToEnterPlayArea, requiredYawToEnterPlayArea, 0.05f);
                    }
                }

                // Using the new required yaw and pitch, we change our velocity to fly back into the play-area.
                vVelocity += vFront * speed;
                // Adding speed and then keeping 90% each frame settles at a forward speed of about
                // 0.9 × 0.05 / 0.1 = 0.45 per frame before the clamp below.
                vVelocity *= 0.9f; // To make it faster and not sluggish.
            }

            // Each axis is clamped on its own, so a diagonal velocity can reach maxSpeed × √3,
            // about 0.35 at 0.2.
            if (isSpeedLimitEnabled)
            {
                if (vVelocity.X > maxSpeed)
                {
                    vVelocity.X = maxSpeed;
                }
                if (vVelocity.X < -1 * maxSpeed)
                {
                    vVelocity.X = -1 * maxSpeed;
                }
                if (vVelocity.Y > maxSpeed)
                {
                    vVelocity.Y = maxSpeed;
                }
                if (vVelocity.Y < -1 * maxSpeed)
                {
                    vVelocity.Y = -1 * maxSpeed;
                }
                if (vVelocity.Z > maxSpeed)
                {
                    vVelocity.Z = maxSpeed;
                }
                if (vVelocity.Z < -1 * maxSpeed)
                {
                    vVelocity.Z = -1 * maxSpeed;
                }
            }

            timeSinceLastFired += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            // Three conditions must all hold: the random delay has run out, the ship faces the
            // player within 0.05 rad on both angles, and it has aggroed.
            if (timeSinceLastFired >= fireRateMs && isFacingPlayer() && hasAggroedThePlayer)
            { //Basically, if enough time has passed, we're facing the player, and we've aggro'ed the player.
                shoot(); //Virtual in EnemyShip.
            }

            if (hasAggroedThePlayer)
            {
                turnToFace(requiredPitchToFacePlayer, requiredYawToFacePlayer, 0.05f);

                // Shares the timer with the close-range dodge above; when this branch resets it,
                // that dodge also has to wait a full rateOfDirectionChangeMs.
                if (timeSinceLastDirectionChange > rateOfDirectionChangeMs)
                {
                    timeSinceLastDirectionChange = 0;
                    // Next(0, 5) gives 0 to 4, so there is no backward push; the push is then
                    // applied every frame, not just when the number is picked.
                    randomApproachNumber = Game1.randomNumberGenerator.Next(0, 5);
                }
                if (randomApproachNumber == 0)
                {
                    vVelocity += vRight * speed * 0.4f;
                }
                else if (randomApproachNumber == 1)
                {
                    vVelocity += vLeft * speed * 0.4f;
                }
                else if (randomApproachNumber == 2)
                {
                    vVelocity += vTop * speed * 0.4f;
                }
                else if (randomApproachNumber == 3)
                {
                    vVelocity += vBottom * speed * 0.4f;
                }
                else if (randomApproachNumber == 4)
                {
                    vVelocity += vFront * speed * 0.4f;
                }
            }

            // Keeps the angles within [-2π, 2π]; turnToFace's sign tests and π comparisons rely on
            // this range.
            while (pitchRadians > MathHelper.TwoPi)
            {
                pitchRadians -= MathHelper.TwoPi;
            }

            while (yawRadians > MathHelper.TwoPi)
            {
                yawRadians -= MathHelper.TwoPi;
            }

            while (rollRadians > MathHelper.TwoPi)
            {
                rollRadians -= MathHelper.TwoPi;
            }

            while (pitchRadians < -1 * MathHelper.TwoPi)
            {
                pitchRadians += MathHelper.TwoPi;
            }

            while (yawRadians < -1 * MathHelper.TwoPi)
            {
                yawRadians += MathHelper.TwoPi;
            }

            while (rollRadians < -1 * MathHelper.TwoPi)
            {
                rollRadians += MathHelper.TwoPi;
            }

            qRotation = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            // The six basis vectors and the render matrix are rebuilt from the wrapped angles
            // every frame; the opposite vectors are negations, not separate transforms.
            vFront = Vector3.Transform(vOriginalFront, qRotation);
            vBack = -1 * vFront;
            vRight = Vector3.Transform(vOriginalRight, qRotation);
            vLeft = -1 * vRight;
            vTop = Vector3.Transform(vOriginalTop, qRotation);
            vBottom = -1 * vTop;
            mShipRotation = Matrix.CreateFromQuaternion(qRotation);
            // To demonstrate that a ship's collision volume is always new, we can update it.
            collisionVolume.Center = vPosition;
            // The collision sphere was centred before this move, so overlap tests this frame use
            // the position from before the move.
            vPosition += vVelocity; //Moving the ship.
            // Here we do a OK method in order for enemies to move away from each other, but it's really flimsy.
            // Also, it does not work for enemies that have premade motions.
            foreach (EnemyShip ship in Game1.enemyShipsInPlay)
            {
                // Equals with no receiver calls this.Equals, which skips the ship itself.
                if (Equals(ship))
                {
                    continue;
                }
                else if (hasCollidedWith(ship.getCollisionVolume()))
                { //This is the "Collision" called by the ship itself, and it moves it away from the other ship.
                    // Pushes this ship 0.1 away from the other ship and the other ship 0.1 away
                    // from this one. Two ships at exactly the same point give a zero direction,
                    // and normalizing it gives NaN.
                    vVelocity -= Vector3.Normalize(getDirectionToTarget(ship.getPosition())) * 0.1f;
                    ship.setVelocity((ship.getVelocity()) + Vector3.Normalize(getDirectionToTarget(ship.getPosition())) * 0.1f);
                }
            }

        }

        public virtual void shoot()
        {
            Game1.laserSound.Play();
            // The bullet is aimed at where the player is predicted to be, not where they are, and
            // does not inherit this ship's velocity. The next fire delay is drawn again after each shot.
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletModel, vPosition, leadTarget(Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed), vVelocity, mShipRotation, bulletSpeed, true, 10));
            timeSinceLastFired = 0;
            fireRateMs = Game1.randomNumberGenerator.Next(fireRateMin, fireRateMax + 1);
        }

        public virtual void retaliate()
        {

        }

        protected float ComputeYaw(ref Vector3 origin, ref Vector3 target)
        {
            // Atan2(Δx, Δz) of the two vectors' components. This is yaw about the Y axis, measured
            // in the XZ plane.
            return (float)Math.Atan2(origin.X - target.X, origin.Z - target.Z);
        }

        protected float ComputePitch(ref Vector3 origin, ref Vector3 target)
        {
            // Elevation angle: the Y difference against the horizontal XZ distance, in the range
            // -π/2 to π/2.
            return (float)Math.Atan2(target.Y - origin.Y, Math.Sqrt(Math.Pow(origin.X - target.X, 2) + Math.Pow(origin.Z - target.Z, 2)));
        }

        protected bool isFacingPlayer()
        {
            // The raw difference is used, so a 2π wrap-around (for example 6.25 against -0.03)
            // counts as not facing.
            if (Math.Abs(requiredYawToFacePlayer - yawRadians) < 0.05f && Math.Abs(requiredPitchToFacePlayer - pitchRadians) < 0.05f)
            {
                return true;
            }
            else return false;
        }

        public bool isOutOfBounds()
        {
            // The edges are inclusive; exactly ±100 still counts as inside.
            if (vPosition.X < -100 || vPosition.X > 100 || vPosition.Y < -100 || vPosition.Y > 100 || vPosition.Z < -100 || vPosition.Z > 100)
            {
                return true;
            }
            else return false;
        }

        public bool isOutOfBoundsVictoryScreen()
        {
            // The victory screen box is offset and not symmetric: X from -200 to 80, Y from 0 to
            // 100, Z from -150 to 0.
            if (vPosition.X < -200 || vPosition.X > 80 || vPosition.Y < 0 || vPosition.Y > 100 || vPosition.Z < -150 || vPosition.Z > 0)
            {
                return true;
            }
            else return false;
        }

        public bool isWithinInnerBounds()
        {
            if (vPosition.X > -80 && vPosition.X < 80 && vPosition.Y > -80 && vPosition.Y < 80 && vPosition.Z > -80 && vPosition.Z < 80)
            {
                return true;
            }
            else return false;
        }

        public bool needsToChangePitch()
        {
            if (vPosition.Y < -100 || vPosition.Y > 100)
            {
                return true;
            }
            else return false;
        }

        public bool needsToChangeYaw()
        {
            if (vPosition.X < -100 || vPosition.X > 100 || vPosition.Z < -100 || vPosition.Z > 100)
            {
                return true;
            }
            else return false;
        }

        public void debugIsReallyOutOfBounds()
        {
            if (vPosition.X < -200 || vPosition.X > 200 || vPosition.Y < -200 || vPosition.Y > 200 || vPosition.Z < -200 || vPosition.Z > 200)
            {
                //Empty space for putting breakpoints when you wanna test when they go out of bounds.
            }
        }

        public bool IsReallyOutOfBounds()
        {
            // A much wider box than isOutOfBounds. Update respawns a ship that is beyond it and
            // has not aggroed.
            if (vPosition.X < -200 || vPosition.X > 200 || vPosition.Y < -200 || vPosition.Y > 200 || vPosition.Z < -200 || vPosition.Z > 200)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// A null damager records (-1,-1,-1) as the hit position.
        /// </summary>
        public virtual void receiveDamage(int damageAmount, Bullet damager = null)
        {
            health -= damageAmount;
            Game1.updateEnemyHealthbar(this);
            // Health may go below zero, and dead stays true once set.
            if (health <= 0)
            {
                dead = true;
            }
            recentlyTookDamage = true;
            timeSinceLastTookDamageMs = 0;
            damageLastTaken = damageAmount;
            if (damager != null)
            {
                positionOfLastDamageTaken = damager.getPosition();
            }
            else
            {
                positionOfLastDamageTaken = new Vector3(-1, -1, -1);
            }
        }

        public virtual bool isDead()
        {
            return dead;
        }

        public void aggro()
        {
            hasAggroedThePlayer = true;
        }

        public bool hasAggroed()
        {
            return hasAggroedThePlayer;
        }

        public float getAggroRange()
        {
            return aggroRange;
        }

        /// <summary>
        /// Moves each angle by one speedOfRotation step per call towards the target; nothing
        /// happens within marginOfError. When the signs differ, it compares the total turn with π
        /// to choose a direction. Because the step does not shrink near the target, a margin below
        /// half a step, 0.015 at 0.03, can make the angle swing back and forth forever.
        /// </summary>
        public void turnToFace(float desiredPitch, float desiredYaw, float marginOfError = 0.05f)
        {
            if (Math.Abs(desiredPitch - pitchRadians) > marginOfError)
            {
                if (pitchRadians > 0)
                {
                    if (desiredPitch > 0)
                    {
                        if (pitchRadians > desiredPitch)
                        {
                            pitchRadians -= speedOfRotation;
                        }
                        else
                        {
                            pitchRadians += speedOfRotation;
                        }
                    }
                    else if (desiredPitch < 0)
                    {
                        // For example pitch 0.5 and target -1.0: 0.5 + 1.0 = 1.5 < π, so the ship
                        // decreases pitch across zero.
                        if (pitchRadians + Math.Abs(desiredPitch) < MathHelper.Pi)
                        {
                            pitchRadians -= speedOfRotation;
                        }
                        else
                        {
                            pitchRadians += speedOfRotation;
                        }
                    }
                }
                else
                {
                    // A current angle of exactly zero lands in this branch, and so does a target
                    // of exactly zero with a current angle above zero, which then gets no step.
                    if (desiredPitch < 0)
                    {
                        if (pitchRadians > desiredPitch)
                        {
                            pitchRadians -= speedOfRotation;
                        }
                        else
                        {
                            pitchRadians += speedOfRotation;
                        }
                    }
                    else if (desiredPitch > 0)
                    {
                        if (Math.Abs(pitchRadians) + desiredPitch > MathHelper.Pi)
                        {
                            pitchRadians -= speedOfRotation;
                        }
                        else
                        {
                            pitchRadians += speedOfRotation;
                        }
                    }
                }
            }
            if (Math.Abs(desiredYaw - yawRadians) > marginOfError) //Same logic for pitch, but for yaw.
            {
                if (yawRadians > 0)
                {
                    if (desiredYaw > 0)
                    {
                        if (yawRadians > desiredYaw)
                        {
                            yawRadians -= speedOfRotation;
                        }
                        else
                        {
                            yawRadians += speedOfRotation;
                        }
                    }
                    else if (desiredYaw < 0)
                    {
                        if (yawRadians + Math.Abs(desiredYaw) < MathHelper.Pi)
                        {
                            yawRadians -= speedOfRotation;
                        }
                        else
                        {
                            yawRadians += speedOfRotation;
                        }
                    }
                }
                else
                {
                    if (desiredYaw < 0)
                    {
                        if (yawRadians > desiredYaw)
                        {
                            yawRadians -= speedOfRotation;
                        }
                        else
                        {
                            yawRadians += speedOfRotation;
                        }
                    }
                    else if (desiredYaw > 0)
                    {
                        if (Math.Abs(yawRadians) + desiredYaw > MathHelper.Pi)
                        {
                            yawRadians -= speedOfRotation;
                        }
                        else
                        {
                            yawRadians += speedOfRotation;
                        }
                    }
                }
            }
        }

        public void disableAggro()
        {
            aggroRange = 0;
        }

        /// <summary>
        /// Predicts the target's position after distance / bulletSpeed frames. For example 36 units
        /// at 1.8 gives 20 frames, so the aim is targetPosition + 20 × targetVelocity. The
        /// direction is taken from vPosition, not from shooterPosition. If the predicted point is
        /// exactly at vPosition, normalizing gives NaN.
        /// </summary>
        public Vector3 leadTarget(Vector3 targetPosition, Vector3 targetVelocity, Vector3 shooterPosition, float bulletSpeed)
        {
            float distance = Vector3.Distance(targetPosition, shooterPosition);
            float time = distance / bulletSpeed;
            return Vector3.Normalize(targetPosition + (targetVelocity * time) - vPosition);
        }
    }
    #endregion

    #region WaspShip Class
    /// <summary>
    /// Tougher enemy with 50 health and a larger collision sphere that fires three shots per volley
    /// every 1.5 to 5 seconds.
    /// </summary>
    public class WaspShip : EnemyShip
    {
        public WaspShip(Model newShipModel) : base(newShipModel)
        {
            collisionVolume = new BoundingSphere(vPosition, 6);
            maxHealth = 50;
            health = maxHealth;
            // These take effect only from the second shot on; the first fireRateMs was already
            // drawn from the base range in the base constructor.
            fireRateMin = 1500;
            fireRateMax = 5000;
        }

        public override void shoot()
        {
            Game1.laserSound.Play();
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletModel, vPosition, leadTarget(Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed), vVelocity, mShipRotation, bulletSpeed, true, 10));
            // The two side shots start 4 units to the right and left but use the aim direction
            // computed from the centre, so all three fly in parallel.
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletModel, vPosition + vRight * 4, leadTarget(Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed), vVelocity, mShipRotation, bulletSpeed, true, 10));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletModel, vPosition + vLeft * 4, leadTarget(Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed), vVelocity, mShipRotation, bulletSpeed, true, 10));
            timeSinceLastFired = 0;
            fireRateMs = Game1.randomNumberGenerator.Next(fireRateMin, fireRateMax + 1);
        }
    }
    #endregion

    #region HomingMine Class
    /// <summary>
    /// Mine that accelerates towards the player every frame with no turning limit, and spins on its
    /// pitch only.
    /// </summary>
    public class HomingMine : EnemyShip
    {
        int damage;
        Vector3 vAcceleration;

        public HomingMine(Model newHomingMineModel, Vector3 vShooterPosition) : base(newHomingMineModel)
        {
            damage = 30;
            vPosition = vShooterPosition;
            collisionVolume.Center = vPosition;
            vAcceleration = Vector3.Zero;
            speed = 0.04f;
            maxSpeed = 0.4f;
            health = 1;
            maxHealth = 1;
        }

        /// <summary>
        /// This hides the base Update instead of overriding it. Calls made through an EnemyShip
        /// reference run the ship AI instead of this.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Normalizing fails with NaN when the mine sits exactly on the player.
            directionToPlayer = Vector3.Normalize(Game1.playerShip.getPosition() - vPosition);
            vAcceleration = directionToPlayer * speed;
            vVelocity += vAcceleration;
            //don't need to do anything to the yaw and roll since they always keep their *original* values
            //it *does* need to pitch though, to provide a "spinning" effect.
            pitchRadians += speedOfRotation * 2;

            if (vVelocity.X > maxSpeed)
            {
                vVelocity.X = maxSpeed;
            }
            if (vVelocity.X < -1 * maxSpeed)
            {
                vVelocity.X = -1 * maxSpeed;
            }
            if (vVelocity.Y > maxSpeed)
            {
                vVelocity.Y = maxSpeed;
            }
            if (vVelocity.Y < -1 * maxSpeed)
            {
                vVelocity.Y = -1 * maxSpeed;
            }
            if (vVelocity.Z > maxSpeed)
            {
                vVelocity.Z = maxSpeed;
            }
            if (vVelocity.Z < -1 * maxSpeed)
            {
                vVelocity.Z = -1 * maxSpeed;
            }

            while (pitchRadians > MathHelper.TwoPi)
            {
                pitchRadians -= MathHelper.TwoPi;
            }

            while (yawRadians > MathHelper.TwoPi)
            {
                yawRadians -= MathHelper.TwoPi;
            }

            while (rollRadians > MathHelper.TwoPi)
            {
                rollRadians -= MathHelper.TwoPi;
            }

            while (pitchRadians < -1 * MathHelper.TwoPi)
            {
                pitchRadians += MathHelper.TwoPi;
            }

            while (yawRadians < -1 * MathHelper.TwoPi)
            {
                yawRadians += MathHelper.TwoPi;
            }

            while (rollRadians < -1 * MathHelper.TwoPi)
            {
                rollRadians += MathHelper.TwoPi;
            }

            qRotation = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            vFront = Vector3.Transform(vOriginalFront, qRotation);
            vBack = -1 * vFront;
            vRight = Vector3.Transform(vOriginalRight, qRotation);
            vLeft = -1 * vRight;
            vTop = Vector3.Transform(vOriginalTop, qRotation);
            vBottom = -1 * vTop;
            mShipRotation = Matrix.CreateFromQuaternion(qRotation);
            // Unlike the base class, the collision sphere here is moved after the position update.
            vPosition += vVelocity;
            collisionVolume.Center = vPosition;
        }

        /// <summary>
        /// Overloads, and does not override, the base receiveDamage, so the health bar and the
        /// last-hit data are not updated here.
        /// </summary>
        public void receiveDamage(int damageAmount)
        {
            health -= damageAmount;
            if (health <= 0)
            {
                dead = true;
            }
        }

        public int getDamage()
        {
            return damage;
        }
    }
    #endregion  
}
