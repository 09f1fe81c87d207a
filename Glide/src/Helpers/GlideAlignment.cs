namespace Glide.Helpers
{
    /// <summary>
    /// Alignment choices offered for text elements.
    /// </summary>
    public class GlideAlignment
    {
        /// <summary>
        /// The allowed values for an Alignment
        /// </summary>
        public enum TextAlignment
        {
            Left,
            Center,
            Right
        };

        public enum VerticalTextAlignment
        {
            Top,
            Middle,
            Bottom
        };
    }
}
