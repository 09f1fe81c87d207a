using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GlideStudioCore.Interface;
using Glide.Helpers;
using Glide.Settings;
using GlideFont = Glide.Helpers.GlideFonts.GlideFont;
using GlideStudioCore;
using Control = GlideStudioCore.Control;
using System.Globalization;

namespace Glide.Controls
{
    /// <summary>
    /// Text label for a screen. Draws its own text, back color and selection frame, enforces a 10 x
    /// 10 minimum size, and can be resized with the mouse or dragged from the toolbox.
    /// </summary>
    public class GlideTextBlock : Control, IGlideControl
    {
        /// <summary>
        /// Store sizing data
        /// </summary>
        private Point sizeRef;

        /// <summary>
        /// Typeface used to draw the text
        /// </summary>
        private Typeface typeface;

        /// <summary>
        /// Font family used in the control
        /// </summary>
        private FontFamily fontFamily;

        /// <summary>
        /// The GlideFont enum element
        /// </summary>
        private GlideFont gfont;

        /// <summary>
        /// The font size
        /// </summary>
        private int fontSize;

        /// <summary>
        /// The text which will be displayed
        /// </summary>
        private string text;

        /// <summary>
        /// The alpha level
        /// </summary>
        private int alpha;

        /// <summary>
        /// The text alignment
        /// </summary>
        private GlideAlignment.TextAlignment textAlign;

        /// <summary>
        /// The vertical text alignment
        /// </summary>
        private GlideAlignment.VerticalTextAlignment verticalTextAlign;

        /// <summary>
        /// The background color
        /// </summary>
        private Color backColor;

        /// <summary>
        /// Should the back color be displayed
        /// </summary>
        private bool showBackColor;

        /// <summary>
        /// The font color
        /// </summary>
        private Color fontColor;

        /// <summary>
        /// Gets or sets the UI element collection.
        /// </summary>
        /// <value>
        /// The UI element collection.
        /// </value>
        public UIElementCollection UiElementCollection { get; set; }

        /// <summary>
        /// Gets or sets the file.
        /// </summary>
        /// <value>
        /// The file.
        /// </value>
        public string File { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlideTextBlock"/> class.
        /// </summary>
        public GlideTextBlock()
        {
            this.text = "GlideTextBlock1";
            this.alpha = 255;

            this.showBackColor = false;
            this.backColor = Colors.White;
            this.fontColor = Colors.Black;

            // Set through the property, not the field, so the font size, family and typeface are
            // derived together with it.
            this.GFont = GlideFont.Droid12;

            this.AllowDrop = true;
            this.Focusable = true;

            // A transparent background gives the whole rectangle a hit-test surface, so clicks and
            // drops land on the control even where no text is drawn.
            this.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Colors.Transparent));

            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;

            this.Name = "GlideTextBlock";

            this.X = 0;
            this.Y = 0;
            this.Width = 80;
            this.Height = 32;

            this.InToolBox = true;

            this.GlideSettings = new GlideTextBlockSettings(this);

            this.SizeChanged += GlideTextBlockSizeChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlideTextBlock"/> class.
        /// </summary>
        /// <param name="glideTextBlock">The glide text block.</param>
        public GlideTextBlock(GlideTextBlock glideTextBlock)
        {
            this.sizeRef = glideTextBlock.sizeRef;

            this.text = glideTextBlock.Text;

            this.alpha = glideTextBlock.Alpha;

            this.showBackColor = glideTextBlock.ShowBackColor;
            this.backColor = glideTextBlock.BackColor;
            this.fontColor = glideTextBlock.FontColor;
            this.textAlign = glideTextBlock.TextAlign;
            this.verticalTextAlign = glideTextBlock.VerticalTextAlign;

            this.GFont = glideTextBlock.GFont;

            this.AllowDrop = glideTextBlock.AllowDrop;

            this.HorizontalAlignment = glideTextBlock.HorizontalAlignment;
            this.VerticalAlignment = glideTextBlock.VerticalAlignment;

            this.SetValue(Panel.BackgroundProperty, glideTextBlock.GetValue(Panel.BackgroundProperty));

            this.SizeH = glideTextBlock.SizeH;
            this.SizeV = glideTextBlock.SizeV;
            this.Move = glideTextBlock.Move;

            this.X = glideTextBlock.X;
            this.Y = glideTextBlock.Y;

            this.Width = glideTextBlock.Width;
            this.Height = glideTextBlock.Height;

            this.Name = glideTextBlock.Name;

            this.InToolBox = glideTextBlock.InToolBox;

            this.GlideSettings = new GlideTextBlockSettings(this);

            this.SizeChanged += GlideTextBlockSizeChanged;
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
        /// Gets or sets the text which will be displayed
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Gets or sets the alpha level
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
                // Values outside 0..255 are ignored without an error and the previous alpha is
                // kept, so the value always fits the byte range.
                if (value <= 255 && value >= 0)
                {
                    alpha = value;
                    InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Gets or sets the text align.
        /// </summary>
        /// <value>
        /// The text align.
        /// </value>
        public GlideAlignment.TextAlignment TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                textAlign = value;
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Gets or sets the vertical text align.
        /// </summary>
        /// <value>
        /// The vertical text align.
        /// </value>
        public GlideAlignment.VerticalTextAlignment VerticalTextAlign
        {
            get
            {
                return verticalTextAlign;
            }
            set
            {
                verticalTextAlign = value;
                this.InvalidateVisual();
            }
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
        /// Gets or sets a value indicating whether to show back color.
        /// </summary>
        /// <value>
        ///   <c>true</c> if back color is shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShowBackColor
        {
            get
            {
                return this.showBackColor;
            }
            set
            {
                this.showBackColor = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Gets or sets the color of the font.
        /// </summary>
        /// <value>
        /// The color of the font.
        /// </value>
        public Color FontColor
        {
            get
            {
                return this.fontColor;
            }
            set
            {
                this.fontColor = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>
        /// The font.
        /// </value>
        public GlideFont GFont
        {
            get
            {
                return gfont;
            }
            set
            {
                gfont = value;

                // The enum values equal point sizes, so the cast yields the size directly. For
                // example, Droid12 gives fontSize 12.
                fontSize = (int)value;
                fontFamily = GlideFonts.DroidSans((int)value);
                typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

                InvalidateVisual();
            }
        }

        /// <summary>
        /// Handle size change
        /// </summary>
        protected void GlideTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Setting Height or Width here raises SizeChanged again. The second pass finds the
            // size at the 10 minimum and stops.
            if (e.NewSize.Height < 10)
            {
                Height = 10;
            }
            if (e.NewSize.Width < 10)
            {
                Width = 10;
            }
        }

        /// <summary>
        /// Resize the control or start dragging it when the mouse moves
        /// </summary>
        /// <param name="e">The mouse event args</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetCursor();

            if (SizeH || SizeV)
            {
                // The resize mode can stay set after the button is released. Ignoring moves
                // without the left button stops the size from drifting with the pointer.
                if (e.LeftButton != MouseButtonState.Pressed)
                    return;

                // Size changes by the pointer movement since the last event. For example,
                // sizeRef.X 40 and pointer X 55 widen the control by 15.
                if (SizeH)
                    Width = Width + (e.GetPosition(this).X - sizeRef.X);
                if (SizeV)
                    Height = Height + (e.GetPosition(this).Y - sizeRef.Y);
            }
            else if (Move)
            {
                // A toolbox entry starts a drag without checking the button. A placed control only
                // drags while the left button is held.
                if (InToolBox)
                {
                    var dataObj = new DataObject();
                    dataObj.SetData("Object", this);

                    DragDrop.DoDragDrop(this, dataObj, DragDropEffects.Copy | DragDropEffects.Move);
                }
                else
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        var dataObj = new DataObject();
                        dataObj.SetData("Object", this);

                        DragDrop.DoDragDrop(this, dataObj, DragDropEffects.Copy | DragDropEffects.Move);
                    }
                }
                // Move is cleared after one drag attempt, and the method returns before sizeRef is
                // updated. DoDragDrop blocks until the drop ends.
                Move = false;
                return;
            }
            // This is recorded after each resize step too, so the next step adds only the
            // movement since this one.
            this.sizeRef.X = e.GetPosition(this).X;
            this.sizeRef.Y = e.GetPosition(this).Y;
            base.OnMouseMove(e);
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system. The rendering instructions for this element are not used directly when this method is invoked, and are instead preserved for later asynchronous use by layout and drawing.
        /// </summary>
        /// <param name="dc">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        ///
        protected override void OnRender(DrawingContext dc)
        {
            if (this.showBackColor)
            {
                // Draw the rectangle
                dc.DrawRectangle(new SolidColorBrush(this.backColor) { Opacity = alpha / 255d }, null, new Rect(0, 0, Width, Height));
            }

            // The orange selection fill is drawn only when no back color is shown, so a chosen
            // back color stays visible while selected.
            if (IsSelected && !this.showBackColor)
            {
                dc.DrawRoundedRectangle(new SolidColorBrush(Colors.Orange), new Pen(new SolidColorBrush(Colors.Orange), 1), new Rect(0, 0, Width - 1, Height - 1), 3, 3);
            }

            // Center is the fallback for any alignment value other than Left or Right.
            TextAlignment txtAlign = TextAlignment.Center;

            switch (this.textAlign)
            {
                case (GlideAlignment.TextAlignment.Left):
                    txtAlign = TextAlignment.Left;
                    break;
                case (GlideAlignment.TextAlignment.Right):
                    txtAlign = TextAlignment.Right;
                    break;
            }

            // The text is inset by 3 on each side, which leaves 6 for the max width and height.
            // Width or Height below 6 would make these limits negative. The 10-pixel minimum keeps
            // them positive.
            FormattedText f = new FormattedText(this.Text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, (int)gfont,
                    new SolidColorBrush(this.FontColor) { Opacity = alpha / 255d })
            {
                TextAlignment = txtAlign,
                MaxTextWidth = Width - 6,
                MaxTextHeight = Height - 6,
                Trimming = TextTrimming.None
            };

            Point textPoint = new Point(3, 3);

            switch (this.verticalTextAlign)
            {
                case (GlideAlignment.VerticalTextAlignment.Middle):
                    // Middle uses half the font size rather than the measured text height. For
                    // example, Height 32 and size 12 give Y = 10.
                    textPoint.Y = (Height/2) - (fontSize/2.0);
                    break;
                case (GlideAlignment.VerticalTextAlignment.Bottom):
                    // Bottom aligns to the measured text height with no 3-pixel inset.
                    textPoint.Y = Height - f.Height;
                    break;
            }

            dc.DrawText(f, new Point(textPoint.X, textPoint.Y));

            // Two nested 1-pixel frames give a 2-pixel selection border inside the bounds.
            if(IsSelected)
            {
                dc.DrawRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1),new Rect(0, 0, Width - 1, Height - 1));
                dc.DrawRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1), new Rect(1, 1, Width - 3, Height - 3));
            }

            base.OnRender(dc);
        }
    }
}
