/*
 * Moves an entity along the Y axis from one coordinate to another over a set duration, leaving X
 * alone. SetUp chooses the direction, with increasing Y handled by MoveDown. OnUpdate advances the
 * coordinate by a time-based step and clamps it at the target. ApplyModifier runs after it: it
 * writes PositionY and raises EffectDone once the target is hit.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class MoveYModifier : IEntityModifier, IUpdateHandler
    {
        private float duration;

        private float fromPositionY;
        private float toPositionY;

        private float moveY;
        private float moveYIntensity;

        private bool isMoveYIncreasing;

        private bool isMoveYDone;
        private bool isEffectDone;

        public event EventHandler EffectDone;

        public MoveYModifier(float duration, float fromPositionY, float toPositionY)
        {
            this.duration = duration;

            this.fromPositionY = fromPositionY;
            this.toPositionY = toPositionY;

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
                // The step is distance × elapsed / duration, so 120 units over 1 second at 60
                // frames a second moves 2 per frame. Math.Max with 1 caps it at the whole
                // distance, which ends a zero or sub-frame duration in one update.
                this.moveYIntensity = (float)(Math.Abs(this.fromPositionY - this.toPositionY) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));

                if (this.isMoveYIncreasing)
                {
                    this.MoveDown();
                }
                else
                {
                    this.MoveUp();
                }
            }
        }

        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                entity.PositionY = this.moveY;

                if (this.isMoveYDone)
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
            this.moveY = this.fromPositionY;
            this.moveYIntensity = 0;

            // If start equals end, neither branch runs and the flag keeps its old value. With a
            // step of 0 the first update finds the target reached and finishes.
            if (this.fromPositionY < this.toPositionY)
            {
                this.isMoveYIncreasing = true;
            }
            else if (this.fromPositionY > this.toPositionY)
            {
                this.isMoveYIncreasing = false;
            }

            this.isMoveYDone = false;
            this.isEffectDone = false;
        }

        private void MoveDown()
        {
            this.moveY += this.moveYIntensity;

            if (this.moveY >= this.toPositionY)
            {
                this.moveY = this.toPositionY;

                this.isMoveYDone = true;
            }
        }

        private void MoveUp()
        {
            // Going below the target is clamped back to it, so the last step never overshoots.
            moveY -= moveYIntensity;

            if (this.moveY <= this.toPositionY)
            {
                this.moveY = this.toPositionY;

                this.isMoveYDone = true;
            }
        }
    }
}
