/*
 * Moves an entity along the X axis from one coordinate to another over a set duration, leaving Y
 * alone. SetUp chooses the direction, and OnUpdate advances the coordinate by a time-based step
 * and clamps it at the target. ApplyModifier runs after OnUpdate: it writes PositionX and raises
 * EffectDone once the target is reached.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class MoveXModifier : IEntityModifier, IUpdateHandler
    {
        private float duration;

        private float fromPositionX;
        private float toPositionX;

        private float moveX;
        private float moveXIntensity;

        private bool isMoveXIncreasing;
        
        private bool isMoveXDone;
        private bool isEffectDone;

        public event EventHandler EffectDone;

        public MoveXModifier(float duration, float fromPositionX, float toPositionX)
        {
            this.duration = duration;

            this.fromPositionX = fromPositionX;
            this.toPositionX = toPositionX;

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
                // The step is distance × elapsed / duration, so 300 units over 2 seconds at 60
                // frames a second moves 2.5 per frame. Math.Max with 1 caps the step at the full
                // distance, so a zero or sub-frame duration finishes in one update.
                this.moveXIntensity = (float)(Math.Abs(this.fromPositionX - this.toPositionX) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));

                if (this.isMoveXIncreasing)
                {
                    this.MoveRight();
                }
                else
                {
                    this.MoveLeft();
                }
            }
        }

        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                entity.PositionX = this.moveX;

                // The clamped target value is written above before the effect is flagged done.
                if (this.isMoveXDone)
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
            this.moveX = this.fromPositionX;
            this.moveXIntensity = 0;

            // Equal start and end leave the flag at its previous value. The step is then 0, and
            // MoveLeft or MoveRight sees the target already reached on the first update.
            if (this.fromPositionX < this.toPositionX)
            {
                this.isMoveXIncreasing = true;
            }
            else if (this.fromPositionX > this.toPositionX)
            {
                this.isMoveXIncreasing = false;
            }

            this.isMoveXDone = false;
            this.isEffectDone = false;
        }

        private void MoveRight()
        {
            this.moveX += this.moveXIntensity;

            if (this.moveX >= this.toPositionX)
            {
                this.moveX = this.toPositionX;

                this.isMoveXDone = true;
            }
        }

        private void MoveLeft()
        {
            this.moveX -= this.moveXIntensity;

            if (this.moveX <= this.toPositionX)
            {
                this.moveX = this.toPositionX;

                this.isMoveXDone = true;
            }
        }
    }
}
