/*
 * Wraps one GlideTextBox so a property editor can read and change its text, alignment, font and
 * layout, forwarding each value to the control. Every setter writes first and then raises
 * PropertyChanged with the property's name. It never compares against the old value, so
 * reassigning the same text still notifies. Width and Height are floored at 32.
 */
using System.ComponentModel;
using Glide.Controls;
using GlideStudioCore.Interface;
using static Glide.Helpers.GlideAlignment;
using static Glide.Helpers.GlideFonts;
using PropertyTools.DataAnnotations;
using System.Windows.Media;

namespace Glide.Settings
{
    public class GlideTextBoxSettings : IGlideSettings
    {
        /// <summary>
        /// The text box being edited. It is assigned once, never replaced and not null-checked, so
        /// a null control throws on first use.
        /// </summary>
        private readonly GlideTextBox _obj;

        public GlideTextBoxSettings(GlideTextBox glideTextBox)
        {
            _obj = glideTextBox;
        }

        #region IGlideSettings Members

        /// <summary>
        /// Subscribers receive this settings object as sender rather than the text box itself.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [Category("Appearance")]
        public string Text
        {
            get { return _obj.Text; }
            set 
            { 
                _obj.Text = value;
                RaisePropertyChanged("Text");
            }
        }

        [Category("Appearance")]
        [Spinnable(1, 10, 0, int.MaxValue)]
        public int Alpha
        {
            get { return _obj.Alpha; }
            set
            {
                _obj.Alpha = value;
                RaisePropertyChanged("Alpha");
            }
        }

        [Category("Appearance")]
        public TextAlignment TextAlign
        {
            get { return _obj.TextAlign; }
            set
            {
                _obj.TextAlign = value;
                RaisePropertyChanged("TextAlign");
            }
        }

        [Category("Design")]
        public string Name
        {
            get { return _obj.Name; }
            set
            {
                _obj.Name = value;
                RaisePropertyChanged("Name");
            }
        }

        [Category("Font")]
        public Color FontColor
        {
            get { return _obj.FontColor; }
            set 
            { 
                _obj.FontColor = value;
                RaisePropertyChanged("FontColor");
            }
        }

        /// <summary>
        /// Displayed as "Font", but notifications name it "GFont".
        /// </summary>
        [Category("Font")]
        [DisplayName("Font")]
        public GlideFont GFont
        {
            get { return _obj.GFont; }
            set 
            {
                _obj.GFont = value;
                RaisePropertyChanged("GFont");
            }
        }


        /// <summary>
        /// Spinnable only drives the editor; any int, including a negative one, reaches the
        /// control.
        /// </summary>
        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public int X
        {
            get { return _obj.X; }
            set
            {
                _obj.X = value;
                RaisePropertyChanged("X");
            }
        }

        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public int Y
        {
            get { return _obj.Y; }
            set
            {
                _obj.Y = value;
                RaisePropertyChanged("Y");
            }
        }

        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public double Width
        {
            get { return _obj.Width; }
            set
            {
                // Values under 32 are raised to 32, so 0 becomes 32 while 64 is kept. Height
                // follows the same rule.
                if (value < 32)
                    value = 32;
                _obj.Width = value;
                RaisePropertyChanged("Width");
            }
        }

        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public double Height
        {
            get { return _obj.Height; }
            set
            {
                if (value < 32)
                    value = 32;
                _obj.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        #endregion

        /// <summary>
        /// Called after each write. Copying the handler to a local before testing it stops a
        /// concurrent unsubscribe from causing a null dereference, and Debug.WriteLine runs only in
        /// builds with DEBUG defined.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideTextBoxSettings.RaisePropertyChanged on " + property);
            var changed = PropertyChanged;
            if (changed != null) changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
