/*
 * A first-in, first-out queue of 2D positions that also loads a "dot" texture through the content
 * manager and records the texture's midpoint. LoadContent must run before the midpoint is used.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Puzzlez
{
    /// <summary>
    /// Queue of Vector2 waypoint positions.
    /// </summary>
    public class WaypointList : Queue<Vector2>
    {
        //variables
        Texture2D waypointTexture;
        Vector2 waypointCenter;

        /// <summary>
        /// Called when graphics resources need to be loaded.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            //load the resources
            waypointTexture = content.Load<Texture2D>("dot");
            // Uses integer division, so odd sizes round down: a 5 by 5 texture gives (2, 2).
            waypointCenter = new Vector2(waypointTexture.Width / 2,
                                                    waypointTexture.Height / 2);   
        }

        public void Draw(SpriteBatch spriteBatch)
        {

        }
    }
}
