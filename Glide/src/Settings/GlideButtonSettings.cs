/*
 * Exposes one GlideButton's design-time properties to a property editor by wrapping the control
 * and forwarding each get and set to it. Attributes group the properties and set up their editors.
 * Each setter writes to the control first and then raises PropertyChanged with the property's own
 * name. Width and Height are floored at 32, and other values pass through unchanged.
 */
using System.ComponentModel;
using System.Windows.Media;
using Glide.Controls;
using GlideStudioCore.Interface;
using static Glide.Helpers.GlideAlignment;
using static Glide.Helpers.GlideFonts;
using PropertyTools.DataAnnotations;

namespace Glide.Settings
{
    public class GlideButtonSettings : IGlideSettings
    {
        /// <summary>
        /// The wrapped button is the only storage, so the getters always show the control's current
        /// state. It is assigned once and not null-checked, so a null button fails on first access.
        /// </summary>
        private readonly GlideButton _obj;

        public GlideButtonSettings(GlideButton glideButton)
        {
            _obj = glideButton;
        }

        #region IGlideSettings Members

        /// <summary>
        /// Handlers get this settings object as sender, not the button. The event fires on every
        /// set, even when the value is unchanged, because no setter compares before writing.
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
        public Color TintColor
        {
            get { return _obj.TintColor; }
            set 
            { 
                _obj.TintColor = value;
                RaisePropertyChanged("TintColor");
            }
        }

        /// <summary>
        /// Spinnable shapes only the editor's spinner; the setter forwards any int unchanged.
        /// </summary>
        [Category("Appearance")]
        [Spinnable(1, 10, 0, int.MaxValue)]
        public int TintAmount
        {
            get { return _obj.TintAmount; }
            set
            {
                _obj.TintAmount = value;
                RaisePropertyChanged("TintAmount");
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
        public Color DisabledFontColor
        {
            get { return _obj.DisabledFontColor; }
            set
            {
                _obj.DisabledFontColor = value;
                RaisePropertyChanged("DisabledFontColor");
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
        /// DisplayName makes the grid label "Font", but notifications use the member name "GFont",
        /// so listeners must match on that.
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

        [Category("Layout")]
        [Spinnable(1, 10, 0, int.MaxValue)]
        public int X
        {
            get { return _obj.X; }
            set
            {
                _obj.X = value;
                RaisePropertyChanged("X");
            }
        }

        [Category("Layout")]
        [Spinnable(1, 10, 0, int.MaxValue)]
        public int Y
        {
            get { return _obj.Y; }
            set
            {
                _obj.Y = value;
                RaisePropertyChanged("Y");
            }
        }

        [Category("Layout")]
        [Spinnable(1, 10, 0, int.MaxValue)]
        public double Width
        {
            get { return _obj.Width; }
            set
            {
                // A width below 32 is raised to 32, so 20 is stored as 32 while 50 is kept. Height
                // uses the same floor.
                if (value < 32)
                    value = 32;
                _obj.Width = value;
                RaisePropertyChanged("Width");
            }
        }

        [Category("Layout")]
        [Spinnable(1, 10, 0, int.MaxValue)]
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

        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideButtonSettings.RaisePropertyChanged on " + property);
            // Copying the delegate to a local before the null test stops a handler that
            // unsubscribes between the test and the call from causing a null dereference. The
            // Debug.WriteLine above is dropped from builds without DEBUG defined.
            var changed = PropertyChanged;
            if (changed != null) changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
