/*
 * Wraps a drop-down control so a property grid can edit its text, options, font and layout.
 * Getters read the control directly, and each setter writes to the control first and then calls
 * RaisePropertyChanged with its own property name. Width and Height are raised to minimums before
 * being stored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Glide.Helpers;
using static Glide.Helpers.GlideFonts;

namespace Glide.Settings
{
    public class GlideDropDownSettings : GlideStudioCore.Interface.IGlideSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// This control is held for the object's lifetime and every property works on it directly.
        /// Two settings objects over the same control therefore see each other's changes.
        /// </summary>
        private readonly Glide.Controls.GlideDropDown obj;

        public GlideDropDownSettings(Glide.Controls.GlideDropDown glideDropDown)
        {
            obj = glideDropDown;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Category("Appearance")]
        public string Text
        {
            get { return obj.Text; }
            set
            {
                obj.Text = value;
                RaisePropertyChanged("Text");
            }
        }

        /// <summary>
        /// Alpha is forwarded unchanged; the spinner's range limits grid input only.
        /// </summary>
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

        [Category("Design")]
        public List<GlideDropdownOption> Options
        {
            get { return obj.Options; }
            set
            {
                // Only assigning a whole list passes through this setter and raises the
                // notification. Adding or removing items on a list taken from the getter does not.
                obj.Options = value;
                RaisePropertyChanged("Options");
            }
        }

        [Category("Font")]
        public Color FontColor
        {
            get { return obj.FontColor; }
            set
            {
                obj.FontColor = value;
                RaisePropertyChanged("FontColor");
            }
        }

        /// <summary>
        /// The grid shows this as "Font", while the event is raised as "GFont", the property's
        /// name.
        /// </summary>
        [Category("Font")]
        [DisplayName("Font")]
        public GlideFont GFont
        {
            get { return obj.GFont; }
            set
            {
                obj.GFont = value;
                RaisePropertyChanged("GFont");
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

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public double Width
        {
            get { return obj.Width; }
            set
            {
                // Keeps the width at 64 or more, so 40 becomes 64 and is what the grid shows after
                // the notification.
                if (value < 64) value = 64;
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
                // Same floor pattern as Width, with 32: 31.5 becomes 32 and 32 stays.
                if (value < 32) value = 32;
                obj.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// Logs a debug line naming the property, then raises PropertyChanged when any handler is
        /// attached.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideDropDownSettings.RaisePropertyChanged on " + property);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
