/*
 * Event data naming the entity an effect finished on; it is set once at construction.
 */
using System;

namespace WeldeLor.Entity.Modifier
{
    public class EffectDoneEventArgs : EventArgs
    {
        public EffectDoneEventArgs(IEntity entity)
        {
            this.Entity = entity;
        }

        public IEntity Entity { get; private set; }
    }
}
