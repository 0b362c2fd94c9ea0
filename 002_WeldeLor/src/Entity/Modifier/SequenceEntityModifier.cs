/*
 * Runs child modifiers one after another on the entity passed to ApplyModifier. Each call
 * registers the current child with that entity if it is not yet registered, and moves on once the
 * child reports IsEffectDone. After the last child it unregisters all children, marks itself done
 * and raises EffectDone. OnUpdate does nothing, so progress comes only from repeated ApplyModifier
 * calls.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class SequenceEntityModifier : IEntityModifier, IUpdateHandler
    {
        // Fields
        IEntityModifier[] entityModifiers;
        int currentIndex;
        bool isEffectDone;
        bool isModifierRegistered;

        // Constructors
        public SequenceEntityModifier(params IEntityModifier[] entityModifiers)
        {
            this.entityModifiers = entityModifiers;
            SetUp();
        }
        
        // Events
        public event EventHandler EffectDone;

        // Properties
        public int CurrentIndex { get { return currentIndex; } set { this.currentIndex = value; } }
        public bool IsEffectDone { get { return isEffectDone; } }
        public bool IsModifierRegistered { get { return isModifierRegistered; } }

        // Methods
        public void OnUpdate(GameTime gameTime) { }
        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                // Only one step happens per call: with children A, B and C, A finishing moves the
                // index to 1 and registers B in the same call. An empty array fails here with
                // IndexOutOfRangeException.
                if (this.entityModifiers[currentIndex].IsEffectDone)
                {
                    currentIndex++;
                    // A finished child is not unregistered here; it stays registered with the
                    // entity until the whole sequence ends.
                    this.isModifierRegistered = false;
                }
                if (currentIndex < this.entityModifiers.Length)
                {
                    if (!this.isModifierRegistered)
                    {
                        entity.RegisterEntityModifier(this.entityModifiers[currentIndex]);
                        this.isModifierRegistered = true;
                    }
                }
                else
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
            // Reset rewinds the children and this object's counters only; children still
            // registered with an entity stay registered.
            SetUp();
        }
        void SetUp()
        {
            this.currentIndex = 0;
            this.isEffectDone = false;
            this.isModifierRegistered = false;
        }
    }
}
