/*
 * Runs several child modifiers together on one entity. The first ApplyModifier registers every
 * child with that entity. Each call then counts the children that report IsEffectDone. Once all
 * have finished, it unregisters them, marks itself done and raises EffectDone. OnUpdate does
 * nothing, so completion is checked only when ApplyModifier is called.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;
using System.Linq;

namespace WeldeLor.Entity.Modifier
{
    public class ParallelEntityModifier : IEntityModifier, IUpdateHandler
    {
        // Fields
        IEntityModifier[] entityModifiers;
        bool isEffectDone;
        bool isModifierRegistered;

        // Constructors
        public ParallelEntityModifier(params IEntityModifier[] entityModifiers)
        {
            this.entityModifiers = entityModifiers;
            SetUp();
        }

        // Events
        public event EventHandler EffectDone;

        // Properties
        public bool IsEffectDone { get { return isEffectDone; } }
        public bool IsModifierRegistered { get { return isModifierRegistered; } }

        // Methods
        public void OnUpdate(GameTime gameTime) { }
        public void ApplyModifier(IEntity entity)
        {
            if (!isEffectDone)
            {
                if (!this.isModifierRegistered)
                {
                    for (int i = 0; i < this.entityModifiers.Length; i++)
                    {
                        entity.RegisterEntityModifier(this.entityModifiers[i]);
                    }
                    this.isModifierRegistered = true;
                }
                // Children that finish early stay registered until the last one finishes. If the
                // children finish at calls 10, 25 and 40, the group completes on call 40. An empty
                // array counts 0 ≥ 0 and completes on the first call.
                int count = this.entityModifiers.Count(x => x.IsEffectDone);
                if (count >= this.entityModifiers.Length)
                {
                    for (int i = 0; i < this.entityModifiers.Length; i++)
                    {
                        entity.UnregisterEntityModifier(this.entityModifiers[i]);
                    }
                    this.isEffectDone = true;
                    if (this.EffectDone != null)
                    {
                        this.EffectDone(this, new EffectDoneEventArgs(entity));
                    }
                }
            }
        }

        public void Reset()
        {
            for (int i = 0; i < this.entityModifiers.Length; i++)
            {
                this.entityModifiers[i].Reset();
            }
            // Reset rewinds every child and clears both flags, so the next ApplyModifier registers
            // the children with the entity again.
            SetUp();
        }
        void SetUp()
        {
            this.isEffectDone = false;
            this.isModifierRegistered = false;
        }
    }
}
