/*
 * Presents a slider's orientation, knob and tick settings, value range and bounds as editable
 * properties. Each getter reads the wrapped slider, and each setter writes to it and then calls
 * RaisePropertyChanged under the property's own name. Width and Height are kept at 1 or more; all
 * other values reach the slider as given.
 */
using System.ComponentModel;
using static GlideStudioCore.Helpers.Enumerations;

namespace Glide.Settings
{
    public class GlideSliderSettings : GlideStudioCore.Interface.IGlideSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// The wrapped slider is fixed at construction, and no values are copied out of it, so
        /// every read reflects its current state.
        /// </summary>
        private readonly Glide.Controls.GlideSlider obj;

        public GlideSliderSettings(Glide.Controls.GlideSlider glideSlider)
        {
            // Keeps the given slider without a null check.
            obj = glideSlider;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Named Direction, but it holds a GlideOrientations value from the imported enumeration,
        /// forwarded unchanged.
        /// </summary>
        [Category("Appearance")]
        public GlideOrientations Direction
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

        /// <summary>
        /// KnobSize is an int passed straight through, with no floor applied here.
        /// </summary>
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Appearance")]
        public int KnobSize
        {
            get { return obj.KnobSize; }
            set
            {
                obj.KnobSize = value;
                RaisePropertyChanged("KnobSize");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color TickColor
        {
            get { return obj.TickColor; }
            set
            {
                obj.TickColor = value;
                RaisePropertyChanged("TickColor");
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
        /// Value, MinValue and MaxValue are set independently with no ordering check between them.
        /// Any order of assignment is accepted, and MinValue above MaxValue or Value outside them
        /// is not rejected here.
        /// </summary>
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Design")]
        public double Value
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
        public double MinValue
        {
            get { return obj.MinValue; }
            set
            {
                obj.MinValue = value;
                RaisePropertyChanged("MinValue");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Design")]
        public double MaxValue
        {
            get { return obj.MaxValue; }
            set
            {
                obj.MaxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// SnapInterval and TickInterval are ints forwarded as given, and a 0 from the spinner's
        /// minimum is passed through too.
        /// </summary>
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Design")]
        public int SnapInterval
        {
            get { return obj.SnapInterval; }
            set
            {
                obj.SnapInterval = value;
                RaisePropertyChanged("SnapInterval");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Design")]
        public int TickInterval
        {
            get { return obj.TickInterval; }
            set
            {
                obj.TickInterval = value;
                RaisePropertyChanged("TickInterval");
            }
        }

        /// <summary>
        /// X and Y go to the slider unchanged.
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

        [Category("Layout")]
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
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
                // Any width below 1 becomes 1, so 0 or -5 turns into 1. Because the check is on a
                // double, 0.5 also becomes 1.
                if (value < 1) value = 1;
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
                // Height applies the same floor of 1 as Width.
                if (value < 1) value = 1;
                obj.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// Traces the property name to the debug output, then raises PropertyChanged only when a
        /// handler is attached. Setters call it last, so handlers see the stored value.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideSliderSettings.RaisePropertyChanged on " + property);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
