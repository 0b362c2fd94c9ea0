/*
 * Fades an entity out from opaque white to fully transparent black over a set duration by lowering
 * all four colour channels together. OnUpdate works out this frame's step from elapsed time and
 * lowers the channels, clamping at 0. ApplyModifier is called after it: it writes the colour and,
 * when every channel has hit 0, marks the effect done and raises EffectDone with the entity. Once
 * done, both methods do nothing until Reset puts the channels back at 255.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class FadeOutModifier : IEntityModifier, IUpdateHandler
    {
        private const byte MaxColorValue = 255;
        private const byte MinColorValue = 0;

        private float duration;

        private float redValue;
        private float greenValue;
        private float blueValue;
        private float alphaValue;

        private float decreaseIntensity;

        private bool isRedDone;
        private bool isGreenDone;
        private bool isBlueDone;
        private bool isAlphaDone;
        private bool isEffectDone;

        public event EventHandler EffectDone;

        public FadeOutModifier(float duration)
        {
            this.duration = duration;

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
                // The step is 255 × elapsed / duration. A half-second fade at 60 frames a second
                // lowers each channel by 255 / 30 = 8.5 per frame and reaches 0 after 30 frames. A
                // zero duration gives an infinite step, which clamps every channel to 0 on the
                // first update.
                this.decreaseIntensity = (float)(MaxColorValue / (this.duration / gameTime.ElapsedGameTime.TotalSeconds));

                this.DecreaseIntensity();
            }
        }

        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                // Values are truncated on the cast, so 246.5 becomes 246. Clamping in
                // DecreaseIntensity keeps them within 0 to 255.
                entity.Color = new Color((int)this.redValue, (int)this.greenValue, (int)this.blueValue, (int)this.alphaValue);

                // The black, transparent colour is written above on the same call that finishes
                // the effect.
                if (this.isRedDone && this.isGreenDone && this.isBlueDone && this.isAlphaDone)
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
            this.redValue = MaxColorValue;
            this.greenValue = MaxColorValue;
            this.blueValue = MaxColorValue;
            this.alphaValue = MaxColorValue;

            this.decreaseIntensity = 0;

            this.isRedDone = false;
            this.isGreenDone = false;
            this.isBlueDone = false;
            this.isAlphaDone = false;
            this.isEffectDone = false;
        }

        private void DecreaseIntensity()
        {
            redValue -= this.decreaseIntensity;
            greenValue -= this.decreaseIntensity;
            blueValue -= this.decreaseIntensity;
            alphaValue -= this.decreaseIntensity;

            if (this.redValue <= MinColorValue)
            {
                this.redValue = MinColorValue;

                this.isRedDone = true;
            }

            if (this.greenValue <= MinColorValue)
            {
                this.greenValue = MinColorValue;

                this.isGreenDone = true;
            }

            if (this.blueValue <= MinColorValue)
            {
                this.blueValue = MinColorValue;

                this.isBlueDone = true;
            }

            if (this.alphaValue <= MinColorValue)
            {
                this.alphaValue = MinColorValue;

                this.isAlphaDone = true;
            }
        }
    }
}
