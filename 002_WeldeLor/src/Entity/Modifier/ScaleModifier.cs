/*
 * Changes an entity's Scale from one value to another over a set duration. SetUp chooses whether
 * it grows or shrinks, and OnUpdate applies a time-based step and clamps at the target.
 * ApplyModifier is called after OnUpdate: it writes Scale and raises EffectDone once the target is
 * reached. Reset starts it over from the initial scale.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class ScaleModifier : IEntityModifier, IUpdateHandler
    {
        private float duration;

        private float fromScale;
        private float toScale;

        private float scale;
        private float scaleIntensity;

        private bool isScaleIncreasing;

        private bool isScaleDone;
        private bool isEffectDone;

        public event EventHandler EffectDone;

        public ScaleModifier(float duration, float fromScale, float toScale)
        {
            this.duration = duration;

            this.fromScale = fromScale;
            this.toScale = toScale;

            this.SetUp();
        }

        public bool IsEffectDone
        {
            get
            {
                return this.isEffectDone;
            }
        }

        public void OnUpdate(GameTime gameTime)
        {
            if (!this.isEffectDone)
            {
                // The step is difference × elapsed / duration, so growing from 1 to 2 over 0.5
                // seconds at 60 frames a second adds 1 / 30 ≈ 0.033 per frame. Math.Max with 1
                // caps it at the whole difference, so zero or sub-frame durations end in one
                // update.
                this.scaleIntensity = (float)(System.Math.Abs(this.fromScale - this.toScale) / System.Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));

                if (this.isScaleIncreasing)
                {
                    this.IncreaseScale();
                }
                else
                {
                    this.DecreaseScale();
                }
            }
        }

        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                entity.Scale = this.scale;

                if (this.isScaleDone)
                {
                    this.isEffectDone = true;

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
            this.scale = this.fromScale;
            this.scaleIntensity = 0;

            // With equal scales neither branch runs. The flag keeps its earlier value and the zero
            // step reaches the target at once.
            if (this.fromScale < this.toScale)
            {
                this.isScaleIncreasing = true;
            }
            else if (this.fromScale > this.toScale)
            {
                this.isScaleIncreasing = false;
            }

            this.isScaleDone = false;
            this.isEffectDone = false;
        }

        private void IncreaseScale()
        {
            this.scale += this.scaleIntensity;

            if (this.scale >= this.toScale)
            {
                this.scale = this.toScale;

                this.isScaleDone = true;
            }
        }

        private void DecreaseScale()
        {
            // Shrinking is clamped at the target scale, so a target of 0 is never passed into a
            // negative scale.
            this.scale -= this.scaleIntensity;

            if (this.scale <= this.toScale)
            {
                this.scale = this.toScale;

                this.isScaleDone = true;
            }
        }
    }
}
