/*
 * Lets a property grid edit a progress bar's direction, value, maximum and bounds through a
 * wrapper that keeps no state of its own. Getters read the control, and setters write to it and
 * then call RaisePropertyChanged under the property's name. Width and Height are floored at 16
 * before they reach the control.
 */
using System.ComponentModel;
using static GlideStudioCore.Helpers.Enumerations;

namespace Glide.Settings
{
    public class GlideProgressBarSettings : GlideStudioCore.Interface.IGlideSettings, INotifyPropertyChanged
    {
        private readonly Glide.Controls.GlideProgressBar obj;

        public GlideProgressBarSettings(Glide.Controls.GlideProgressBar glideProgressBar)
        {
            // Stores the control without checking it for null; any later property access then
            // throws NullReferenceException.
            obj = glideProgressBar;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Direction takes a GlideDirections value from the imported enumeration and forwards it as
        /// is.
        /// </summary>
        [Category("Appearance")]
        public GlideDirections Direction
        {
            get { return obj.Direction; }
            set
            {
                obj.Direction = value;
                RaisePropertyChanged("Direction");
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
        /// Value is forwarded without being compared to MaxValue. Setting Value above MaxValue, or
        /// MaxValue below Value, is not rejected here.
        /// </summary>
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Design")]
        public int Value
        {
            get { return obj.Value; }
            set
            {
                obj.Value = value;
                RaisePropertyChanged("Value");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Design")]
        public int MaxValue
        {
            get { return obj.MaxValue; }
            set
            {
                // A MaxValue of 0 is allowed by the spinner's minimum and passed through.
                obj.MaxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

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

        [Category("Layout")]
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        public double Width
        {
            get { return obj.Width; }
            set
            {
                // Floors the width at 16, so 4 becomes 16. Height below applies the same 16 floor.
                if (value < 16) value = 16;
                obj.Width = value;
                RaisePropertyChanged("Width");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public double Height
        {
            get { return obj.Height; }
            set
            {
                if (value < 16) value = 16;
                obj.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// Every setter calls this after the control has been updated. The debug trace goes out
        /// first, and the event fires only when someone has subscribed.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideProgressBarSettings.RaisePropertyChanged on " + property);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
