namespace Glide.Helpers
{
    /// <summary>
    /// One dropdown entry: the text shown to the user, paired with the value stored when that entry
    /// is picked.
    /// </summary>
    public class GlideDropdownOption
    {
        #region private variables

        private string text;

        private string value;

        #endregion

        #region accessors

        /// <summary>
        /// Gets or sets the text to display in the dropdown, and be selected by the user
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the dropdown
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        #endregion
    }
}
