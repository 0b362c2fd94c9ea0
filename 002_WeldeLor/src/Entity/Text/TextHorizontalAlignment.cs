namespace WeldeLor.Entity.Text
{
    /// <summary>
    /// Enumeration for the text horizontal alignment.
    /// </summary>
    public enum TextHorizontalAlignment
    {
        /// <summary>
        /// The left horizontal alignment.
        /// </summary>
        Left,

        /// <summary>
        /// The center horizontal alignment.
        /// </summary>
        Center,

        /// <summary>
        /// The right horizontal alignment.
        /// </summary>
        Right
    }
}
