using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GlideStudioCore.Interface;
using Glide.Settings;
using GlideStudioCore;
using Control = GlideStudioCore.Control;

namespace Glide.Controls
{
    /// <summary>
    /// Screen container. Holds child elements and draws a back color with a border. Its minimum
    /// size is 320 x 240.
    /// </summary>
    public class GlideWindow : Control, IGlideControl
    {

        #region Private Global Variables

        /// <summary>
        /// Store sizing data
        /// </summary>
        private readonly bool sizeV = false, sizeH = false;

        /// <summary>
        /// Store sizing data
        /// </summary>
        private Point sizeRef;

        /// <summary>
        /// The color of the back of the window.
        /// </summary>
        private Color backColor;

        /// <summary>
        /// The color of the border of the window.
        /// </summary>
        private Color borderColor;

        #endregion

        /// <summary>
        /// Exposes the base class Children, so there is no setter and no separate collection.
        /// </summary>
        public UIElementCollection UiElementCollection
        {
            get { return Children; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this element can contain children.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this element can contain children; otherwise, <c>false</c>.
        /// </value>
        public bool IsContainer { get; private set; }

        /// <summary>
        /// Gets or sets the screen file.
        /// </summary>
        /// <value>
        /// The screen file.
        /// </value>
        public string File { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlideWindow"/> class.
        /// </summary>
        public GlideWindow()
        {
            this.backColor = Colors.White;
            this.borderColor = Colors.Orange;

            // Both are true, so the window accepts drops and acts as the parent for dropped
            // elements.
            this.IsContainer = this.AllowDrop = true;
            this.Focusable = true;

            this.Width = 320;
            this.Height = 240;

            this.X = 0;
            this.Y = 0;

            this.Name = "GlideWindow";

            this.GlideSettings = new GlideWindowSettings(this);

            this.SizeChanged += GlideWindowSizeChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlideWindow"/> class.
        /// </summary>
        /// <param name="glideWindow">The glide window.</param>
        public GlideWindow(GlideWindow glideWindow)
        {
            this.backColor = glideWindow.backColor;
            this.borderColor = glideWindow.borderColor;

            this.sizeH = glideWindow.sizeH;
            this.sizeV = glideWindow.sizeV;

            this.sizeRef = glideWindow.sizeRef;

            this.IsContainer = glideWindow.IsContainer;

            this.AllowDrop = glideWindow.AllowDrop;
            this.Focusable = glideWindow.Focusable;

            this.Width = glideWindow.Width;
            this.Height = glideWindow.Height;

            this.X = glideWindow.X;
            this.Y = glideWindow.Y;

            this.Name = glideWindow.Name;

            // Unlike the other copy constructors, this one creates fresh settings bound to the
            // copy and subscribes the size clamp.
            this.GlideSettings = new GlideWindowSettings(this);

            this.SizeChanged += GlideWindowSizeChanged;
        }

        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>
        /// The color of the back.
        /// </value>
        public Color BackColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                this.backColor = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>
        /// The color of the border.
        /// </value>
        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
                InvalidateVisual();
            }
        }
        
        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system. 
        /// The rendering instructions for this element are not used directly when this method is invoked, and are instead 
        /// preserved for later asynchronous use by layout and drawing.
        /// </summary>
        /// <param name="dc">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        protected override void OnRender(DrawingContext dc)
        {
            // Draw the window background
            dc.DrawRectangle(new SolidColorBrush(this.backColor), null, new Rect(0, 0, Width, Height));

            // Draw the window border
            dc.DrawRectangle(null, new Pen(new SolidColorBrush(this.borderColor), 1), new Rect(0, 0, Width - 1, Height - 1));

            base.OnRender(dc);
        }

        /// <summary>
        /// Resize the window when the mouse moves
        /// </summary>
        /// <param name="e">The mouse event args</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (sizeH || sizeV)
            {
                if (sizeH)
                    Width = Width + (e.GetPosition(this).X - sizeRef.X);
                if (sizeV)
                    Height = Height + (e.GetPosition(this).Y - sizeRef.Y);
            }

            // The pointer position is recorded on every move, so any resize would use the change
            // since the previous event.
            this.sizeRef = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Handle size change
        /// </summary>
        private void GlideWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The height check is tested first, and else-if means only one dimension is corrected
            // per event. Setting it raises SizeChanged again, and the next pass fixes the width.
            if (e.NewSize.Height < 240)
            {
                Height = 240;
            }
            else if (e.NewSize.Width < 320)
            {
                Width = 320;
            }
        }
    }
}
