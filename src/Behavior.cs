/*
 * Base for per-frame sprite behaviours: the constructor stores the sprite, which must not be null,
 * and sets it to Sprite.MaxMoveSpeed. Subclasses supply Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Puzzlez
{
    public abstract class Behavior
    {
        protected Behavior(Sprite sprite)
        {
            this.sprite = sprite;
            sprite.MoveSpeed = Sprite.MaxMoveSpeed;
        }
        public abstract void Update(GameTime gameTime);

        protected Sprite sprite;
    }
}
