/*
 * Fades an entity's alpha from one value to another over a duration in seconds. OnUpdate moves a
 * private alpha by a step scaled to the frame's elapsed time and clamps it at the target.
 * ApplyModifier copies that alpha into the entity's Color and keeps its RGB. The first
 * ApplyModifier after the target is reached marks the effect done and raises EffectDone once.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class AlphaModifier : IEntityModifier, IUpdateHandler
    {
        // Fields
        float duration;
        float fromAlpha, toAlpha;
        float alphaValue, alphaChangeIntensity;
        bool isAlphaIncreasing, isAlphaDone;
        bool isEffectDone;
        
        // Constructor
        public AlphaModifier(float duration, float fromAlpha, float toAlpha)
        {
            this.duration = duration;
            this.fromAlpha = fromAlpha;
            this.toAlpha = toAlpha;
            SetUp();
        }
        
        // Events
        public event EventHandler EffectDone;

        // Properties
        public bool IsEffectDone { get { return isEffectDone; } }

        // Methods
        public void OnUpdate(GameTime gameTime)
        {
            if (!this.isEffectDone)
            {
                // The step equals (to - from) × elapsed / duration. Fading 0 to 1 over 2 s at 1/60
                // s per frame adds 1/120 each frame and reaches 1 after 120 frames. A duration
                // shorter than a frame, zero included, counts as one frame, so the first update
                // jumps straight to the target.
                this.alphaChangeIntensity = (float)((this.toAlpha - this.fromAlpha) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));
                this.alphaValue += alphaChangeIntensity;
                if (this.isAlphaIncreasing)
                {
                    if (this.alphaValue >= this.toAlpha)
                    {
                        this.alphaValue = this.toAlpha;
                        this.isAlphaDone = true;
                    }
                }
                else
                {
                    if (this.alphaValue <= this.toAlpha)
                    {
                        this.alphaValue = this.toAlpha;
                        this.isAlphaDone = true;
                    }
                }
            }
        }
        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                // Color(Color, float) keeps the RGB and takes alpha as a value from 0 to 1, so
                // fromAlpha and toAlpha use that range, not 0 to 255.
                entity.Color = new Color(entity.Color, alphaValue);
                if (this.isAlphaDone)
                {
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
            SetUp();
        }
        void SetUp()
        {
            this.alphaValue = this.fromAlpha;
            this.alphaChangeIntensity = 0.0f;
            if (this.fromAlpha < this.toAlpha)
            {
                this.isAlphaIncreasing = true;
            }
            else if (this.fromAlpha > this.toAlpha)
            {
                this.isAlphaIncreasing = false;
            }
            
            // When fromAlpha equals toAlpha, neither branch above runs and isAlphaIncreasing stays
            // false from construction. The first update then finds alpha at or below the target
            // and finishes at once.
            this.isAlphaDone = false;
            this.isEffectDone = false;
        }
    }
}
