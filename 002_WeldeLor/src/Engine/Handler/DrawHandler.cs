/*
 * Fits per-frame drawing and updating to the IDrawHandler and IUpdateHandler contracts. The list
 * classes pass one call on to every handler they hold, in index order. The single classes forward
 * each call to a delegate property. Because each list is itself a handler, lists can be nested
 * inside other lists.
 */
using WeldeLor.Utilities.List;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace WeldeLor.Engine.Handler
{
    public class DrawHandlerList : SmartList<IDrawHandler>, IDrawHandler
    {
        public DrawHandlerList() : base() { }
        public DrawHandlerList(int listCapacity) : base(listCapacity) { }

        public void OnDraw(SpriteBatch spriteBatch)
        {
            // Count is read on every pass, so a handler added during the loop is also called in
            // that same pass.
            for (int i = 0; i < Count; i++)
            {
                this[i].OnDraw(spriteBatch);
            }
        }
    }

    public class UpdateHandlerList : SmartList<IUpdateHandler>, IUpdateHandler
    {
        public UpdateHandlerList() : base() { }
        public UpdateHandlerList(int listCapacity) : base(listCapacity) { }

        public void OnUpdate(Microsoft.Xna.Framework.GameTime gameTime)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].OnUpdate(gameTime);
            }
        }
        public void Reset()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].Reset();
            }
        }
    }

    public class DrawHandler : IDrawHandler
    {
        public DrawHandler() { }

        // Properties
        public Action<SpriteBatch> OnEveryDraw { get; set; }

        // Methods
        public void OnDraw(SpriteBatch spriteBatch)
        {
            // OnEveryDraw must be set before the first draw; calling an unset delegate throws
            // NullReferenceException.
            OnEveryDraw(spriteBatch);
        }
    }

    public class UpdateHandler : IUpdateHandler
    {
        public UpdateHandler() { }

        // Properties
        public Action<Microsoft.Xna.Framework.GameTime> OnEveryUpdate { get; set; }
        public Action OnReset { get; set; }

        // Methods
        public void OnUpdate(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // OnEveryUpdate and OnReset must both be assigned before use; calling either one while
            // unset throws NullReferenceException.
            OnEveryUpdate(gameTime);
        }
        public void Reset()
        {
            OnReset();
        }
    }
}
