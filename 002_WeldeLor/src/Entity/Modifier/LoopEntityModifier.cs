/*
 * Replays one child modifier a set number of times. The first ApplyModifier registers the child
 * with the entity. Each later call that finds the child done counts one run and, until the count
 * is reached, resets the child so it plays again. On the last run it marks itself done and raises
 * EffectDone, and the child stays registered.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class LoopEntityModifier : IEntityModifier, IUpdateHandler
    {
        // Fields
        IEntityModifier entityModifier;
        int loopCount, loopTimes;
        bool isEffectDone;
        bool isModifierRegistered;

        // Constructors
        public LoopEntityModifier(IEntityModifier entityModifier)
        {
            // This constructor leaves loopCount at 0, which makes the loop endless (see the count
            // check below).
            this.entityModifier = entityModifier;
            SetUp();
        }
        public LoopEntityModifier(IEntityModifier entityModifier, int loopCount)
        {
            this.entityModifier = entityModifier;
            this.loopCount = loopCount;
            SetUp();
        }
        
        // Events
        public event EventHandler EffectDone;

        // Properties
        public int LoopCount { get { return loopCount; } }
        public bool IsEffectDone { get { return isEffectDone; } }
        public bool IsModifierRegistered { get { return isModifierRegistered; } }

        // Methods
        public void OnUpdate(GameTime gameTime) { }
        public void ApplyModifier(IEntity entity)
        {
            if (!isEffectDone)
            {
                if (!isModifierRegistered)
                {
                    entity.RegisterEntityModifier(entityModifier);
                    isModifierRegistered = true;
                }
                if (entityModifier.IsEffectDone)
                {
                    // With loopCount 3 the child finishes three times: runs 1 and 2 reset it, and
                    // run 3 sets the done flag and returns before the reset. A zero or negative
                    // count skips this block, so the child is reset after every finish and the
                    // loop never ends.
                    if (loopTimes < loopCount)
                    {
                        loopTimes++;
                        if (loopTimes >= loopCount)
                        {
                            isEffectDone = true;
                            if (this.EffectDone != null)
                            {
                                this.EffectDone(this, new EffectDoneEventArgs(entity));
                            }
                            return;
                        }
                    }
                    entityModifier.Reset();
                }
            }
        }
        public void Reset()
        {
            this.entityModifier.Reset();
            // loopCount survives Reset; only the run counter and the flags return to their
            // starting values.
            SetUp();
        }
        void SetUp()
        {
            this.loopTimes = 0;
            this.isEffectDone = false;
            this.isModifierRegistered = false;
        }
    }
}
