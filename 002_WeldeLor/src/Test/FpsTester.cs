/*
 * Tracks frame rate from per-frame delta times. Each Start call records the instantaneous rate,
 * keeps the latest 100 rates in a queue, and updates the totals of frames and seconds.
 */
using System.Collections.Generic;
using System.Linq;

namespace WeldeLor.Test
{
    public class FpsTester
    {
        public const int MAXIMUM_SAMPLES = 100;

        private Queue<float> buffer = new Queue<float>();

        public long TotalFrames
        {
            get;
            private set;
        }

        public float TotalSeconds
        {
            get;
            private set;
        }

        public float AverageFramesPerSecond
        {
            get;
            private set;
        }

        public float CurrentFramesPerSecond
        {
            get;
            private set;
        }

        public bool Start(float deltaTime)
        {
            // A delta of 0.016 seconds gives 62.5 frames per second.
            this.CurrentFramesPerSecond = 1.0f / deltaTime;
            
            this.buffer.Enqueue(this.CurrentFramesPerSecond);

            // Until more than 100 samples exist, the average simply equals the current rate; after
            // that it is the mean of the last 100.
            if (buffer.Count > MAXIMUM_SAMPLES)
            {
                buffer.Dequeue();
                this.AverageFramesPerSecond = buffer.Average(i => i);
            }
            else
            {
                this.AverageFramesPerSecond = CurrentFramesPerSecond;
            }

            this.TotalFrames++;
            this.TotalSeconds += deltaTime;

            return true;
        }
    }
}
