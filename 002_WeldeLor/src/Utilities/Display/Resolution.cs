/*
 * Maps sizes from a fixed game coordinate space to device pixels. Screen holds the viewport and
 * the game's design width and height. Every Resolution method multiplies a value by the
 * device-to-game ratio on the matching axis, optionally times an entity scale. Width and height
 * scale separately, so a device whose aspect differs from the game's stretches shapes. The
 * single-value ScaledSize is the exception: it picks one axis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Utilities.Display
{
    public static class Resolution
    {
        /// <summary>
        /// Returns a rectangle, with the size multiplied to the device height and width
        /// </summary>
        /// <param name="position">The position of the rectangle</param>
        /// <param name="size">The size without scaling</param>
        /// <param name="scale">The scale of the entity</param>
        /// <returns></returns>
        public static Rectangle ScaledRectangle(Vector2 position, Vector2 size, float scale)
        {
            // Only the size is scaled; the position passes through unscaled and is truncated
            // toward zero.
            int posX = (int)(position.X);
            int posY = (int)(position.Y);
            return new Rectangle(posX, posY, (int)ScaledWidth(size.X, scale), (int)ScaledHeight(size.Y, scale));
        }
        /// <summary>
        /// Returns a rectangle, with the size multiplied to the device height and width
        /// </summary>
        /// <param name="position">The position of the rectangle</param>
        /// <param name="size">The size without scaling</param>
        /// <returns></returns>
        public static Rectangle ScaledRectangle(Vector2 position, Vector2 size)
        {
            int posX = (int)(position.X);
            int posY = (int)(position.Y);
            return new Rectangle(posX, posY, (int)ScaledWidth(size.X), (int)ScaledHeight(size.Y));
        }

        /// <summary>
        /// Returns a size multiplied to the current resolution
        /// </summary>
        /// <param name="size">The default size</param>
        /// <param name="scale">The scale of the entity</param>
        /// <returns></returns>
        public static Vector2 ScaledSize(Vector2 size, float scale)
        {
            // With DeviceWidth 1080, GameWidth 480, size.X 100 and scale 2, the width is 1080 ×
            // (100 / 480) × 2 = 450.
            float width = Screen.DeviceWidth * (size.X / Screen.GameWidth) * scale;
            float height = Screen.DeviceHeight * (size.Y / Screen.GameHeight) * scale;
            return new Vector2(width, height);
        }
        /// <summary>
        /// Returns a size multiplied to the current resolution
        /// </summary>
        /// <param name="size">The default size</param>
        /// <returns></returns>
        public static Vector2 ScaledSize(Vector2 size)
        {
            float width = Screen.DeviceWidth * (size.X / Screen.GameWidth);
            float height = Screen.DeviceHeight * (size.Y / Screen.GameHeight);
            return new Vector2(width, height);
        }
        /// <summary>
        /// Returns a size multiplied to the current resolution
        /// </summary>
        /// <param name="width">The default width</param>
        /// <param name="height">The default height</param>
        /// <param name="scale">The scale of the entity</param>
        /// <returns></returns>
        public static Vector2 ScaledSize(float width, float height, float scale)
        {
            float deviceWidth = Screen.DeviceWidth * (width / Screen.GameWidth) * scale;
            float deviceHeight = Screen.DeviceHeight * (height / Screen.GameHeight) * scale;
            return new Vector2(deviceWidth, deviceHeight);
        }
        /// <summary>
        /// Returns a size multiplied to the current resolution
        /// </summary>
        /// <param name="width">The default width</param>
        /// <param name="height">The default height</param>
        /// <returns></returns>
        public static Vector2 ScaledSize(float width, float height)
        {
            float deviceWidth = Screen.DeviceWidth * (width / Screen.GameWidth);
            float deviceHeight = Screen.DeviceHeight * (height / Screen.GameHeight);
            return new Vector2(deviceWidth, deviceHeight);
        }
        public static float ScaledSize(float size)
        {
            // The longer device axis picks the ratio. On a 1920 × 1080 device with an 800 × 480
            // game, size 10 gives 1920 × 10 / 800 = 24. On a square device the height ratio is
            // used.
            return (Screen.DeviceWidth > Screen.DeviceHeight) ? Screen.DeviceWidth * (size / Screen.GameWidth) : Screen.DeviceHeight * (size / Screen.GameHeight);
        }

        /// <summary>
        /// Returns a width multiplied to the current resolution
        /// </summary>
        /// <param name="width">The default width</param>
        /// <param name="scale">The scale of the entity</param>
        /// <returns></returns>
        public static float ScaledWidth(float width, float scale)
        {
            // The division needs GameWidth set and nonzero; a zero GameWidth gives an infinite
            // result, or NaN when width is also zero.
            float deviceWidth = Screen.DeviceWidth * (width / Screen.GameWidth) * scale;
            return deviceWidth;
        }
        /// <summary>
        /// Returns a width multiplied to the current resolution
        /// </summary>
        /// <param name="width">The default width</param>
        /// <returns></returns>
        public static float ScaledWidth(float width)
        {
            float deviceWidth = Screen.DeviceWidth * (width / Screen.GameWidth);
            return deviceWidth;
        }
        /// <summary>
        /// Returns a height multiplied to the current resolution
        /// </summary>
        /// <param name="height">The default height</param>
        /// <param name="scale">The scale of the entity</param>
        /// <returns></returns>
        public static float ScaledHeight(float height, float scale)
        {
            float deviceHeight = Screen.DeviceHeight * (height / Screen.GameHeight) * scale;
            return deviceHeight;
        }
        /// <summary>
        /// Returns a height multiplied to the current resolution
        /// </summary>
        /// <param name="height">The default height</param>
        /// <returns></returns>
        public static float ScaledHeight(float height)
        {
            float deviceHeight = Screen.DeviceHeight * (height / Screen.GameHeight);
            return deviceHeight;
        }
    }

    /// <summary>
    /// Global display state that Resolution reads. Viewport must be assigned before any scaling,
    /// because a default Viewport has zero width and height.
    /// </summary>
    public static class Screen
    {
        public static Viewport Viewport { get; set; }

        /// <summary>
        /// Design-space size the game is laid out in; Resolution divides by these values, so both
        /// must be set before scaling.
        /// </summary>
        public static float GameWidth { get; set; }
        public static float GameHeight { get; set; }

        /// <summary>
        /// Bounds of the design space, with the float sizes truncated to whole units.
        /// </summary>
        public static Rectangle GameBounds { get { return new Rectangle(0, 0, (int)GameWidth, (int)GameHeight); } }
        
        /// <summary>
        /// Read from Viewport on every access, so a new Viewport changes every later scaled value;
        /// values computed earlier are not updated.
        /// </summary>
        public static float DeviceWidth { get { return (float)Viewport.Width; } }
        public static float DeviceHeight { get { return (float)Viewport.Height; } }
        
        public static Rectangle DeviceBounds { get { return Viewport.Bounds; } }
        
        public static float AspectRatio { get { return Viewport.AspectRatio; } }
        
        /// <summary>
        /// Uses integer halving of the bounds, so a viewport at the origin with width 1081 gives a
        /// center X of 540.
        /// </summary>
        public static Vector2 Center { get { return new Vector2(DeviceBounds.Center.X, (float)DeviceBounds.Center.Y); } }
    }
}
