using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GlideStudioCore.Interface;
using Glide.Settings;
using GlideStudioCore;
using Control = GlideStudioCore.Control;

namespace Glide.Controls
{
    /// <summary>
    /// Image element for a screen. Draws a translucent gray placeholder and, if the file exists,
    /// the image on top. Its minimum size is 1 x 1.
    /// </summary>
    public class GlideImage : Control, IGlideControl
    {
        public UIElementCollection UiElementCollection { get; set; }

        /// <summary>
        /// Store sizing data
        /// </summary>
        private Point sizeRef;

        /// <summary>
        /// Store the file name and path
        /// </summary>
        private string file;

        /// <summary>
        /// The image alpha value
        /// </summary>
        private int alpha;

        /// <summary>
        /// Initializes a new instance of the <see cref="GlideImage"/> class.
        /// </summary>
        public GlideImage()
        {
            this.file = string.Empty;
            this.alpha = 255;

            this.InToolBox = true;

            this.AllowDrop = true;
            this.Focusable = true;

            this.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Colors.Transparent));

            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;

            this.Name = "GlideImage";
            
            this.X = 0;
            this.Y = 0;
            this.Width = 32;
            this.Height = 32;

            this.InToolBox = true;

            this.GlideSettings = new GlideImageSettings(this);

            this.SizeChanged += GlideImageSizeChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlideImage"/> class.
        /// </summary>
        /// <param name="glideImage">The glide image.</param>
        public GlideImage(GlideImage glideImage)
        {
            this.file = glideImage.File;
            this.alpha = glideImage.Alpha;

            this.sizeRef = glideImage.sizeRef;

            this.InToolBox = glideImage.InToolBox;

            this.AllowDrop = glideImage.AllowDrop;

            this.HorizontalAlignment = glideImage.HorizontalAlignment;
            this.VerticalAlignment = glideImage.VerticalAlignment;

            this.SetValue(Panel.BackgroundProperty, glideImage.GetValue(Panel.BackgroundProperty));

            this.SizeH = glideImage.SizeH;
            this.SizeV = glideImage.SizeV;
            this.Move = glideImage.Move;

            this.X = glideImage.X;
            this.Y = glideImage.Y;

            this.Width = glideImage.Width;
            this.Height = glideImage.Height;

            this.Name = glideImage.Name;

            this.InToolBox = glideImage.InToolBox;

            this.GlideSettings = new GlideImageSettings(this);

            this.SizeChanged += GlideImageSizeChanged;
        }

        /// <summary>
        /// Gets or sets the file
        /// </summary>
        /// <value>
        /// The file.
        /// </value>
        public string File
        {
            get
            {
                return file;
            }
            set
            {
                file = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this element can contain children.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this element can contain children; otherwise, <c>false</c>.
        /// </value>
        public bool IsContainer
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the alpha of the image.
        /// </summary>
        /// <value>
        /// The alpha.
        /// </value>
        public int Alpha
        {
            get
            {
                return alpha;
            }
            set
            {
                // Alpha outside 0..255 is ignored without an error. The value is only used for the
                // gray placeholder, not for the image.
                if (value <= 255 && value >= 0)
                {
                    alpha = value;
                    InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Handle size change
        /// </summary>
        protected void GlideImageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A minimum of 1 keeps Width - 1 in OnRender from going below zero; the sizes that
            // subtract more are kept at 0 there.
            if (e.NewSize.Height < 1)
            {
                Height = 1;
            }
            if (e.NewSize.Width < 1)
            {
                Width = 1;
            }
        }

        /// <summary>
        /// Resize the control or start dragging it when the mouse moves
        /// </summary>
        /// <param name="e">The mouse event args</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            {
                SetCursor();

                if (SizeH || SizeV)
                {
                    if (e.LeftButton != MouseButtonState.Pressed)
                        return;

                    if (SizeH)
                        Width = Width + (e.GetPosition(this).X - sizeRef.X);
                    if (SizeV)
                        Height = Height + (e.GetPosition(this).Y - sizeRef.Y);
                }
                else if (Move)
                {
                    var dataObj = new DataObject();
                    dataObj.SetData("Object", this);

                    // A toolbox entry offers only Copy, while a placed image offers only Move and
                    // needs the left button held.
                    if (InToolBox)
                    {
                        DragDrop.DoDragDrop(this, dataObj, DragDropEffects.Copy);
                    }
                    else
                    {
                        if (e.LeftButton == MouseButtonState.Pressed)
                        {
                            DragDrop.DoDragDrop(this, dataObj, DragDropEffects.Move);
                        }
                    }
                    Move = false;
                    return;
                }
                this.sizeRef.X = e.GetPosition(this).X;
                this.sizeRef.Y = e.GetPosition(this).Y;
                base.OnMouseMove(e);
            }
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system. The rendering instructions for this element are not used directly when this method is invoked, and are instead preserved for later asynchronous use by layout and drawing.
        /// </summary>
        /// <param name="dc">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        ///
        protected override void OnRender(DrawingContext dc)
        {
            // The alpha cast to byte is valid because the setter keeps alpha within 0..255.
            Brush brush = new SolidColorBrush(Color.FromArgb((byte)alpha, 128, 128, 128));

            // Draw the background
            dc.DrawRectangle(brush, null, new Rect(0, 0, Width - 1, Math.Max(0, Height - 2)));

            // If we have something to draw, draw it!
            if (System.IO.File.Exists(File))
            {
                // The image is reloaded from disk on every render. The file must be an absolute
                // path, or the Uri constructor throws.
                BitmapImage image = new BitmapImage(new Uri(File, UriKind.Absolute));
                
                dc.DrawImage(image, new Rect(new Point(0, 0), new Size(Width - 1, Math.Max(0, Height - 2))));
            }

            if (IsSelected)
            {
                dc.DrawRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1),new Rect(0, 0, Width - 1, Height - 1));
                dc.DrawRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1), new Rect(1, 1, Math.Max(0, Width - 3), Math.Max(0, Height - 3)));
            }

            base.OnRender(dc);
        }
    }
}
