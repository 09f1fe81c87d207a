/*
 * Draws a fixed 32 by 32 checkbox on the designer surface and lets the user drag it from the
 * toolbox or move it once placed. The Checked and Alpha setters store their value and call
 * InvalidateVisual. OnRender then picks the on or off resource bitmap, resamples it to fit the
 * control and draws it under an optional opacity layer, with an orange outline when IsSelected.
 * OnMouseMove grows the size by the pointer delta, starts a drag that carries the control under
 * the key "Object", or records the pointer as the next resize baseline. The size handler resets
 * any other size to 32.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using GlideStudioCore.Interface;
using Glide.Helpers;
using GlideDesignerCore.Helpers;
using Glide.Settings;
using System.Drawing;
using System.Drawing.Drawing2D;
using Glide.Properties;
using System.Windows.Ink;
using System.Windows.Xps.Packaging;
using GlideStudioCore;
using Control = GlideStudioCore.Control;

namespace Glide.Controls
{
    public class GlideCheckBox : Control, IGlideControl
    {
        /// <summary>
        /// Holds the on image at index 0 and the off image at index 1, filled once in the default
        /// constructor and shared by copies.
        /// </summary>
        readonly ImageSource[] checkboxImages;
        /// <summary>
        /// Pointer position, in control coordinates, from the last mouse move that did not return
        /// early; each resize step adds the offset from it.
        /// </summary>
        private System.Windows.Point sizeRef;
        /// <summary>
        /// Opacity from 0 to 255; at 255 OnRender pushes no opacity layer at all.
        /// </summary>
        private int alpha;
        private bool _checked;

        public GlideCheckBox()
        {
            alpha = 255;

            // The order of this array fixes the index meaning in checkboxImages: CheckBox_On
            // first, CheckBox_Off second.
            Bitmap[] btmpArr = { Glide.Properties.Resources.CheckBox_On, Glide.Properties.Resources.CheckBox_Off };
            checkboxImages = new ImageSource[btmpArr.Length];
            var i = 0;
            foreach (var btmp in btmpArr)
            {
                checkboxImages[i] = btmp.ToBitmapImage();
                i++;
            }

            //DROPPABLE 
            AllowDrop = true;

            //FOCUSABLE
            Focusable = true;

            //ADDING DEFAULT VALUES
            this.SetValue(Control.BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            Name = "GlideCheckBox";
            X = 0;
            Y = 0;
            Width = 32;
            Height = 32;
            InToolBox = true;
            // Each control gets its own settings object, which the explicit
            // IGlideControl.GlideSettings at the end returns.
            GlideSettings = new GlideCheckBoxSettings(this);
            this.SizeChanged += GlideCheckBoxSizeChanged;
        }
        /// <summary>
        /// Copy constructor. The image array is shared by reference with the source rather than
        /// duplicated; the copy gets settings of its own.
        /// </summary>
        public GlideCheckBox(GlideCheckBox glideCheckbox)
        {
            //Assign Basic Attributes
            this.alpha = glideCheckbox.Alpha;
            this._checked = glideCheckbox.Checked;
            this.sizeRef = glideCheckbox.sizeRef;

            //Images
            checkboxImages = glideCheckbox.checkboxImages;


            //Assign Base Attributes
            this.InToolBox = glideCheckbox.InToolBox;
            this.AllowDrop = glideCheckbox.AllowDrop;
            this.HorizontalAlignment = glideCheckbox.HorizontalAlignment;
            this.VerticalAlignment = glideCheckbox.VerticalAlignment;
            this.SetValue(Control.BackgroundProperty, glideCheckbox.GetValue(Control.BackgroundProperty));
            this.SizeH = glideCheckbox.SizeH;
            this.SizeV = glideCheckbox.SizeV;
            this.Move = glideCheckbox.Move;
            this.X = glideCheckbox.X;
            this.Y = glideCheckbox.Y;
            this.Width = glideCheckbox.Width;
            this.Height = glideCheckbox.Height;
            this.Name = glideCheckbox.Name;
            this.GlideSettings = new GlideCheckBoxSettings(this);
            this.SizeChanged += GlideCheckBoxSizeChanged;
        }

        public UIElementCollection UiElementCollection { get; set; }

        public string File { get; set; }

        public bool IsContainer
        {
            get { return false; }
        }

        public int Alpha
        {
            get { return alpha; }
            set
            {
                // Out-of-range values are dropped silently, so setting 300 or -1 keeps the
                // previous value and causes no redraw.
                if (value > 255 || value < 0)
                {
                    return;
                }
                alpha = value;
                this.InvalidateVisual();
            }
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                // Only the field changes here; OnRender reads it on the next pass to choose the on
                // or off bitmap.
                _checked = value;
                this.InvalidateVisual();
            }
        }

        protected void GlideCheckBoxSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any size other than exactly 32 is reset, so the control stays 32 by 32 even after
            // OnMouseMove adds a resize delta; the next SizeChanged then finds 32 and changes
            // nothing.
            if (Math.Abs(e.NewSize.Height - 32) > 0)
            {
                Height = 32;
            }
            if (Math.Abs(e.NewSize.Width - 32) > 0)
            {
                Width = 32;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetCursor();
            if (SizeH || SizeV)
            {
                // Resizing happens only while the left button is held; with it released the method
                // returns before sizeRef is updated.
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }

                if (SizeH)
                {
                    // Adds the horizontal distance moved since the last event: with sizeRef.X at
                    // 50 and the pointer at 54, Width grows by 4 and sizeRef.X becomes 54 further
                    // down.
                    Width += (e.GetPosition(this).X - sizeRef.X);
                }

                if (SizeV)
                {
                    Height += (e.GetPosition(this).Y - sizeRef.Y);
                }
            }
            else if (Move)
            {
                // A control still in the toolbox is offered for copying, and a placed control for
                // moving, but only while the left button is held. DoDragDrop blocks until the drag
                // ends, and Move is cleared afterwards either way.
                var data = new DataObject();
                // Drop targets read the control back from the data object under the key "Object".
                data.SetData("Object", this);

                // Move or Copy?
                if (InToolBox)
                {
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
                }
                else if (e.LeftButton == MouseButtonState.Pressed)
                {
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Move);
                }

                // Reset to default state
                Move = false;
                // Returning here skips the sizeRef update and base.OnMouseMove for this event.
                return;
            }

            // Set point for resizing
            sizeRef.X = e.GetPosition(this).X;
            // This line is also reached after a resize step, so the next step measures from this
            // position.
            sizeRef.Y = e.GetPosition(this).Y;

            base.OnMouseMove(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // The on or off bitmap is taken from the resources on each render and disposed once it
            // has been drawn.
            System.Drawing.Image PngImage = _checked ? Glide.Properties.Resources.CheckBox_On : Glide.Properties.Resources.CheckBox_Off;

            //get Opacity between 0 and 1
            if (alpha != 255)
            {
                // Scales alpha to the 0..1 range, so 128 gives about 0.502. The Pop below uses the
                // same test, which keeps the push and the pop paired.
                dc.PushOpacity(alpha / 255d);
            }

            int newWidth;
            int newHeight;
            int originalWidth = PngImage.Width;
            int originalHeight = PngImage.Height;


            float percentWidth = (float)Width / originalWidth;
            float percentHeight = (float)Height / originalHeight;
            // Takes the smaller ratio so the image fits both dimensions with its aspect kept. A 64
            // by 32 bitmap in a 32 by 32 control gives ratios 1 and 0.5, so percent is 0.5 and the
            // copy is 32 by 16.
            float percent = percentHeight < percentWidth ? percentHeight : percentWidth;
            newWidth = Convert.ToInt32(originalWidth * percent);
            newHeight = Convert.ToInt32(originalHeight * percent);

            System.Drawing.Image imageCopy = new Bitmap(newWidth, newHeight);

            using (Graphics g = Graphics.FromImage(imageCopy))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Resamples bicubically into a new bitmap of the scaled size before it is
                // converted for WPF.
                g.DrawImage(PngImage, 0, 0, newWidth, newHeight);
            }

            // The resampled image is drawn into the full Width by Height rectangle, so a result
            // that is not square is stretched to fill it.
            dc.DrawImage(imageCopy.ToBitmapImage(), new Rect(0, 0, Width, Height));
            imageCopy.Dispose();
            PngImage.Dispose();

            if (alpha != 255)
            {
                // Popping before the outline keeps the selection border fully opaque whatever
                // Alpha is.
                dc.Pop();
            }

            if (IsSelected)
            {
                // Draws two one-pixel orange rounded rectangles, the second inset by one pixel, to
                // form a two-pixel selection border inside the bounds.
                dc.DrawRoundedRectangle(null, new System.Windows.Media.Pen(new SolidColorBrush(Colors.Orange), 1), new Rect(0, 0, Width - 1, Height - 1), 3, 3);
                dc.DrawRoundedRectangle(null, new System.Windows.Media.Pen(new SolidColorBrush(Colors.Orange), 1), new Rect(1, 1, Width - 3, Height - 3), 3, 3);
            }
            base.OnRender(dc);
        }

        /// <summary>
        /// Explicit implementation that returns the settings object assigned in each constructor.
        /// </summary>
        IGlideSettings IGlideControl.GlideSettings => base.GlideSettings;
    }
}
