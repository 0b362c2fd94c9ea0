using System;

namespace WeldeLor.Utilities.Math
{
    /// <summary>
    /// A class that holds track of several angle values.
    /// </summary>
    public static class AngleConstants
    {
        /// <summary>
        /// The 0° angle value.
        /// </summary>
        public const float Angle0 = 0.0f;

        /// <summary>
        /// The 30° (<c>π</c> / 6) angle value.
        /// </summary>
        public const float Angle30 = 0.5235988f;

        /// <summary>
        /// The 45° (<c>π</c> / 4) angle value.
        /// </summary>
        public const float Angle45 = 0.7853982f;

        /// <summary>
        /// The 60° (<c>π</c> / 3) angle value.
        /// </summary>
        public const float Angle60 = 1.0471976f;

        /// <summary>
        /// The 90° (<c>π</c> / 2) angle value.
        /// </summary>
        public const float Angle90 = 1.5707964f;

        /// <summary>
        /// The 120° (<c>2π</c> / 3) angle value.
        /// </summary>
        public const float Angle120 = 2.0943952f;

        /// <summary>
        /// The 135° (<c>3π</c> / 4) angle value.
        /// </summary>
        public const float Angle135 = 2.3561945f;

        /// <summary>
        /// The 150° (<c>5π</c> / 6) angle value.
        /// </summary>
        public const float Angle150 = 2.6179938f;

        /// <summary>
        /// The 180° (<c>π</c>) angle value.
        /// </summary>
        public const float Angle180 = 3.1415927f;

        /// <summary>
        /// The 270° (<c>3π</c> / 2) angle value.
        /// </summary>
        public const float Angle270 = 4.712389f;

        /// <summary>
        /// The 360° (<c>2π</c>) angle value.
        /// </summary>
        public const float Angle360 = 6.2831855f;
    }
}
