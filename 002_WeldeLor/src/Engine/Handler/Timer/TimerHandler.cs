/*
 * An update handler that adds up the elapsed game time and calls OnTimePassed when its period has
 * passed. Without auto-reset it calls OnTimePassed once and never again; with auto-reset it calls
 * it once for every whole period that has passed, carrying the remainder over. Reset starts the
 * count over.
 */
using Microsoft.Xna.Framework;
using System;

namespace WeldeLor.Engine.Handler.Timer
{
    public class TimerHandler : IUpdateHandler
    {
        // Fields
        float timerSeconds;
        float secondsElapsed;
        bool isAutoReset;
        bool isTimerCallbackTriggered;

        // Constructors
        public TimerHandler(float timerSeconds) : this(timerSeconds, false) { }
        public TimerHandler(float timerSeconds, bool isAutoReset)
        {
            this.timerSeconds = timerSeconds;
            this.isAutoReset = isAutoReset;
        }

        // Properties
        public Action<GameTime> OnTimePassed { get; set; }

        // Methods
        public void OnUpdate(GameTime gameTime)
        {
            if (this.isTimerCallbackTriggered)
            {
                return;
            }

            this.secondsElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (this.isAutoReset)
            {
                while (this.secondsElapsed >= this.timerSeconds)
                {
                    this.secondsElapsed -= this.timerSeconds;
                    this.OnTimePassed(gameTime);
                }
            }
            else if (this.secondsElapsed >= this.timerSeconds)
            {
                this.isTimerCallbackTriggered = true;
                this.OnTimePassed(gameTime);
            }
        }
        public void Reset()
        {
            this.secondsElapsed = 0;
            this.isTimerCallbackTriggered = false;
        }
    }
}
