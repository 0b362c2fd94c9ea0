namespace WeldeLor.Entity.Text
{
    /// <summary>
    /// Enumeration for the text vertical alignment.
    /// </summary>
    public enum TextVerticalAlignment
    {
        /// <summary>
        /// The top vertical alignment.
        /// </summary>
        Top,

        /// <summary>
        /// The center vertical alignment.
        /// </summary>
        Center,

        /// <summary>
        /// The bottom vertical alignment.
        /// </summary>
        Bottom
    }
}
