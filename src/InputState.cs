/*
 * Keeps one previous and one current keyboard and gamepad snapshot per player slot, refreshed by
 * Update once per frame, and answers input questions by comparing the two. New-press checks need
 * the key or button down now and up in the previous snapshot; held checks look only at the current
 * one. Thumbstick checks treat an axis as pushed once it passes deadZone, and in continuous mode
 * use one shared timer, fed by Update, to let a held stick repeat. Menu and pause queries are
 * ordered combinations of these checks, and every query given a null player scans players One to
 * Four and stops at the first match.
 */
#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Puzzlez
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of the input devices, and implements query
    /// properties for high level input actions such as "move up through the menu"
    /// or "pause the game".
    /// </summary>
    public class InputState
    {
        #region Fields

        /// <summary>
        /// Four slots, one per PlayerIndex value; every array below is indexed by (int)PlayerIndex,
        /// which runs 0 to 3, so this count must stay in step with that enum.
        /// </summary>
        public const int MaxInputs = 4;
        /// <summary>
        /// Snapshot read in the latest Update. Readonly fixes only the array object for the life of
        /// the instance; its elements are replaced each frame.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        /// <summary>
        /// Snapshot from the Update before the latest one. Until Update has run twice these hold
        /// default states, which report nothing pressed, so anything already held at the first
        /// Update reads as a new press.
        /// </summary>
        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        /// <summary>
        /// Never cleared by this class, so it stays true after the pad later reports disconnected.
        /// </summary>
        public readonly bool[] GamePadWasConnected;

        #endregion
        /// <summary>
        /// Seconds accumulated by Update and set back to zero only by a continuous thumbstick query
        /// whose delay has run out and whose stick is pushed. One timer serves every player, both
        /// sticks and all directions, so such a repeat consumes the window for all the others.
        /// </summary>
        private float elapsedTime;
        /// <summary>
        /// Minimum seconds between repeats of a held stick in continuous mode; at 60 frames per
        /// second, about six frames of 1/60 s each are needed to reach 0.1.
        /// </summary>
        public float repeatDelay = 0.1f;
        /// <summary>
        /// Stick threshold on each axis: positive directions need a value above deadZone, negative
        /// ones a value below -deadZone. With 0.5, an X of 0.6 counts as right and 0.4 counts as
        /// nothing.
        /// </summary>
        public float deadZone = 0.5f;

        #region Constructor

        /// <summary>
        /// Allocates every per-player array at MaxInputs; the states stay default structs until
        /// Update fills them.
        /// </summary>
        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];

            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Direction for the thumbstick queries; Up and Right compare against +deadZone, Down and
        /// Left against -deadZone.
        /// </summary>
        public enum Direction { Down, Up, Left, Right } 
  

        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Time is added before any query runs in the frame, so continuous thumbstick checks
            // made after Update see this frame's elapsed time.
            elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            for (int i = 0; i < MaxInputs; i++)
            {
                // The current state must be copied to last before the devices are read; in the
                // other order both would hold the same state and no new press could ever be seen.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                // The cast relies on slots 0 to 3 matching PlayerIndex.One to Four.
                CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Keep track of whether a gamepad has ever been
                // connected, so we can detect if it is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }

        /// <summary>
        /// Helper for checking if a key was newly pressed during this update. The
        /// controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a keypress
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer,
                                                    out PlayerIndex playerIndex)
        {
            // With a player given, this is an edge test on that slot, so a key held for many
            // frames is true only on the frame it went down. With null, the else branch tries One
            // through Four and stops at the first hit, so playerIndex names the lowest-numbered
            // player who pressed; when none did, it is left as Four from the last attempt.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                // playerIndex is set before the test, so the out value is the requested player
                // even when the result is false.
                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                // Accept input from any player.
                return (IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                            IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                                IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                                    IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Helper for checking if a button was newly pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a button press
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer,
                                                           out PlayerIndex playerIndex)
        {
            // Button edge test mirroring IsNewKeyPress: true only on the frame the button goes
            // from up in LastGamePadStates to down in CurrentGamePadStates. The null-player scan
            // runs in the same order and leaves playerIndex at Four when nobody pressed.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                // Accept input from any player.
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                            IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                                IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                                    IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Helper for checking if a key is held down during this update. The
        /// controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a keypress
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsKeyPress(Keys key, PlayerIndex? controllingPlayer,
                                                    out PlayerIndex playerIndex)
        {
            // Level test rather than edge test: true on every frame the key is down, with no
            // reference to the last snapshot, so a held key answers true each frame.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key));
            }
            else
            {
                // Accept input from any player.
                return (IsKeyPress(key, PlayerIndex.One, out playerIndex) ||
                            IsKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                                IsKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                                    IsKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Helper for checking if a button is held down during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a button press
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsButtonPress(Buttons button, PlayerIndex? controllingPlayer,
                                                           out PlayerIndex playerIndex)
        {
            // Held-button counterpart of IsKeyPress; like it, the null-player scan reports the
            // first player, in order One to Four, who holds the button.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button));
            }
            else
            {
                // Accept input from any player.
                return (IsButtonPress(button, PlayerIndex.One, out playerIndex) ||
                            IsButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                                IsButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                                    IsButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }


        /// <summary>
        /// Checks for a "menu select" input action.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When the action
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            // Checks run left to right and stop at the first hit, so playerIndex comes from the
            // first matching check: Space, then Enter, then pad A, then Start. Start is also a
            // pause input in IsPauseGame, so one Start press answers both queries in the same
            // frame.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Checks for a "menu cancel" input action.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When the action
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            // Escape and Back are also pause inputs in IsPauseGame, so a single press of either is
            // reported as both cancel and pause in that frame; the caller decides which one acts.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Checks for a "menu up" input action.
        /// The controllingPlayer parameter specifies which player to read
        /// input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            // Only satisfies the out parameters; this query reports whether the action happened,
            // not who did it.
            PlayerIndex pi;
            // includeDPad true and continuous false make the pad part a pure edge test: the left
            // stick crossing above deadZone on Y, or a new DPadUp press. Holding the stick gives
            // one step, and the shared repeat timer is never reset by this call.
            return IsNewKeyPress(Keys.Up, controllingPlayer, out pi) ||
                   ThumbPadMoveLeftDZ(Direction.Up, controllingPlayer, true, false, out pi);
             
              
        }

       
        /// <summary>
        /// Checks for a "menu down" input action.
        /// The controllingPlayer parameter specifies which player to read
        /// input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex pi;
            // Mirrors IsMenuUp: a new Down key press, a left-stick Y crossing below -deadZone, or
            // a new DPadDown press.
            return IsNewKeyPress(Keys.Down, controllingPlayer, out pi) ||
                   ThumbPadMoveLeftDZ(Direction.Down, controllingPlayer, true, false, out pi);
                
        }

        /// <summary>
        /// Checks for a "menu left" input action.
        /// The controllingPlayer parameter specifies which player to read
        /// input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuLeft(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // playerIndex from the key test is overwritten if the stick test runs, so on success
            // it names whoever triggered the matching check; on failure it holds the stick scan's
            // final value.
            return IsNewKeyPress(Keys.Left, controllingPlayer, out playerIndex) ||
                   ThumbPadMoveLeftDZ(Direction.Left, controllingPlayer, true, false, out playerIndex);

        }

        /// <summary>
        /// Checks for a "menu right" input action.
        /// The controllingPlayer parameter specifies which player to read
        /// input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuRight(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Same pattern as IsMenuLeft with Keys.Right, the stick X crossing above deadZone, or
            // a new DPadRight press.
            return IsNewKeyPress(Keys.Right, controllingPlayer, out playerIndex) ||
                    ThumbPadMoveLeftDZ(Direction.Right, controllingPlayer, true, false, out playerIndex);
        }  

        /// <summary>
        /// Checks for a "pause the game" input action.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When the action
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            // Only satisfies the out parameters; callers learn whether pause was pressed, not by
            // whom.
            PlayerIndex pi;
            // Escape, Back and Start each count only as new presses, so holding one pauses once
            // rather than every frame.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out pi) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out pi) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out pi);
        }

#endregion

        #region Thumbstick Methods

        /// <summary>
        /// Checks for a gamepad left thumbstick move in the given direction
        /// using dead zones for smoothing of the thumbstick values.
        /// </summary>
        public bool ThumbPadMoveLeftDZ(Direction direction, PlayerIndex? controllingPlayer, bool includeDPad, bool continuous, out PlayerIndex playerIndex)
        {
            // With a player given, one of four direction blocks runs, and each chooses between a
            // repeat test and an edge test. With null, the tail of the method retries for players
            // One to Four in order, and stops at the first that reports the move.
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;

                // Right means positive X; the flow is the same in all four blocks, so this one
                // serves as the worked case.
                if (direction == Direction.Right)
                {
                    // The repeat branch runs only when continuous is set and at least repeatDelay
                    // seconds have built up; otherwise control drops to the edge test below.
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            // The timer is cleared only when the stick is pushed, so a query
                            // made while the stick is centred leaves the window to the others.
                            // Example: with repeatDelay 0.1 at 60 fps and the stick held right,
                            // this returns true about every sixth frame and false in between,
                            // where the edge test finds no fresh crossing.
                            if (CurrentGamePadStates[i].ThumbSticks.Left.X > deadZone)
                                elapsedTime = 0f;
                            if (includeDPad)
                            {
                                // The first clause is a crossing and the second the plain held
                                // test; any crossing also meets the held test, so the stick part
                                // is true whenever X is above deadZone. The D-pad is still checked
                                // only as a new press, so a held D-pad does not repeat.
                                return ((CurrentGamePadStates[i].ThumbSticks.Left.X > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X < deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.X > deadZone ||
                                     IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex));

                            }
                            return ((CurrentGamePadStates[i].ThumbSticks.Left.X > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X < deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.X > deadZone);
                        }
                    }
                    // Edge test: X must be above deadZone now and below it in the last snapshot.
                    // Example with deadZone 0.5: last 0.2 and current 0.8 give true; last 0.8 and
                    // current 0.9 give false because the stick was already past.
                    if (includeDPad)
                    {
                        return ((CurrentGamePadStates[i].ThumbSticks.Left.X > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X < deadZone) ||
                                     IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex));
                    }
                    // Without the D-pad only the stick crossing counts.
                    return (CurrentGamePadStates[i].ThumbSticks.Left.X > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X < deadZone);
                }

                // Left mirrors Right with the signs flipped: current X below -deadZone and last X
                // above it.
                if (direction == Direction.Left)
                {
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            // Clears the shared timer just as the Right block does, when pushed.
                            if (CurrentGamePadStates[i].ThumbSticks.Left.X < -deadZone)
                                elapsedTime = 0f;
                            if (includeDPad)
                            {
                                return ((CurrentGamePadStates[i].ThumbSticks.Left.X < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X > -deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.X < -deadZone ||
                                     IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex));
                            }
                            return ((CurrentGamePadStates[i].ThumbSticks.Left.X < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X > -deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.X < -deadZone);
                        }
                    }
                    if (includeDPad)
                    {
                        return ((CurrentGamePadStates[i].ThumbSticks.Left.X < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X > -deadZone) ||
                                     IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex));
                    }
                    return (CurrentGamePadStates[i].ThumbSticks.Left.X < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.X > -deadZone);
                }

                // Up uses the left stick's Y axis, which XNA reports as positive when the stick is
                // pushed up.
                if (direction == Direction.Up)
                {
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            if (CurrentGamePadStates[i].ThumbSticks.Left.Y > deadZone)
                                elapsedTime = 0f;
                            if (includeDPad)
                            {
                                return ((CurrentGamePadStates[i].ThumbSticks.Left.Y > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y < deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.Y > deadZone ||
                                     IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex));
                            }
                            return ((CurrentGamePadStates[i].ThumbSticks.Left.Y > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y < deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.Y > deadZone);
                        }
                    }
                    if (includeDPad)
                    {
                        return ((CurrentGamePadStates[i].ThumbSticks.Left.Y > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y < deadZone) ||
                                     IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex));
                    }
                    return (CurrentGamePadStates[i].ThumbSticks.Left.Y > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y < deadZone);
                }

                // Down needs Y below -deadZone, with the same timer and D-pad rules as the other
                // blocks.
                if (direction == Direction.Down)
                {
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            if (CurrentGamePadStates[i].ThumbSticks.Left.Y < -deadZone)
                                elapsedTime = 0f;
                            if (includeDPad)
                            {
                                return ((CurrentGamePadStates[i].ThumbSticks.Left.Y < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y > -deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.Y < -deadZone ||
                                     IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex));
                            }
                            return ((CurrentGamePadStates[i].ThumbSticks.Left.Y < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y > -deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Left.Y < -deadZone);
                        }
                    }
                    if (includeDPad)
                    {
                        return ((CurrentGamePadStates[i].ThumbSticks.Left.Y < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y > -deadZone) ||
                                     IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex));
                    }
                    return (CurrentGamePadStates[i].ThumbSticks.Left.Y < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Left.Y > -deadZone);
                }

                // Reached only for a Direction value outside the four named ones, such as an
                // integer cast to the enum.
                return false;
            }

            // Accept input from any player.
            return (ThumbPadMoveLeftDZ(direction, PlayerIndex.One, includeDPad, continuous, out playerIndex) ||
                ThumbPadMoveLeftDZ(direction, PlayerIndex.Two, includeDPad, continuous, out playerIndex) ||
                    ThumbPadMoveLeftDZ(direction, PlayerIndex.Three, includeDPad, continuous, out playerIndex) ||
                        ThumbPadMoveLeftDZ(direction, PlayerIndex.Four, includeDPad, continuous, out playerIndex));
        }

        /// <summary>
        /// Checks for a gamepad right thumbstick move in the given direction
        /// using dead zones for smoothing of the thumbstick values.
        /// </summary>
        public bool ThumbPadMoveRightDZ(Direction direction, PlayerIndex? controllingPlayer,
                                    bool continuous, out PlayerIndex playerIndex)
        {
            // Same structure as ThumbPadMoveLeftDZ for the right stick, with no D-pad option. It
            // shares the same elapsedTime, so a held stick here and one on the left stick in the
            // same frame compete for a single repeat window.
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;

                // Right means positive X on the right stick.
                if (direction == Direction.Right)
                {
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            // Clears the shared timer only when the stick is pushed, exactly as
                            // the left-stick version does.
                            if (CurrentGamePadStates[i].ThumbSticks.Right.X > deadZone)
                                elapsedTime = 0f;
                            return ((CurrentGamePadStates[i].ThumbSticks.Right.X > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.X < deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Right.X > deadZone);
                        }
                    }
                    // Edge test, also reached when continuous is set but the delay has not run
                    // out: true only on the frame X first passes deadZone.
                    return (CurrentGamePadStates[i].ThumbSticks.Right.X > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.X < deadZone);
                }

                // Left needs X below -deadZone now and above it last frame; in repeat mode, simply
                // below -deadZone.
                if (direction == Direction.Left)
                {
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            if (CurrentGamePadStates[i].ThumbSticks.Right.X < -deadZone)
                                elapsedTime = 0f;
                            return ((CurrentGamePadStates[i].ThumbSticks.Right.X < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.X > -deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Right.X < -deadZone);
                        }
                    }
                    return (CurrentGamePadStates[i].ThumbSticks.Right.X < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.X > -deadZone);
                }
                // Up needs Y above deadZone, under the same timer rules.
                if (direction == Direction.Up)
                {
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            if (CurrentGamePadStates[i].ThumbSticks.Right.Y > deadZone)
                                elapsedTime = 0f;
                            return ((CurrentGamePadStates[i].ThumbSticks.Right.Y > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.Y < deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Right.Y > deadZone);
                        }
                    }
                    return (CurrentGamePadStates[i].ThumbSticks.Right.Y > deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.Y < deadZone);
                }

                // Down needs Y below -deadZone, under the same timer rules.
                if (direction == Direction.Down)
                {
                    if (elapsedTime >= repeatDelay)
                    {
                        if (continuous)
                        {
                            if (CurrentGamePadStates[i].ThumbSticks.Right.Y < -deadZone)
                                elapsedTime = 0f;
                            return ((CurrentGamePadStates[i].ThumbSticks.Right.Y < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.Y > -deadZone) ||
                                     CurrentGamePadStates[i].ThumbSticks.Right.Y < -deadZone);
                        }
                    }
                    return (CurrentGamePadStates[i].ThumbSticks.Right.Y < -deadZone &&
                                    LastGamePadStates[i].ThumbSticks.Right.Y > -deadZone);
                }

                // Reached only for a Direction value outside the four named ones.
                return false;
            }
            // Accept input from any player.
            return (ThumbPadMoveRightDZ(direction, PlayerIndex.One, continuous, out playerIndex) ||
                ThumbPadMoveRightDZ(direction, PlayerIndex.Two, continuous, out playerIndex) ||
                    ThumbPadMoveRightDZ(direction, PlayerIndex.Three, continuous, out playerIndex) ||
                        ThumbPadMoveRightDZ(direction, PlayerIndex.Four, continuous, out playerIndex));
        }

        #endregion
    }
}
