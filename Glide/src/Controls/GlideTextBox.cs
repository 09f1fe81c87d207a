/*
 * Draws a designer preview of a single-line text box: a white rounded box with a grey border and
 * the current text in a Droid Sans typeface. Each setter stores its value and calls
 * InvalidateVisual, so OnRender draws again with the current text, font, colour, alignment and
 * alpha. GFont derives the font size, family and typeface together from one enum value.
 * OnMouseMove resizes by pointer delta or starts a drag carrying the control under the key
 * "Object". The size handler keeps both dimensions at least 32.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GlideStudioCore.Interface;
using Glide.Helpers;
using GlideDesignerCore.Helpers;
using Glide.Settings;
using System.Windows.Ink;
using System.Windows.Xps.Packaging;
using GlideStudioCore;
using Control = GlideStudioCore.Control;

namespace Glide.Controls
{
    public class GlideTextBox : Control, IGlideControl
    {
        /// <summary>
        /// Pointer position from the last mouse move that did not return early; each resize step
        /// adds the offset from it.
        /// </summary>
        private Point sizeRef;
        private Typeface typeface;
        private FontFamily fontFamily;
        /// <summary>
        /// gfont, fontSize, fontFamily and typeface are written only together, by the GFont setter.
        /// </summary>
        private GlideFonts.GlideFont gfont;
        private int fontSize;
        private string text;
        private int alpha;
        /// <summary>
        /// Designer alignment; OnRender maps Left and Right to the WPF values and any other value
        /// to Center.
        /// </summary>
        Glide.Helpers.GlideAlignment.TextAlignment textAlign;
        private Color fontColor;

        public GlideTextBox()
        {
            // Assigns the field directly, so no redraw is requested during construction.
            text = "GlideTextBox1";
            this.alpha = 255;
            this.fontColor = Colors.Black;
            // Assigning through the property fills fontSize, fontFamily and typeface before the
            // first render.
            GFont = GlideFonts.GlideFont.Droid12;

            //DROPPABLE
            AllowDrop = true;

            //FOCUSABLE
            Focusable = true;

            //ADDING DEFAULT VALUES
            SetValue(BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            Name = "GlideTextBox";
            X = 0;
            Y = 0;
            Width = 80;
            Height = 32;
            InToolBox = true;
            GlideSettings = new GlideTextBoxSettings(this);
            SizeChanged += GlideTextBoxSizeChanged;
        }

        /// <summary>
        /// Copy constructor. The copy gets a settings object of its own.
        /// </summary>
        public GlideTextBox(GlideTextBox glideTextBox)
        {
            //Assign Basic Attributes
            this.sizeRef = glideTextBox.sizeRef;
            this.text = glideTextBox.Text;
            this.alpha = glideTextBox.Alpha;
            this.fontColor = glideTextBox.FontColor;
            this.textAlign = glideTextBox.TextAlign;
            // Assigning through the property makes the copy build its own Typeface from the enum
            // instead of taking the source's fields.
            GFont = glideTextBox.GFont;

            //Assign Base Attributes
            this.AllowDrop = glideTextBox.AllowDrop;
            this.HorizontalAlignment = glideTextBox.HorizontalAlignment;
            this.VerticalAlignment = glideTextBox.VerticalAlignment;
            this.SetValue(Control.BackgroundProperty, glideTextBox.GetValue(Control.BackgroundProperty));
            this.SizeH = glideTextBox.SizeH;
            this.SizeV = glideTextBox.SizeV;
            this.Move = glideTextBox.Move;
            this.X = glideTextBox.X;
            this.Y = glideTextBox.Y;
            this.Width = glideTextBox.Width;
            this.Height = glideTextBox.Height;
            this.Name = glideTextBox.Name;
            this.InToolBox = glideTextBox.InToolBox;
            this.GlideSettings = new GlideTextBoxSettings(this);
            SizeChanged += GlideTextBoxSizeChanged;
        }

        public UIElementCollection UiElementCollection { get; set; }

        public string File { get; set; }

        public bool IsContainer
        {
            get { return false; }
        }

        public string Text
        {
            get { return text; }
            set
            {
                // Text is drawn as it is, with no masking, on the next render.
                this.text = value;
                this.InvalidateVisual();
            }
        }

        public int Alpha
        {
            get { return alpha; }
            set
            {
                // Values outside 0..255 are ignored without a redraw, which keeps the byte casts
                // in OnRender from wrapping.
                if (value > 255 || value < 0)
                {
                    return;
                }
                alpha = value;
                this.InvalidateVisual();
            }
        }

        public Glide.Helpers.GlideAlignment.TextAlignment TextAlign
        {
            get { return textAlign; }
            set
            {
                this.textAlign = value;
                this.InvalidateVisual();
            }
        }

        public Color FontColor
        {
            get { return fontColor; }
            set
            {
                fontColor = value;
                this.InvalidateVisual();
            }
        }

        public GlideFonts.GlideFont GFont
        {
            get { return gfont; }
            set
            {
                gfont = value;
                // The enum's numeric value serves as the point size for DroidSans and as the
                // height used to centre the text vertically.
                fontSize = (int)value;
                fontFamily = GlideFonts.DroidSans((int)value);
                typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                this.InvalidateVisual();
            }
        }

        protected void GlideTextBoxSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only a minimum is enforced: a height of 20 becomes 32, while a width of 120 is kept.
            if (e.NewSize.Height < 32)
            {
                Height = 32;
            }
            if (e.NewSize.Width < 32)
            {
                Width = 32;
            }
        }

        /// <summary>
        /// sizeRef is refreshed after every move that does not return early, so a resize adds the
        /// pointer's offset from the last position.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetCursor();
            if (SizeH || SizeV)
            {
                // With the button up the method returns before sizeRef is updated, so the baseline
                // stays at the last recorded position.
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }

                if (SizeH)
                {
                    // With sizeRef.X at 40 and the pointer at 46, Width grows by 6, and sizeRef.X
                    // then becomes 46 further down.
                    Width += (e.GetPosition(this).X - sizeRef.X);
                }

                if (SizeV)
                {
                    Height += (e.GetPosition(this).Y - sizeRef.Y);
                }
            }
            else if (Move)
            {
                // Both branches allow Copy or Move, and the drop target decides which happens. A
                // placed control starts a drag only with the left button held.
                if (InToolBox)
                {
                    var data = new DataObject();
                    data.SetData("Object", this);
                    // DoDragDrop blocks until the drag ends, so Move is cleared only after the
                    // drop has been handled.
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
                }
                else if (e.LeftButton == MouseButtonState.Pressed)
                {
                    var data = new DataObject();
                    data.SetData("Object", this);
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
                }

                Move = false;
                // Returning here skips the sizeRef update and the base handler for this event.
                return;
            }

            // Set point for resizing
            sizeRef.X = e.GetPosition(this).X;
            sizeRef.Y = e.GetPosition(this).Y;

            base.OnMouseMove(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Both brushes use alpha as their colour alpha, so Alpha fades the fill and the grey
            // border, while the text brush uses FontColor as it is.
            var brush = new SolidColorBrush(Color.FromArgb((byte)alpha, 128, 128, 128));
            var backGroundBrush = new SolidColorBrush(Color.FromArgb((byte)alpha, 255, 255, 255));

            var pen = new Pen(brush, 1.0);
            // The fill covers the full bounds. The border rectangle is one pixel smaller, so its
            // right and bottom edges stay inside the control.
            dc.DrawRoundedRectangle(backGroundBrush, null, new Rect(0, 0, Width, Height), 3, 3);
            dc.DrawRoundedRectangle(null, pen, new Rect(0, 0, Width - 1, Height - 1), 3, 3);



            // Center stays as the default for any value other than Left or Right.
            var align = TextAlignment.Center;
            switch (textAlign)
            {
                case Glide.Helpers.GlideAlignment.TextAlignment.Left:
                    align = System.Windows.TextAlignment.Left;
                    break;
                case Glide.Helpers.GlideAlignment.TextAlignment.Right:
                    align = System.Windows.TextAlignment.Right;
                    break;
            }

            // Five pixels of padding on each side plus 6 for the border make MaxTextWidth Width
            // minus 16, so 64 for the default 80 and 16 at the 32 minimum. MaxTextHeight is Height
            // minus 6. The text starts at x = 8 and y = (Height - fontSize) / 2.
            var offset = 5;

            // Center the text vertically the textbox
            FormattedText tbox = new FormattedText(
                Text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, (int)gfont, new SolidColorBrush(FontColor))
            {
                TextAlignment = align,
                MaxTextWidth = Width - offset * 2 - 6,
                MaxTextHeight = Height - 6,
                Trimming = TextTrimming.None
            };
            //move it down and right because of the border + its padding
            dc.DrawText(tbox, new Point(3 + offset, (Height - fontSize) / 2));



            // The orange selection border is drawn last, on top of the text, and is not faded by
            // Alpha.
            if (IsSelected)
            {
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1), new Rect(0, 0, Width - 1, Height - 1), 3, 3);
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1), new Rect(1, 1, Width - 3, Height - 3), 3, 3);
            }

            base.OnRender(dc);
        }

        /// <summary>
        /// Explicit implementation that returns the settings object assigned in each constructor.
        /// </summary>
        IGlideSettings IGlideControl.GlideSettings => base.GlideSettings;
    }
}
