/*
 * Exposes a data grid control's settings as properties for a property grid, where the Category
 * attributes group them under Appearance, Design, Font and Layout. No value is cached here: each
 * getter reads the wrapped control, and each setter writes to the control and then calls
 * RaisePropertyChanged with the property's own name. Bound views re-read the property after that
 * event, so they see whatever the control now holds. Width raises small values to a floor before
 * storing them.
 */
using System.ComponentModel;

namespace Glide.Settings
{
    public class GlideDataGridSettings : GlideStudioCore.Interface.IGlideSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// The one control this object reads and writes. It is set once by the constructor and
        /// never replaced, so every property reflects that control's current state.
        /// </summary>
        private readonly Glide.Controls.GlideDataGrid obj;

        /// <summary>
        /// Stores the control without a null check; with null, the first property get or set throws
        /// NullReferenceException.
        /// </summary>
        public GlideDataGridSettings(Glide.Controls.GlideDataGrid glideDataGrid)
        {
            obj = glideDataGrid;
        }

        /// <summary>
        /// Raised by RaisePropertyChanged after each setter has written to the control, so handlers
        /// that read the property back get the control's new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Alpha has no setter, so it can be read here but not changed, and it never raises
        /// PropertyChanged.
        /// </summary>
        [Category("Appearance")]
        public int Alpha
        {
            get { return obj.Alpha; }
        }

        /// <summary>
        /// Spinnable gives the grid a spinner stepping by 1 or 10 within 0 to int.MaxValue. The
        /// same attribute recurs on the other numeric properties.
        /// </summary>
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Appearance")]
        public int RowCount
        {
            get { return obj.RowCount; }
            set
            {
                // The row count goes to the control as given, with no floor here, unlike Width.
                obj.RowCount = value;
                RaisePropertyChanged("RowCount");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Appearance")]
        public int RowHeight
        {
            get { return obj.RowHeight; }
            set
            {
                obj.RowHeight = value;
                RaisePropertyChanged("RowHeight");
            }
        }

        /// <summary>
        /// Each color property below passes the picked System.Windows.Media.Color to the control
        /// unchanged and then notifies under its own name.
        /// </summary>
        [Category("Appearance")]
        public System.Windows.Media.Color HeadersBackColor
        {
            get { return obj.HeadersBackColor; }
            set
            {
                obj.HeadersBackColor = value;
                RaisePropertyChanged("HeadersBackColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color HeadersFontColor
        {
            get { return obj.HeadersFontColor; }
            set
            {
                obj.HeadersFontColor = value;
                RaisePropertyChanged("HeadersFontColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color ItemsBackColor
        {
            get { return obj.ItemsBackColor; }
            set
            {
                obj.ItemsBackColor = value;
                RaisePropertyChanged("ItemsBackColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color ItemsAltBackColor
        {
            get { return obj.ItemsAltBackColor; }
            set
            {
                obj.ItemsAltBackColor = value;
                RaisePropertyChanged("ItemsAltBackColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color ItemsFontColor
        {
            get { return obj.ItemsFontColor; }
            set
            {
                obj.ItemsFontColor = value;
                RaisePropertyChanged("ItemsFontColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color SelectedItemBackColor
        {
            get { return obj.SelectedItemBackColor; }
            set
            {
                obj.SelectedItemBackColor = value;
                RaisePropertyChanged("SelectedItemBackColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color SelectedItemFontColor
        {
            get { return obj.SelectedItemFontColor; }
            set
            {
                obj.SelectedItemFontColor = value;
                RaisePropertyChanged("SelectedItemFontColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color GridColor
        {
            get { return obj.GridColor; }
            set
            {
                obj.GridColor = value;
                RaisePropertyChanged("GridColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color ScrollbarBackColor
        {
            get { return obj.ScrollbarBackColor; }
            set
            {
                obj.ScrollbarBackColor = value;
                RaisePropertyChanged("ScrollbarBackColor");
            }
        }

        [Category("Appearance")]
        public System.Windows.Media.Color ScrollbarScrubberColor
        {
            get { return obj.ScrollbarScrubberColor; }
            set
            {
                obj.ScrollbarScrubberColor = value;
                RaisePropertyChanged("ScrollbarScrubberColor");
            }
        }

        /// <summary>
        /// The name string is forwarded without checks, so empty or duplicate names are not caught
        /// here.
        /// </summary>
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
        /// Each flag in this group is a plain pass-through: it writes the bool to the control and
        /// raises the matching notification.
        /// </summary>
        [Category("Design")]
        public bool Draggable
        {
            get { return obj.Draggable; }
            set
            {
                obj.Draggable = value;
                RaisePropertyChanged("Draggable");
            }
        }

        [Category("Design")]
        public bool TappableCells
        {
            get { return obj.TappableCells; }
            set
            {
                obj.TappableCells = value;
                RaisePropertyChanged("TappableCells");
            }
        }

        [Category("Design")]
        public bool SortableHeaders
        {
            get { return obj.SortableHeaders; }
            set
            {
                obj.SortableHeaders = value;
                RaisePropertyChanged("SortableHeaders");
            }
        }

        [Category("Design")]
        public bool ShowHeaders
        {
            get { return obj.ShowHeaders; }
            set
            {
                obj.ShowHeaders = value;
                RaisePropertyChanged("ShowHeaders");
            }
        }

        [Category("Design")]
        public bool ShowScrollbar
        {
            get { return obj.ShowScrollbar; }
            set
            {
                obj.ShowScrollbar = value;
                RaisePropertyChanged("ShowScrollbar");
            }
        }

        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Design")]
        public int ScrollbarWidth
        {
            get { return obj.ScrollbarWidth; }
            set
            {
                obj.ScrollbarWidth = value;
                RaisePropertyChanged("ScrollbarWidth");
            }
        }

        /// <summary>
        /// The grid labels this property "Font", while the notification below names the property
        /// itself, "GFont".
        /// </summary>
        [Category("Font")]
        [DisplayName("Font")]
        public Glide.Helpers.GlideFonts.GlideFont GFont
        {
            get { return obj.GFont; }
            set
            {
                obj.GFont = value;
                RaisePropertyChanged("GFont");
            }
        }

        /// <summary>
        /// Position values go to the control unchanged. The spinner's 0 minimum limits only grid
        /// input, not code that sets X directly.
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

        [Category("Layout")]
        [PropertyTools.DataAnnotations.Spinnable(1, 10, 0, int.MaxValue)]
        public double Width
        {
            get { return obj.Width; }
            set
            {
                // Floors the width at 50 before storing it. For example, 20 becomes 50 while 120
                // passes through, and the notification then makes the grid show 50 instead of the
                // typed 20.
                if (value < 50) value = 50;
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
                obj.Height = 90;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// Every setter calls this. It writes a debug trace, then raises PropertyChanged with the
        /// given name only if a handler is attached. The name must match a property name exactly
        /// for bound views to refresh that property.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            // Debug.WriteLine is conditional on DEBUG, so this trace is absent from release
            // builds.
            System.Diagnostics.Debug.WriteLine("GlideDataGridSettings.RaisePropertyChanged on " + property);
            // With no subscribers the event field is null, so this check avoids a
            // NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
