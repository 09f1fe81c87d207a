/*
 * Draws a designer preview of a password field: a white rounded box with a grey border and the
 * text shown only as asterisks, one per character. The Text setter rebuilds the masked string. The
 * other setters store their value and call InvalidateVisual, so OnRender draws again with the
 * current font, colour, alignment and alpha. GFont derives the font size, family and typeface from
 * a single enum value. OnMouseMove handles resizing by pointer delta and starting a drag, and the
 * size handler keeps both dimensions at least 32.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GlideStudioCore.Interface;
using Glide.Helpers;
using GlideDesignerCore.Helpers;
using Glide.Settings;
using System.Globalization;
using System.Windows.Ink;
using System.Windows.Xps.Packaging;
using GlideStudioCore;
using Control = GlideStudioCore.Control;

namespace Glide.Controls
{
    public class GlidePasswordBox : Control, IGlideControl
    {
        private int alpha;
        /// <summary>
        /// Designer alignment; OnRender maps Left and Right to the WPF values and any other value
        /// to Center.
        /// </summary>
        Glide.Helpers.GlideAlignment.TextAlignment textAlign;
        /// <summary>
        /// Resize baseline: the pointer position from the last mouse move that did not return
        /// early.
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
        /// <summary>
        /// Asterisk string of the same length as text; OnRender draws this and never draws text
        /// itself.
        /// </summary>
        private string masked;
        private Color fontColor;

        public GlidePasswordBox()
        {
            this.text = "Password";
            // masked starts as null, and appending to a null string treats it as empty, so the
            // eight characters of "Password" give "********".
            for (int i = 0; i < text.Length; i++)
            {
                masked += "*";
            }
            alpha = 255;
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
            Name = "GlidePasswordBox";
            X = 0;
            Y = 0;
            Width = 80;
            Height = 32;
            InToolBox = true;
            GlideSettings = new GlidePasswordBoxSettings(this);
            SizeChanged += GlidePasswordBoxSizeChanged;
        }
        /// <summary>
        /// Copy constructor. Text is assigned to the field directly, so masked is copied as well
        /// rather than rebuilt. The copy gets a settings object of its own.
        /// </summary>
        public GlidePasswordBox(GlidePasswordBox glidePasswordBox)
        {
            //Assign Basic Attributes
            this.sizeRef = glidePasswordBox.sizeRef;
            text = glidePasswordBox.Text;
            this.masked = glidePasswordBox.masked;
            this.alpha = glidePasswordBox.Alpha;
            this.fontColor = glidePasswordBox.FontColor;
            this.textAlign = glidePasswordBox.TextAlign;
            // Assigning through the property makes the copy build its own Typeface from the enum
            // instead of taking the source's fields.
            GFont = glidePasswordBox.GFont;


            //Assign Base Attributes
            this.AllowDrop = glidePasswordBox.AllowDrop;
            this.HorizontalAlignment = glidePasswordBox.HorizontalAlignment;
            this.VerticalAlignment = glidePasswordBox.VerticalAlignment;
            this.SetValue(Control.BackgroundProperty, glidePasswordBox.GetValue(Control.BackgroundProperty));
            this.SizeH = glidePasswordBox.SizeH;
            this.SizeV = glidePasswordBox.SizeV;
            this.Move = glidePasswordBox.Move;
            this.X = glidePasswordBox.X;
            this.Y = glidePasswordBox.Y;
            this.Width = glidePasswordBox.Width;
            this.Height = glidePasswordBox.Height;
            this.Name = glidePasswordBox.Name;
            this.InToolBox = glidePasswordBox.InToolBox;
            this.GlideSettings = new GlidePasswordBoxSettings(this);
            SizeChanged += GlidePasswordBoxSizeChanged;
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
                this.text = value;
                // Cleared first so the loop replaces the old mask; a value of "abc" leaves "***".
                // The value must not be null, since the loop reads its Length.
                masked = string.Empty;
                for (int i = 0; i < text.Length; i++)
                {
                    masked += "*";
                }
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
                // The enum's numeric value doubles as the point size passed to DroidSans and as
                // the height OnRender uses to centre the text vertically.
                fontSize = (int)value;
                fontFamily = GlideFonts.DroidSans((int)value);
                typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                this.InvalidateVisual();
            }
        }

        protected void GlidePasswordBoxSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only a minimum is enforced: a width of 20 becomes 32, while 100 stays 100.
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
        /// While resizing, width and height grow by the pointer's distance from sizeRef. sizeRef is
        /// updated on every move that does not return early, so it holds the last position.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetCursor();
            if (SizeH || SizeV)
            {
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }

                if (SizeH)
                {
                    Width += (e.GetPosition(this).X - sizeRef.X);
                }

                if (SizeV)
                {
                    Height += (e.GetPosition(this).Y - sizeRef.Y);
                }
            }
            else if (Move)
            {
                var data = new DataObject();
                // Drop targets read the control back from the data object under the key "Object".
                data.SetData("Object", this);

                // Move or Copy?
                if (InToolBox)
                {
                    // A toolbox item is offered as a copy, and a placed control as a move only
                    // while the left button is held. DoDragDrop blocks until the drag ends, after
                    // which Move is cleared.
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
                }
                else if (e.LeftButton == MouseButtonState.Pressed)
                {
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Move);
                }

                // Reset to default state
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
            // border, while the text brush takes FontColor as it is.
            var brush = new SolidColorBrush(Color.FromArgb((byte)alpha, 128, 128, 128));
            var backGroundBrush = new SolidColorBrush(Color.FromArgb((byte)alpha, 255, 255, 255));

            var pen = new Pen(brush, 1.0);
            // The fill covers the full bounds. The border rectangle is one pixel smaller, so its
            // right and bottom edges stay inside the control.
            dc.DrawRoundedRectangle(backGroundBrush, null, new Rect(0, 0, Width, Height), 3, 3);
            dc.DrawRoundedRectangle(null, pen, new Rect(0, 0, Width - 1, Height - 1), 3, 3);
            var align = TextAlignment.Center;

            // Center stays as the default for any value other than Left or Right.
            switch (textAlign)
            {
                case Glide.Helpers.GlideAlignment.TextAlignment.Left:
                    align = System.Windows.TextAlignment.Left;
                    break;
                case Glide.Helpers.GlideAlignment.TextAlignment.Right:
                    align = System.Windows.TextAlignment.Right;
                    break;
            }

            // Horizontal padding inside the border on each side.
            var offset = 5;

            // MaxTextWidth is Width minus 5 on each side and 6 for the border, so an 80-wide box
            // gives 64. At the 32 minimum kept by the size handler it is 16, and MaxTextHeight is
            // 26. The text is drawn at x = 8 and y = (Height - fontSize) / 2, so Height 32 with a
            // size of 12 gives 10.
            FormattedText tbox = new FormattedText(
                                    masked, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, (int)gfont, new SolidColorBrush(FontColor))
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
