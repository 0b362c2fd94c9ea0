/*
 * Moves an entity in a straight line from one point to another over a set duration, stepping X and
 * Y independently. SetUp picks a direction per axis from the start and end coordinates. OnUpdate
 * turns elapsed time into a per-axis step and advances each axis, clamping at its target.
 * ApplyModifier is called after OnUpdate: it writes the position and raises EffectDone once both
 * axes have arrived. Both axes are timed from the same duration, so at a steady frame rate they
 * arrive on about the same frame.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class MoveModifier : IEntityModifier, IUpdateHandler
    {
        private float duration;

        private float fromPositionX;
        private float fromPositionY;
        private float toPositionX;
        private float toPositionY;

        private float moveX;
        private float moveY;
        private float moveXIntensity;
        private float moveYIntensity;

        private bool isMoveXIncreasing;
        private bool isMoveYIncreasing;

        private bool isMoveXDone;
        private bool isMoveYDone;
        private bool isEffectDone;

        public event EventHandler EffectDone;

        public MoveModifier(float duration, float fromPositionX, float fromPositionY, float toPositionX, float toPositionY)
        {
            this.duration = duration;

            this.fromPositionX = fromPositionX;
            this.fromPositionY = fromPositionY;
            this.toPositionX = toPositionX;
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
                // Each step is distance × elapsed / duration, so moving 100 units in 1 second at
                // 60 frames a second gives 100 / 60 ≈ 1.67 per frame. Math.Max with 1 caps the
                // step at the whole distance. A duration shorter than one frame therefore finishes
                // the axis in a single update, and so does a zero duration.
                this.moveXIntensity = (float)(Math.Abs(this.fromPositionX - this.toPositionX) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));
                this.moveYIntensity = (float)(Math.Abs(this.fromPositionY - this.toPositionY) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));

                if (this.isMoveXIncreasing)
                {
                    this.MoveRight();
                }
                else
                {
                    this.MoveLeft();
                }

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
                // The position comes only from this modifier's own coordinates, so it replaces
                // whatever position the entity had.
                entity.Position = new Vector2(moveX, moveY);

                if (this.isMoveXDone && this.isMoveYDone)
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
            this.moveY = this.fromPositionY;
            this.moveXIntensity = 0;
            this.moveYIntensity = 0;

            // When start and end are equal on an axis, neither branch runs and the flag keeps its
            // previous value, false on first setup. The step is then 0, and on the first update
            // the clamp check finds the axis already at its target and marks it done.
            if (this.fromPositionX < this.toPositionX)
            {
                this.isMoveXIncreasing = true;
            }
            else if (this.fromPositionX > this.toPositionX)
            {
                this.isMoveXIncreasing = false;
            }

            if (this.fromPositionY < this.toPositionY)
            {
                this.isMoveYIncreasing = true;
            }
            else if (this.fromPositionY > this.toPositionY)
            {
                this.isMoveYIncreasing = false;
            }

            this.isMoveXDone = false;
            this.isMoveYDone = false;
            this.isEffectDone = false;
        }

        /// <summary>
        /// Overshoot is clamped to the target, so a last step of 1.67 from 99.5 lands exactly on
        /// 100.
        /// </summary>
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
            this.moveY -= this.moveYIntensity;

            if (this.moveY <= this.toPositionY)
            {
                this.moveY = this.toPositionY;

                this.isMoveYDone = true;
            }
        }
    }
}
