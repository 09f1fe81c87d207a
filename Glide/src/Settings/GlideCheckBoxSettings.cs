/*
 * Wraps one GlideCheckBox so a property editor can read and write its alpha, name, checked state
 * and position. Each value is forwarded to the control, and PropertyChanged is raised afterwards.
 * Width and Height are shown read-only and pinned at 32.
 */
using Glide.Controls;
using GlideStudioCore.Interface;
using System.ComponentModel;
using System.Diagnostics;
using PropertyTools.DataAnnotations;

namespace Glide.Settings
{
    public class GlideCheckBoxSettings : IGlideSettings
    {
        /// <summary>
        /// This is the sole storage for the values, and the getters read it directly. It is set
        /// once in the constructor and is never null-checked.
        /// </summary>
        private readonly GlideCheckBox _obj;

        public GlideCheckBoxSettings(GlideCheckBox glideCheckbox)
        {
            _obj = glideCheckbox;
        }

        #region IGlideSettings Members

        public event PropertyChangedEventHandler PropertyChanged;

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

        [Category("Design")]
        public bool Checked
        {
            get { return _obj.Checked; }
            set
            {
                _obj.Checked = value;
                RaisePropertyChanged("Checked");
            }
        }

        /// <summary>
        /// Spinnable only shapes the editor; the setter does not clamp X, so any int reaches the
        /// checkbox.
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

        /// <summary>
        /// Whatever value arrives, the setter ignores it and stores 32, so setting 100 leaves the
        /// width at 32 and still raises the event. Height below behaves the same way.
        /// </summary>
        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        [ReadOnly(true)]
        public double Width
        {
            get { return _obj.Width; }
            set
            {
                _obj.Width = 32;
                RaisePropertyChanged("Width");
            }
        }

        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        [ReadOnly(true)]
        public double Height
        {
            get { return _obj.Height; }
            set
            {
                _obj.Height = 32;
                RaisePropertyChanged("Height");
            }
        }

        #endregion

        /// <summary>
        /// Raised after the write, with this settings object as sender. The handler is copied to a
        /// local first, so a concurrent unsubscribe cannot null it between the check and the call.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            Debug.WriteLine("GlideCheckBoxSettings.RaisePropertyChanged on " + property);
            var changed = PropertyChanged;
            if (changed != null) changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
