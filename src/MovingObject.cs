/*
 * Draws a text string whose position steps toward queued waypoints by a fixed amount on each
 * Update. Setting StartPosition places the object and makes that point its own target, so it stays
 * put until a waypoint is queued. Once the current position is within VarianceAmount of the target
 * on both axes, Update dequeues the next waypoint and works out a step of length Speed toward it.
 * With an empty queue it stays where it is.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    public class MovingObject : DrawableGameComponent
    {
        string theText;
        Vector2 startPosition;
        Vector2 targetPosition;
        Vector2 currentPosition;
        Vector2 moveAmount;
        int varianceAmount;
        Queue<Vector2> wayPoints;
        float speed;

        SpriteBatch spriteBatch;
        SpriteFont spriteFont;

        public string TheText
        {
            get { return theText; }
            set { theText = value; }
        }

        public Vector2 StartPosition
        {
            get { return startPosition; }
            set
            {
                startPosition = value;
                // Resetting current and target together makes AtLocation true at once, so the next
                // Update takes the first queued waypoint.
                currentPosition = startPosition;
                targetPosition = startPosition;
            }
        }

        public Vector2 TargetPosition
        {
            get { return targetPosition; }
            set { targetPosition = value; }
        }

        public Vector2 CurrentPosition
        {
            get { return currentPosition; }
            set { currentPosition = value; }
        }

        public Vector2 MoveAmount
        {
            get { return moveAmount; }
            set { moveAmount = value; }
        }

        public int VarianceAmount
        {
            get { return varianceAmount; }
            set { varianceAmount = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public MovingObject(Game game, string theText, SpriteFont theFont)
            : base(game)
        {
            this.theText = theText;

            // Defaults: a tolerance of 1 on each axis and a step length of 2 per Update.
            varianceAmount = 1;
            wayPoints = new Queue<Vector2>(20);
            speed = 2.0f;

            spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            spriteFont = theFont;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (!AtLocation())
            {
                // The step is fixed when a leg starts and isn't recomputed during the leg.
                currentPosition += moveAmount;
            }
            else
            {
                if (wayPoints.Count > 0)
                {
                    targetPosition = wayPoints.Dequeue();
                    // Unit direction times speed: from (0,0) to (30,40) the distance is 50, giving
                    // (0.6,0.8) * 2 = (1.2,1.6) per Update.
                    moveAmount = (targetPosition - currentPosition) / Vector2.Distance(targetPosition, currentPosition) * speed;
                }
                
            }
            base.Update(gameTime);

        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();

            spriteBatch.DrawString(spriteFont, theText, currentPosition, Color.WhiteSmoke);

            spriteBatch.End();

            base.Draw(gameTime);
        }

        public bool AtLocation()
        {
            // Tests a square box, not a circle: target (100,100) with variance 1 accepts X and Y
            // each in [99,101].
            if (currentPosition.X >= targetPosition.X - varianceAmount &&
                currentPosition.X <= targetPosition.X + varianceAmount &&
                currentPosition.Y >= targetPosition.Y - varianceAmount &&
                currentPosition.Y <= targetPosition.Y + varianceAmount)
                return true;

            return false;

        }
        public void AddWayPoint(Vector2 wayPoint)
        {
            // Waypoints are visited in the order they are added.
            wayPoints.Enqueue(wayPoint);
        }
    }
}
