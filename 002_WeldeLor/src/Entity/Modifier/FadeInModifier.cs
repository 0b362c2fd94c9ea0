/*
 * Fades an entity in from fully transparent black to opaque white over a set duration by raising
 * all four colour channels together. OnUpdate works out this frame's step from elapsed time and
 * raises the channels, clamping at 255. ApplyModifier must run after it: it writes the colour to
 * the entity and, once every channel has reached 255, marks the effect done and raises EffectDone
 * with the entity. After that neither method changes anything until Reset restores the starting
 * state.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class FadeInModifier : IEntityModifier, IUpdateHandler
    {
        private const byte MaxColorValue = 255;
        private const byte MinColorValue = 0;

        private float duration;

        private float redValue;
        private float greenValue;
        private float blueValue;
        private float alphaValue;

        private float increaseIntensity;

        private bool isRedDone;
        private bool isGreenDone;
        private bool isBlueDone;
        private bool isAlphaDone;
        private bool isEffectDone;

        public event EventHandler EffectDone;

        public FadeInModifier(float duration)
        {
            this.duration = duration;

            this.SetUp();
        }

        public bool IsEffectDone
        {
            get
            {
                return isEffectDone;
            }
        }

        public void OnUpdate(GameTime gameTime)
        {
            if (!this.isEffectDone)
            {
                // The step is 255 × elapsed / duration. For a 2-second fade at 60 frames a second
                // that is 255 / 120 = 2.125 per frame, reaching 255 after 120 frames. A zero
                // duration gives an infinite step, so the fade completes on the first update.
                this.increaseIntensity = (float)(MaxColorValue / (this.duration / gameTime.ElapsedGameTime.TotalSeconds));

                this.IncreaseIntensity();
            }
        }

        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                // Casting truncates, so a channel at 2.125 is written as 2.
                entity.Color = new Color((int)this.redValue, (int)this.greenValue, (int)this.blueValue, (int)this.alphaValue);

                // All four channels start equal and rise by the same step, so they finish on the
                // same frame. The final 255 values are written above before the effect is marked
                // done.
                if (this.isRedDone && this.isGreenDone && this.isBlueDone && this.isAlphaDone)
                {
                    isEffectDone = true;

                    if (EffectDone != null)
                    {
                        EffectDone(this, new EffectDoneEventArgs(entity));
                    }
                }
            }
        }

        public void Reset()
        {
            this.SetUp();
        }

        private void SetUp()
        {
            this.redValue = MinColorValue;
            this.greenValue = MinColorValue;
            this.blueValue = MinColorValue;
            this.alphaValue = MinColorValue;

            this.increaseIntensity = 0;

            this.isRedDone = false;
            this.isGreenDone = false;
            this.isBlueDone = false;
            this.isAlphaDone = false;
            this.isEffectDone = false;
        }

        private void IncreaseIntensity()
        {
            redValue += this.increaseIntensity;
            greenValue += this.increaseIntensity;
            blueValue += this.increaseIntensity;
            alphaValue += this.increaseIntensity;

            if (this.redValue >= MaxColorValue)
            {
                this.redValue = MaxColorValue;

                this.isRedDone = true;
            }

            if (this.greenValue >= MaxColorValue)
            {
                this.greenValue = MaxColorValue;

                this.isGreenDone = true;
            }

            if (this.blueValue >= MaxColorValue)
            {
                this.blueValue = MaxColorValue;

                this.isBlueDone = true;
            }

            if (this.alphaValue >= MaxColorValue)
            {
                this.alphaValue = MaxColorValue;

                this.isAlphaDone = true;
            }
        }
    }
}
