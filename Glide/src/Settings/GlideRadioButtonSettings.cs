/*
 * Maps a radio button's colors, checked state, value, group and bounds to grid-editable
 * properties. Every setter updates the wrapped control first and then calls RaisePropertyChanged
 * with the property's own name, so a bound grid re-reads the control's value. Width and Height are
 * floored at 32 before they are stored.
 */
using System.ComponentModel;

namespace Glide.Settings
{
    /// <summary>
    /// Property-grid adapter over one radio button.
    /// </summary>
    public class GlideRadioButtonSettings : GlideStudioCore.Interface.IGlideSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// This is the only state held here. Getters and setters read and write it directly, so
        /// nothing is cached between calls.
        /// </summary>
        private readonly Glide.Controls.GlideRadioButton obj;

        public GlideRadioButtonSettings(Glide.Controls.GlideRadioButton glideRadioButton)
        {
            // No null check: passing null makes the first property access throw
            // NullReferenceException.
            obj = glideRadioButton;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Four colors are exposed: Color, OutlineColor, SelectedColor and SelectedOutlineColor.
        /// Each is forwarded unchanged.
        /// </summary>
        [Category("Appearance")]
        public System.Windows.Media.Color Color
        {
            get { return obj.Color; }
            set
            {
                obj.Color = value;
                RaisePropertyChanged("Color");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color OutlineColor
        {
            get { return obj.OutlineColor; }
            set
            {
                obj.OutlineColor = value;
                RaisePropertyChanged("OutlineColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color SelectedColor
        {
            get { return obj.SelectedColor; }
            set
            {
                obj.SelectedColor = value;
                RaisePropertyChanged("SelectedColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color SelectedOutlineColor
        {
            get { return obj.SelectedOutlineColor; }
            set
            {
                obj.SelectedOutlineColor = value;
                RaisePropertyChanged("SelectedOutlineColor");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Appearance")]
        public int Alpha
        {
            get { return obj.Alpha; }
            set
            {
                obj.Alpha = value;
                RaisePropertyChanged("Alpha");
            }
        }

        [Category("Design")]
        public string Name
        {
            get { return obj.Name; }
            set
            {
                obj.Name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Setting Checked only forwards the bool and notifies for Checked. No other button sharing
        /// the same GroupName is touched here.
        /// </summary>
        [Category("Design")]
        public bool Checked
        {
            get { return obj.Checked; }
            set
            {
                obj.Checked = value;
                RaisePropertyChanged("Checked");
            }
        }

        /// <summary>
        /// Value is a string passed through as is, including null or empty.
        /// </summary>
        [Category("Design")]
        public string Value
        {
            get { return obj.Value; }
            set
            {
                obj.Value = value;
                RaisePropertyChanged("Value");
            }
        }

        [Category("Design")]
        public bool ShowBackground
        {
            get { return obj.ShowBackground; }
            set
            {
                obj.ShowBackground = value;
                RaisePropertyChanged("ShowBackground");
            }
        }

        /// <summary>
        /// GroupName is forwarded unchanged; nothing here compares it with other buttons' group
        /// names.
        /// </summary>
        [Category("Design")]
        public string GroupName
        {
            get { return obj.GroupName; }
            set
            {
                obj.GroupName = value;
                RaisePropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// Position is forwarded unchanged. The Spinnable minimum of 0 limits grid input, not
        /// values set from code.
        /// </summary>
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public int X
        {
            get { return obj.X; }
            set
            {
                obj.X = value;
                RaisePropertyChanged("X");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public int Y
        {
            get { return obj.Y; }
            set
            {
                obj.Y = value;
                RaisePropertyChanged("Y");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public double Width
        {
            get { return obj.Width; }
            set
            {
                // A width under 32 is raised to 32. For example, 12 becomes 32, so after the
                // notification the grid shows 32 rather than 12.
                if (value < 32) value = 32;
                obj.Width = value;
                RaisePropertyChanged("Width");
            }
        }

        [Category("Layout")]
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        public double Height
        {
            get { return obj.Height; }
            set
            {
                // Height uses the same floor of 32 as Width.
                if (value < 32) value = 32;
                obj.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// Writes a debug trace, then raises PropertyChanged for the named property if any handler
        /// is attached.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideButtonSettings.RaisePropertyChanged on " + property);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
