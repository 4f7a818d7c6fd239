/*
 * Tracks an angle in radians that advances at a set number of rotations per minute while
 * IsRotating is true. Update adds the turn for the elapsed frame time and folds the result back
 * once it passes a full turn. The angle is in radians, ready for a SpriteBatch rotation argument.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    /// <summary>
    /// Class to track the rotation of an object and update the rotation
    /// which will eventually be drawn by a SpriteBatch
    /// </summary>
    public class Rotation
    {
        #region Fields
        float rotationsPerMinute;
        float currentRotation;
        /// <summary>
        /// Both constructors set this to true, so a new Rotation turns from its first Update.
        /// </summary>
        bool isRotating;

        #endregion

        #region Properties
        public float RotationsPerMinute
        {
            get { return rotationsPerMinute; }
            set { rotationsPerMinute = value; }
        }

        public float CurrentRotation
        {
            get { return currentRotation; }
            set { currentRotation = value; }
        }

        public bool IsRotating
        {
            get { return isRotating; }
            set { isRotating = value; }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rpms">rotations per minute</param>
        public Rotation(float rpms, float rotation)
        {
            this.rotationsPerMinute = rpms;
            this.currentRotation = rotation;
            this.isRotating = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rpms">rotations per minute</param>
        public Rotation(float rpms)
        {
            this.rotationsPerMinute = rpms;
            this.currentRotation = 0;
            this.isRotating = true;
        }

        #endregion

        #region Update

        public void Update(GameTime gameTime)
        {
            if(isRotating)
            {
                // The change is radians per second times the frame time. At 30 RPM, which is π
                // radians per second, a 1/60 second frame adds about 0.0524.
                float spinChange = RpmsToRadianPerSecond() * (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Only a result above a full turn of about 6.2832 is folded back. For example,
                // 6.25 + 0.1 = 6.35 becomes 6.35 % 6.2832, or about 0.067. A sum of exactly one
                // full turn is kept as it is.
                if ((spinChange + currentRotation) > MathHelper.ToRadians(360))
                {
                    currentRotation = (spinChange + currentRotation) % MathHelper.ToRadians(360);
                }
                else
                    currentRotation += spinChange;
            }
        }

        private float RpmsToRadianPerSecond()
        {
            // One rotation is 360 degrees, so RPM * 360 / 60 is degrees per second. For example,
            // 30 RPM gives 180 degrees per second, which converts to π radians per second.
            return MathHelper.ToRadians(rotationsPerMinute * 360 / 60);
        }

        #endregion
    }
}
