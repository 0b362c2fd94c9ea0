/*
 * Small vector and random helpers built on System.Math; all angles are in radians.
 */
using Microsoft.Xna.Framework;

namespace WeldeLor.Utilities.Math
{
    public static class MathExtensions
    {
        public static Vector2 FromPolar(float angle, float magnitude)
        {
            // For angle π/2 and magnitude 3 the result is about (0, 3).
            return magnitude * new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle));
        }

        public static float ToAngle(this Vector2 vector)
        {
            // The result lies between -π and π, measured from the positive X axis.
            return (float)System.Math.Atan2(vector.Y, vector.X);
        }

        public static Vector2 ScaleTo(this Vector2 vector, float length)
        {
            // A zero-length vector divides by zero and gives NaN components.
            return vector * (length / vector.Length());
        }

        public static float NextFloat(this System.Random rand, float minValue, float maxValue)
        {
            // Returns a value from minValue up to, but not including, maxValue, because NextDouble
            // stays below 1.
            return (float)rand.NextDouble() * (maxValue - minValue) + minValue;
        }

        public static Vector2 NextVector2(this System.Random rand, float minLength, float maxLength)
        {
            // The direction is uniform over a full turn, and the length is drawn separately.
            double theta = rand.NextDouble() * 2 * System.Math.PI;
            float magnitude = rand.NextFloat(minLength, maxLength);
            return new Vector2(magnitude * (float)System.Math.Cos(theta), magnitude * (float)System.Math.Sin(theta));
        }
    }
}
