/*
 * Blends an entity's whole colour from one Color to another over a duration in seconds, one
 * channel at a time in the 0 to 255 range. OnUpdate works out each channel's step from the frame's
 * elapsed time, then advances and clamps four running float values. ApplyModifier writes them into
 * entity.Color, replacing all four channels. Once every channel has reached its target, it marks
 * the effect done and raises EffectDone.
 */
using WeldeLor.Engine.Handler;
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Entity.Modifier
{
    public class ColorModifier : IEntityModifier, IUpdateHandler
    {
        // Fields
        float duration;
        Color fromColor, toColor;
        float redValue, greenValue, blueValue, alphaValue;
        float redChangeIntensity, greenChangeIntensity, blueChangeIntensity, alphaChangeIntensity;
        bool isRedDone, isGreenDone, isBlueDone, isAlphaDone;
        bool isEffectDone;

        // Constructor
        public ColorModifier(float duration, Color fromColor, Color toColor)
        {
            this.duration = duration;
            this.fromColor = fromColor;
            this.toColor = toColor;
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
                // Channels are bytes, but their difference is worked out as an int, so a drop from
                // 255 to 0 gives -255. Over 0.5 s at 1/60 s per frame that is -8.5 per frame,
                // finished in 30 frames. A duration shorter than a frame, zero included, counts as
                // one frame, so an unchanged channel keeps a step of 0.
                this.redChangeIntensity = (float)((this.toColor.R - this.fromColor.R) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));
                this.greenChangeIntensity = (float)((this.toColor.G - this.fromColor.G) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));
                this.blueChangeIntensity = (float)((this.toColor.B - this.fromColor.B) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));
                this.alphaChangeIntensity = (float)((this.toColor.A - this.fromColor.A) / Math.Max(this.duration / gameTime.ElapsedGameTime.TotalSeconds, 1));
                ChangeIntensity();
            }
        }
        public void ApplyModifier(IEntity entity)
        {
            if (!this.isEffectDone)
            {
                // The running values are truncated toward zero when written, so 127.9 shows as 127
                // until it is clamped.
                entity.Color = new Color((int)redValue, (int)greenValue, (int)blueValue, (int)alphaValue);
                // The effect completes only on a call where all four channels report done at the
                // same time.
                if (this.isRedDone && this.isGreenDone && this.isBlueDone && this.isAlphaDone)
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
            // The running values start at the from colour as floats, so fractional steps add up
            // across frames instead of being lost to whole-number rounding.
            this.redValue = this.fromColor.R;
            this.greenValue = this.fromColor.G;
            this.blueValue = this.fromColor.B;
            this.alphaValue = this.fromColor.A;
            this.redChangeIntensity = 0.0f;
            this.greenChangeIntensity = 0.0f;
            this.blueChangeIntensity = 0.0f;
            this.alphaChangeIntensity = 0.0f;
            this.isRedDone = false;
            this.isGreenDone = false;
            this.isBlueDone = false;
            this.isAlphaDone = false;
            this.isEffectDone = false;
        }
        void ChangeIntensity()
        {
            redValue += redChangeIntensity;
            greenValue += greenChangeIntensity;
            blueValue += blueChangeIntensity;
            alphaValue += alphaChangeIntensity;
            // The done flags are recomputed on every update rather than kept. Once a channel sits
            // at its target, the next step carries it past again, so it still reads as done and is
            // clamped back.
            this.isRedDone = CheckValue(redChangeIntensity, redValue, toColor.R);
            this.isGreenDone = CheckValue(greenChangeIntensity, greenValue, toColor.G);
            this.isBlueDone = CheckValue(blueChangeIntensity, blueValue, toColor.B);
            this.isAlphaDone = CheckValue(alphaChangeIntensity, alphaValue, toColor.A);
            if (this.isRedDone)
            {
                redValue = this.toColor.R;
            }
            if (this.isGreenDone)
            {
                greenValue = this.toColor.G;
            }
            if (this.isBlueDone)
            {
                blueValue = this.toColor.B;
            }
            if (this.isAlphaDone)
            {
                alphaValue = this.toColor.A;
            }
        }
        bool CheckValue(float changeIntensity, float currentColorValue, float finalColorValue)
        {
            // The step's sign picks which direction to test. A channel with equal start and end
            // has step 0, is tested as increasing, and is done on the first update because it
            // already equals its target.
            if (changeIntensity >= 0.0f)
            {
                if (currentColorValue >= finalColorValue)
                {
                    return true;
                }
            }
            else if (currentColorValue <= finalColorValue)
            {
                return true;
            }
            return false;
        }
    }
}
