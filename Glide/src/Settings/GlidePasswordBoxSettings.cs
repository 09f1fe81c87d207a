/*
 * Wraps one GlidePasswordBox so a property editor can show and change its text, alignment, font
 * and layout. Every getter reads the control, and every setter writes to it before raising
 * PropertyChanged with the property's name, so listeners read back the stored value. Width and
 * Height are kept at 32 or more, and Text is marked for masked display in the editor.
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
    public class GlidePasswordBoxSettings : IGlideSettings
    {
        /// <summary>
        /// The password box the settings act on. It is fixed at construction, and the settings hold
        /// no copy of any value.
        /// </summary>
        private readonly GlidePasswordBox _obj;

        public GlidePasswordBoxSettings(GlidePasswordBox glidePasswordBox)
        {
            _obj = glidePasswordBox;
        }

        #region IGlideSettings Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PasswordPropertyText asks the property grid to mask the text. The getter still returns
        /// the plain string, and the event names it "Text".
        /// </summary>
        [Category("Appearance")]
        [PasswordPropertyText(true)]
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
        /// Shown as "Font" in the grid, yet notifications carry "GFont", the member name.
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
        /// Spinnable configures only the editor; the X setter forwards negative values unchanged.
        /// </summary>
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
                // Floor of 32: setting 10 stores 32, and setting 40 stores 40. Height applies the
                // same rule.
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

        /// <summary>
        /// Invoking through a local copy avoids a null dereference if the last handler unsubscribes
        /// after the check.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlidePasswordBoxSettings.RaisePropertyChanged on " + property);
            var changed = PropertyChanged;
            if (changed != null) changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
