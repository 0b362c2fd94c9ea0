/*
 * Turns an entity's Rotation from one value to another over a set duration. SetUp decides whether
 * the value rises or falls, and OnUpdate moves it by a time-based step and clamps it at the
 * target. ApplyModifier is called after OnUpdate: it writes Rotation and raises EffectDone once
 * the target is reached. There is no wrapping, so the entity turns through the whole numeric
 * difference between the two values.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class RotationModifier : IEntityModifier, IUpdateHandler
    {
        private float duration;

        private float fromRotation;
        private float toRotation;

        private float rotation;
        private float rotationIntensity;

        private bool isRotationIncreasing;

        private bool isRotationDone;
        private bool isEffectDone;

        public event EventHandler EffectDone;

        public RotationModifier(float duration, float fromRotation, float toRotation)
        {
            this.duration = duration;

            this.fromRotation = fromRotation;
            this.toRotation = toRotation;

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
                // The step is difference × elapsed / duration. Turning by π (about 3.14) over half
                // a second at 60 frames a second gives about 0.105 per frame. Math.Max with 1 caps
                // the step at the whole difference, so a zero or sub-frame duration completes in
                // one update.
                this.rotationIntensity = (float)(Math.Abs(this.fromRotation - this.toRotation) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));

                if (this.isRotationIncreasing)
                {
                    this.IncreaseRotation();
                }
                else
                {
                    this.DecreaseRotation();
                }
            }
        }

        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                entity.Rotation = this.rotation;

                if (this.isRotationDone)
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
            this.rotation = this.fromRotation;
            this.rotationIntensity = 0;

            // Equal start and end leave the direction flag unchanged, and the zero step finishes
            // the effect on the first update.
            if (this.fromRotation < this.toRotation)
            {
                this.isRotationIncreasing = true;
            }
            else if (this.fromRotation > this.toRotation)
            {
                this.isRotationIncreasing = false;
            }

            this.isRotationDone = false;
            this.isEffectDone = false;
        }

        private void IncreaseRotation()
        {
            this.rotation += this.rotationIntensity;

            if (this.rotation >= this.toRotation)
            {
                this.rotation = this.toRotation;

                this.isRotationDone = true;
            }
        }

        private void DecreaseRotation()
        {
            this.rotation -= this.rotationIntensity;

            // Clamping stops the rotation exactly at the target value.
            if (this.rotation <= this.toRotation)
            {
                this.rotation = this.toRotation;

                this.isRotationDone = true;
            }
        }
    }
}
