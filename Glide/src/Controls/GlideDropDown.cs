/*
 * Draws a design-surface drop-down as a white rounded box with a gradient button strip on the
 * right and one line of text, and lets the user resize it or drag it as a whole. Each property
 * setter stores its value and calls InvalidateVisual, so OnRender repaints with it. The GFont
 * setter also rebuilds the font family and typeface that OnRender reads, so it has to run before
 * the first render. OnMouseMove keeps sizeRef at the last pointer position, so each resize step
 * adds only the change since the previous event. The SizeChanged handler keeps the control at
 * least 64 wide and 32 high.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Glide.Helpers;
using Glide.Settings;
using GlideStudioCore;
using GlideStudioCore.Interface;

namespace Glide.Controls
{
    public class GlideDropDown : GlideStudioCore.Control, IGlideControl
    {
        /// <summary>
        /// Pointer position inside the control at the previous mouse move that did not start a
        /// drag; resizing measures its width and height change from this point.
        /// </summary>
        Point sizeRef = new Point();
        Typeface typeface;
        FontFamily fontFamily;
        GlideFonts.GlideFont gfont;
        /// <summary>
        /// Numeric value of gfont, kept as an int so OnRender can centre the text vertically.
        /// </summary>
        int fontSize;
        string text;
        int alpha;
        Color fontColor;
        UIElementCollection iUiElementCollection;
        string _file;
        List<GlideDropdownOption> options;
       
        #region "IGlideControl"
        IGlideSettings IGlideControl.GlideSettings
        {
            get { return this.GlideSettings; }
        }

        public UIElementCollection UiElementCollection
        {
            get { return iUiElementCollection; }
            set { iUiElementCollection = value; }
        }
        public string File
        {
            get { return _file; }
            set { _file = value; }
        }
        public bool IsContainer
        {
            get { return false; }
        }
        #endregion

        #region "Get/Set"
        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                InvalidateVisual();
            }
        }

        public int Alpha
        {
            get { return this.alpha; }
            set
            {
                // Values outside 0 to 255 are ignored, so the byte casts in OnRender never wrap.
                if (value > 255 || value < 0)
                    return;
                this.alpha = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// The setter does not invalidate because OnRender never draws the options.
        /// </summary>
        public List<GlideDropdownOption> Options
        {
            get { return this.options; }
            set { this.options = value; }
        }

        public Color FontColor
        {
            get { return this.fontColor; }
            set
            {
                this.fontColor = value;
                InvalidateVisual();
            }
        }

        public GlideFonts.GlideFont GFont
        {
            get { return this.gfont; }
            set
            {
                this.gfont = value;
                // The enum's numeric value is used as the font size here and again in OnRender.
                this.fontSize = (int)value;

                this.fontFamily = GlideFonts.DroidSans((int)value);
                this.typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                
                InvalidateVisual();
            }
        }
        #endregion

        public GlideDropDown()
        {
            alpha = 0;
            this.text = "Select:";
            this.fontColor = Colors.Black;

            this.alpha = 255;
            // Set through the property rather than the field so that the typeface exists before
            // the first render.
            this.GFont = GlideFonts.GlideFont.Droid12;
            this.Options = new List<GlideDropdownOption>();

            this.Name = "GlideDropDown";
            this.AllowDrop = true;
            this.Focusable = true;
            this.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.X = 0;
            this.Y = 0;
            this.Width = 100;
            this.Height = 32;
            this.InToolBox = true;
            // Settings are created last and given this instance, so they see the defaults set
            // above.
            this.GlideSettings = new GlideDropDownSettings(this);
            SizeChanged += GlideDropDownSizeChanged;
        }

        /// <summary>
        /// Copy constructor; Options are shared with the source, while GFont runs its setter to
        /// rebuild the typeface.
        /// </summary>
        public GlideDropDown(GlideDropDown glideDropDown)
        {
            this.sizeRef = glideDropDown.sizeRef;
            this.Options = glideDropDown.Options;
            this.text = glideDropDown.Text;
            this.alpha = glideDropDown.alpha;
            this.fontColor = glideDropDown.FontColor;
            
            this.InToolBox = glideDropDown.InToolBox;
            this.GFont = glideDropDown.GFont;
            this.AllowDrop = glideDropDown.AllowDrop;
            this.HorizontalAlignment = glideDropDown.HorizontalAlignment;
            this.VerticalAlignment = glideDropDown.VerticalAlignment;
            this.SetValue(Panel.BackgroundProperty, glideDropDown.GetValue(Panel.BackgroundProperty));
            this.SizeH = glideDropDown.SizeH;
            this.SizeV = glideDropDown.SizeV;
            this.Move = glideDropDown.Move;
            this.X = glideDropDown.X;
            this.Y = glideDropDown.Y;
            this.Width = glideDropDown.Width;
            this.Height = glideDropDown.Height; 
            this.Name = glideDropDown.Name;
            this.GlideSettings = new GlideDropDownSettings(this);
            SizeChanged += GlideDropDownSizeChanged;
        }


        /// <summary>
        /// Enforces a minimum of 64 by 32; for example, a resize to 40 by 20 is reset to 64 by 32.
        /// The assignment raises SizeChanged again, and the new size passes both checks.
        /// </summary>
        protected void GlideDropDownSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Height < 32)
                Height = 32;
            if (e.NewSize.Width < 64)
                Width = 64;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetCursor();

            // Resizing happens only while the left button is held. Without the button the method
            // returns before sizeRef is updated.
            if (SizeH || SizeV)
            {
                if (e.LeftButton != MouseButtonState.Pressed)
                    return;
                // If sizeRef.X was 90 and the pointer is now at 95, Width grows from 100 to 105.
                // sizeRef is then moved to 95 below, so the next event adds only the new movement.
                if (SizeH)
                    this.Width = (this.Width + (e.GetPosition(this).X - this.sizeRef.X));
                if (SizeV)
                    this.Height = (this.Height + (e.GetPosition(this).Y - this.sizeRef.Y));
            }
            else if (Move)
            {
                DataObject dataObject  = new DataObject();
                dataObject.SetData("Object", this);

                // A toolbox item starts a Copy drag without checking the button, while a placed
                // control starts a Move drag only with the left button held.
                if (InToolBox)
                    DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy);
                else if(e.LeftButton == MouseButtonState.Pressed)
                    DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Move);

                // DoDragDrop blocks until the drop ends, so Move is cleared only after the drag
                // has finished.
                Move = false;
                return;
            }
            this.sizeRef.X = e.GetPosition(this).X;
            this.sizeRef.Y = e.GetPosition(this).Y;

            base.OnMouseMove(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Alpha applies only to the border stroke and the dark end of the gradient. The white
            // fill and the text stay opaque.
            Pen strokePen = new Pen(new SolidColorBrush(Color.FromArgb((byte)alpha, 153, 153, 153)), 1);
            Brush gradientBrush = new LinearGradientBrush(Colors.White, Color.FromArgb((byte)alpha, 210, 210, 210), 90);

            //border
            dc.DrawRoundedRectangle(null, strokePen, new Rect(0, 0, Width - 1, Height - 1), 3.0, 3.0);

            //background
            dc.DrawRectangle(new SolidColorBrush(Colors.White), null, new Rect(1, 1, Width - 2, Height - 2));
            // The 31-pixel button strip sits inside the border, and the divider line drawn next is
            // at Width - 33, just left of it.
            dc.DrawRectangle(gradientBrush, null, new Rect(Width - 32, 1, 31, Height - 2));
            dc.DrawLine(strokePen, new Point(Width - 33,0), new Point(Width - 33 , Height));

            #region "text"
            var interMargin = 5;
            // MaxTextWidth reserves the button area and the margins: Width - 36 - 10 - 6. At the
            // minimum width of 64 this leaves 12 pixels.
            FormattedText f = new FormattedText(Text,
                                                CultureInfo.CurrentUICulture,
                                                FlowDirection.LeftToRight,
                                                typeface,
                                                (int)gfont,
                                                new SolidColorBrush(FontColor))
            {
                TextAlignment = TextAlignment.Left,
                MaxTextWidth = this.Width - 36 - interMargin*2 - 6,
                MaxTextHeight = Height - 6,
                Trimming = TextTrimming.None
            };
            // The top of the text is placed at (Height - fontSize) / 2; for example, Height 32 and
            // fontSize 12 give 10.
            dc.DrawText(f, new Point(3 + interMargin, (Height - fontSize) / 2));
             #endregion 
            // The two orange outlines are drawn last so that they sit over everything else.
            if (this.IsSelected)
            {
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1.0), new Rect(0, 0, this.Width - 1, this.Height - 1), 3.0, 3.0);
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1.0), new Rect(1, 1, this.Width - 3, this.Height - 3), 3.0, 3.0);
            }
            base.OnRender(dc);
        }
    }
}
