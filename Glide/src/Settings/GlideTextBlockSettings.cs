/*
 * Wraps one GlideTextBlock for a property editor, exposing its text, horizontal and vertical
 * alignment, background, font and layout. Each getter reads the control directly, and each setter
 * writes the value and then raises PropertyChanged with that property's name. Width and Height are
 * held at 10 or more, a lower floor than the 32 used by the button and text box settings.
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
    public class GlideTextBlockSettings : IGlideSettings
    {
        /// <summary>
        /// The only reference to the text block. All values live on the control, so changes made to
        /// it elsewhere show up in the getters.
        /// </summary>
        private readonly GlideTextBlock _obj;

        public GlideTextBlockSettings(GlideTextBlock glideTextBlock)
        {
            _obj = glideTextBlock;
        }

        #region IGlideSettings Members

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

        /// <summary>
        /// Unlike Alpha in the other settings classes, this one has no Spinnable attribute, so the
        /// editor gets no step or range setup for it, and the setter forwards any int.
        /// </summary>
        [Category("Appearance")]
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

        [Category("Appearance")]
        public VerticalTextAlignment VerticalTextAlign
        {
            get { return _obj.VerticalTextAlign; }
            set
            {
                _obj.VerticalTextAlign = value;
                RaisePropertyChanged("VerticalTextAlign");
            }
        }


        /// <summary>
        /// BackColor is stored even while ShowBackColor is false. The two are set independently,
        /// and neither setter touches the other.
        /// </summary>
        [Category("Appearance")]
        public Color BackColor
        {
            get { return _obj.BackColor; }
            set
            {
                _obj.BackColor = value;
                RaisePropertyChanged("BackColor");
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
        public bool ShowBackColor
        {
            get { return _obj.ShowBackColor; }
            set
            {
                _obj.ShowBackColor = value;
                RaisePropertyChanged("ShowBackColor");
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
        /// The grid label is "Font", but the notification uses "GFont".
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
        /// The Spinnable attribute shapes only the editor; the setter does not clamp X.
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
                // The smallest allowed width is 10: 4 becomes 10, and 12 stays 12. Height below
                // uses the same floor.
                if (value < 10)
                    value = 10;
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
                if (value < 10)
                    value = 10;
                _obj.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        #endregion

        /// <summary>
        /// Runs after each write with this object as sender. The handler is copied to a local so
        /// that an unsubscribe between the check and the call cannot leave it null.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideTextBlockSettings.RaisePropertyChanged on " + property);
            var changed = PropertyChanged;
            if (changed != null) changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
