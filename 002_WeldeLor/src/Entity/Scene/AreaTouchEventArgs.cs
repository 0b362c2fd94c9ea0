/*
 * Carries a touch state and two float coordinates to touch handlers; the setters are private, so
 * the values are fixed at construction.
 */
using Microsoft.Xna.Framework.Input.Touch;
using System;

namespace WeldeLor.Entity.Scene
{
    public class AreaTouchEventArgs : EventArgs
    {
        public AreaTouchEventArgs(TouchLocationState touchState, float touchAreaX, float touchAreaY)
        {
            this.TouchState = touchState;
            this.TouchAreaX = touchAreaX;
            this.TouchAreaY = touchAreaY;
        }
        public TouchLocationState TouchState { get; private set; }
        public float TouchAreaX { get; private set; }
        public float TouchAreaY { get; private set; }
    }
}
