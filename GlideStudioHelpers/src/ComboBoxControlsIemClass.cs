using GlideStudioCore;

namespace GlideStudio.Helpers
{
    /// <summary>
    /// ComboBox item class for selecting the parent control
    /// </summary>
    public class ComboBoxControlsIemClass
    {
        /// <summary>
        /// Add the glide control to the comboBox item class
        /// </summary>
        /// <param name="glideControl"></param>
        public ComboBoxControlsIemClass(Control glideControl)
        {
            // Stores the reference as given, so null is accepted here and later edits to the
            // control show through this item.
            GlideControl = glideControl;
        }

        /// <summary>
        /// Gets or sets the glide control
        /// </summary>
        public Control GlideControl { get; set; }
    }
}
