namespace WeldeLor.Entity.Sprite
{
    /// <summary>
    /// An enumeration that contains the button states.
    /// </summary>
    public enum ButtonState
    {
        /// <summary>
        /// The released button state.
        /// </summary>
        Released,

        /// <summary>
        /// The pressed button state.
        /// </summary>
        Pressed,

        /// <summary>
        /// The toggled button state.
        /// </summary>
        Toggled
    }
}
