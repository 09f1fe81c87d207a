/*
 * Draws a slider control, horizontal or vertical, made of a line, tick marks and a knob; it can be
 * dragged and resized on a canvas. Init is the central step. It derives the knob size, the line
 * length in lineSize, the tick spacing and pixelsPerValue from the size, direction and range. It
 * then reassigns Value so the setter clamps it and moves the knob. The setters for knob size,
 * direction, bounds and intervals all call Init, and so does the size handler. OnRender only reads
 * the knob, lineSize and tickSize that Init computes, and OnMouseMove resizes or starts a
 * drag-drop as in the other canvas controls.
 */
using GlideStudioCore.Interface;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Glide.Settings;

using static GlideStudioCore.Helpers.Enumerations;
namespace Glide.Controls
{
    /// <summary>
    /// This module contains the GlideSlider which can
    /// be used in the Glide program
    /// </summary>
    public class GlideSlider : GlideStudioCore.Control, IGlideControl
    {

        #region StandardVariables
        /// <summary>
        /// Corner radii of the rounded knob. Being readonly, they are set only in the constructors.
        /// </summary>
        private readonly double radiusX;
        private readonly double radiusY;

        /// <summary>
        /// The last pointer position recorded at the end of OnMouseMove. Resize steps add the
        /// difference from this point to Width or Height.
        /// </summary>
        private Point sizeRef;
        #endregion

        #region InterfaceImplementation
        //Containers
        private UIElementCollection uiElementCollection;
        public UIElementCollection UiElementCollection { get => uiElementCollection; set => uiElementCollection = value; }

        //Special for FileWidget
        private string file;
        public string File { get => file; set => file = value; }

        //Container
        public bool IsContainer { get { return false; } }
        #endregion

        #region SpecialVariables
        //Transparency
        private int alpha;
        public int Alpha
        {
            get
            {
                return alpha;
            }
            set
            {
                // Values outside 0 to 255 are ignored, and the previous alpha stays.
                if (value > 255 || value < 0)
                {
                    return;
                }
                alpha = value;
                InvalidateVisual();
            }
        }

        //TickColor
        private Color tickColor;
        public Color TickColor
        {
            get
            {
                return tickColor;
            }
            set
            {
                tickColor = value;
                InvalidateVisual();
            }
        }

        //KnobSize
        private int knobSize;
        public int KnobSize
        {
            get
            {
                return knobSize;
            }
            set
            {
                // Init resizes the knob and shortens the line to match. For example, knobSize 30
                // on a width of 200 leaves a line of 170 pixels.
                knobSize = value;
                Init();
            }
        }

        //Direction
        private GlideOrientations direction;
        public GlideOrientations Direction
        {
            get
            {
                return direction;
            }
            set
            {
                // The direction decides which axis the knob travels along and whether Init
                // measures the line from Width or from Height.
                direction = value;
                Init();
            }
        }

        //Knob
        private Rect knob;


        //Value
        private double value;
        public double Value
        {
            get
            {
                return value;
            }
            set
            {
                // The maximum is checked first and the minimum second. So if MinValue is above
                // MaxValue, every value ends up at MinValue.
                if (value > maxValue)
                {
                    value = maxValue;
                }
                if (value < minValue)
                {
                    value = minValue;
                }

                this.value = value;

                if (direction == GlideOrientations.Horizontal)
                {
                    // In the horizontal case, knob.X is the offset along the line. With lineSize
                    // 180 over a range of 0 to 100, pixelsPerValue is 1.8, so Value 50 puts the
                    // knob at x 90.
                    knob.X = (int)((this.value - minValue) * pixelsPerValue);
                }
                else
                {
                    // The vertical slider runs from bottom to top, because the offset is
                    // subtracted from lineSize. With lineSize 180, the minimum sits at y 180, the
                    // maximum at y 0, and 25 out of 0 to 100 at y 135.
                    knob.Y = lineSize - (int)((this.value - minValue) * pixelsPerValue);
                }

                InvalidateVisual();

            }
        }

        //MinValue
        private double minValue;
        /// <summary>
        /// Changing either bound recomputes pixelsPerValue, then clamps and repositions the current
        /// value.
        /// </summary>
        public double MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = value;
                Init();
            }
        }

        //MaxValue
        private double maxValue;
        public double MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue = value;
                Init();
            }
        }

        /// <summary>
        /// The distance in pixels the knob's offset can travel: the size along the slider's axis
        /// minus knobSize.
        /// </summary>
        private double lineSize;
        /// <summary>
        /// The spacing between tick marks, lineSize divided by tickInterval. It is different from
        /// the tick length that OnRender keeps in a local variable of the same name.
        /// </summary>
        private double tickSize;

        //SnapInterval
        private int snapInterval;
        public int SnapInterval
        {
            get
            {
                return snapInterval;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                // Negative values become 0, and Init then caps the interval at lineSize.
                snapInterval = value;
                Init();
            }
        }

        //TickInterval
        private int tickInterval;
        public int TickInterval
        {
            get
            {
                return tickInterval;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                // Negative values become 0, and Init caps the interval at lineSize, so a 180-pixel
                // line gets at most 180 intervals.
                tickInterval = value;
                Init();
            }
        }

        /// <summary>
        /// Pixels per unit of value, lineSize / (MaxValue - MinValue). The Value setter uses it to
        /// place the knob.
        /// </summary>
        private double pixelsPerValue;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the GlideSlider
        /// </summary>
        public GlideSlider()
        {
            //Initialize the defaults
            this.alpha = 255;
            // The defaults are written to the fields, bypassing the setters, so Init runs once,
            // below, after the size has been set.
            this.value = 0;
            this.minValue = 0;
            this.maxValue = 100;
            // This chained assignment sets both intervals to 10.
            this.snapInterval =
                this.tickInterval = 10;
            this.knobSize = 20;
            this.tickColor = Colors.Black;
            this.direction = GlideOrientations.Horizontal;
            this.radiusX = this.radiusY = 3;

            //Give it the ability to dropobjects on it
            this.AllowDrop = true;
            this.Focusable = true;

            //These properties need to be initialized to themselves, so the project can save
            this.SetValue(BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;

            //Default size
            this.X = 0;
            this.Y = 0;
            // At 200 by 30, Init produces a 20 by 25 knob, lineSize 180, tick spacing 18 and
            // pixelsPerValue 1.8.
            this.Width = 200;
            this.Height = 30;
            this.Name = "GlideSlider";

            //Calculate sizes
            Init();

            //This controls the position in the toolbox
            this.InToolBox = true;

            //This is the settingswindow
            this.GlideSettings = new GlideSliderSettings(this);


            // Each size change after this point reruns Init through the handler.
            this.SizeChanged += GlideSliderSizeChanged;
        }

        /// <summary>
        /// Constructor of the GlideSlider based on a GlideSlider already present
        /// </summary>
        public GlideSlider(GlideSlider glideSlider)
        {
            // Fields are copied directly, bypassing the setters, so no Init runs before the size
            // is copied; the single Init below does the layout.
            this.sizeRef = glideSlider.sizeRef;

            this.value = glideSlider.Value;
            this.minValue = glideSlider.MinValue;
            this.maxValue = glideSlider.MaxValue;
            this.snapInterval = glideSlider.SnapInterval;
            this.tickInterval = glideSlider.TickInterval;
            this.knobSize = glideSlider.KnobSize;
            this.tickColor = glideSlider.TickColor;
            this.direction = glideSlider.Direction;
            this.alpha = glideSlider.Alpha;
            this.radiusX = glideSlider.radiusX;
            this.radiusY = glideSlider.radiusY;

            this.InToolBox = glideSlider.InToolBox;
            this.AllowDrop = glideSlider.AllowDrop;
            this.HorizontalAlignment = glideSlider.HorizontalAlignment;
            this.VerticalAlignment = glideSlider.VerticalAlignment;
            this.SetValue(BackgroundProperty, glideSlider.GetValue(BackgroundProperty));
            // The resize and move flags come over too, so the copy continues a gesture in the same
            // mode.
            this.SizeH = glideSlider.SizeH;
            this.SizeV = glideSlider.SizeV;
            this.Move = glideSlider.Move;
            this.Name = glideSlider.Name;

            this.X = glideSlider.X;
            this.Y = glideSlider.Y;
            this.Width = glideSlider.Width;
            this.Height = glideSlider.Height;
            this.Name = glideSlider.Name;

            // Init rebuilds the knob and line from the copied size and places the knob at the
            // copied value.
            Init();

            this.GlideSettings = new GlideSliderSettings(this);
            this.SizeChanged += GlideSliderSizeChanged;
        }
        #endregion

        #region EventHandlers
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // This runs on every move, so the cursor updates even when a branch returns early.
            SetCursor();

            //If resizing
            if (SizeH || SizeV)
            {
                //If the left mousebutton is pressed
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    // Without the left button held, resizing stops here and sizeRef keeps its last
                    // value.
                    return;
                }

                // Calculate the new height / width with the difference of the old and new position
                if (SizeH)
                {
                    // For example, with the pointer at 230 and sizeRef.X at 200, the width grows
                    // by 30. The size handler then runs Init, which lengthens the line.
                    Width += e.GetPosition(this).X - sizeRef.X;
                }
                if (SizeV)
                {
                    Height += e.GetPosition(this).Y - sizeRef.Y;
                }
            }// If dragging and the left mousebutton is pressed
            else if (Move)
            {
                // Both paths offer Copy or Move. Only the canvas path requires the left button to
                // be held before the drag starts.
                if (this.InToolBox)
                {
                    DataObject data = new DataObject();
                    data.SetData("Object", this);
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
                }
                else
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        DataObject data = new DataObject();
                        data.SetData("Object", this);
                        DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
                    }
                }
                // Move is cleared once DoDragDrop returns at the end of the drag, so a single move
                // request starts one drag at most.
                Move = false;
                return;
            }

            //Set the last relevant point
            sizeRef.X = e.GetPosition(this).X;
            // Recording the point here makes each resize step add only the movement since the
            // previous event.
            sizeRef.Y = e.GetPosition(this).Y;
            base.OnMouseMove(e);
        }

        /// <summary>
        /// When the control is resized  min the  width to 1  and height to 1
        /// </summary>
        protected void GlideSliderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Width and height are kept at least 1, and the knob and line sizes are recomputed.
            if (e.NewSize.Height < 1) { Height = 1; }
            if (e.NewSize.Width < 1) { Width = 1; }
            // Init rebuilds the knob and the line for the new size. For example, widening from 200
            // to 300 gives lineSize 280 and pixelsPerValue 2.8, so Value 50 moves the knob to 140.
            Init();

        }
        #endregion

        #region ControlRendering
        protected override void OnRender(DrawingContext dc)
        {

            // Every coordinate below is relative to the control's top-left corner.
            int drawX = 0;
            int drawY = 0;

            // With the default 200 by 30 size, the line runs at y 15 from x 10 to 190 and the
            // ticks hang from the top edge. The 20 by 25 knob rests at y 5, flush with the bottom.
            if (direction == GlideOrientations.Horizontal)
            {
                //Vertically center the line
                int halfY = drawY + (int)(Height / 2);

                //Horizontally center the knob
                int deltaX = (int)knob.Width / 2;

                //Align the knob bottom at the ground level
                int knobGrounded = (int)(Height - knob.Height);

                //Determine the ticksize
                int tickSize = (int)Math.Ceiling(Height * 0.05);

                //Draw the line
                dc.DrawLine(new Pen(new SolidColorBrush(tickColor), 1),
                            new Point(drawX + deltaX, halfY),
                            new Point(drawX + deltaX + lineSize, halfY));

                //Draw the ticks
                if (tickInterval > 1)
                {
                    // The local tickSize is the tick length, ceil(Height * 0.05), which is 2
                    // pixels at height 30; this.tickSize is the spacing. tickInterval + 1 marks
                    // are drawn, 11 for the default of 10, at x 10, 28 and so on up to 190. No
                    // ticks are drawn for 0 or 1 intervals.
                    for (int i = 0; i < tickInterval + 1; i++)
                    {
                        // The offset is computed in double and then truncated. For example,
                        // spacing 180 / 7 = 25.71 puts mark 3 at 10 + 77 = 87.
                        int intervalX = drawX + deltaX + (int)(i * this.tickSize);
                        dc.DrawLine(new Pen(new SolidColorBrush(tickColor), 1),
                                   new Point(intervalX, drawY),
                                   new Point(intervalX, drawY + tickSize));
                    }
                }

                //Draw the slider

                Color startColor = Color.FromArgb(255, 212, 212, 212);
                // Angle 90 runs both gradients from top to bottom. The fill goes from white to
                // light grey, and the border goes from light grey to dark grey.
                Brush borderColor = new LinearGradientBrush(startColor, Color.FromArgb(255, 102, 102, 102), 90);
                Brush fillColor = new LinearGradientBrush(Colors.White, startColor, 90);
                Pen pen = new Pen(borderColor, 1);

                // Fill and border are drawn in two calls over the same rectangle. knob.X places
                // the knob's left edge, so its centre, knob.X + deltaX, lands on the line point
                // for the current value.
                dc.DrawRoundedRectangle(fillColor, null,
                                         new Rect(drawX + knob.X,
                                                  drawY + knobGrounded,
                                                  knob.Width, knob.Height),
                                                  radiusX, radiusY);
                dc.DrawRoundedRectangle(null, pen,
                                        new Rect(drawX + knob.X,
                                                 drawY + knobGrounded,
                                                 knob.Width, knob.Height),
                                                 radiusX, radiusY);
            }
            else
            {

                //Horizontally center the line
                int halfX = (int)(drawX + Width / 2);

                //Vertically center the knob
                int deltaY = (int)(knob.Height / 2);

                //Align the knob right at the edge level
                int knobGrounded = (int)(Width - knob.Width);

                //Determine the ticksize
                int tickSize = (int)Math.Ceiling(Width * 0.05);

                //Draw the line
                dc.DrawLine(new Pen(new SolidColorBrush(tickColor), 1),
                            new Point(halfX, drawY + deltaY),
                            new Point(halfX, drawY + deltaY + lineSize));

                //Draw the ticks
                if (tickInterval > 1)
                {
                    // Vertical ticks run down the left edge from x 0, spaced this.tickSize apart
                    // starting at deltaY, and are ceil(Width * 0.05) long.
                    for (int i = 0; i < tickInterval + 1; i++)
                    {
                        int intervalY = drawY + deltaY + (int)(i * this.tickSize);
                        dc.DrawLine(new Pen(new SolidColorBrush(tickColor), 1),
                                   new Point(drawX, intervalY),
                                   new Point(drawX + tickSize, intervalY));
                    }
                }

                //Draw the knob

                Color startColor = Color.FromArgb(255, 212, 212, 212);
                // Angle 0 runs the gradients from left to right for the vertical knob.
                Brush borderColor = new LinearGradientBrush(startColor, Color.FromArgb(255, 102, 102, 102), 0);
                Brush fillColor = new LinearGradientBrush(Colors.White, startColor, 0);
                Pen pen = new Pen(borderColor, 1);

                // knobGrounded puts the knob flush against the right edge, and knob.Y comes from
                // the Value setter.
                dc.DrawRoundedRectangle(fillColor, null,
                                         new Rect(drawX + knobGrounded,
                                         drawY + knob.Y,
                                         knob.Width, knob.Height),
                                         radiusX, radiusY);
                dc.DrawRoundedRectangle(null, pen,
                                        new Rect(drawX + knobGrounded,
                                                drawY + knob.Y,
                                                 knob.Width, knob.Height),
                                                 radiusX, radiusY);

            }

            //Draw the outer rectangle that indicates we are selected
            if (IsSelected)
            {
                // The selection frame is two rounded 1-pixel outlines. Math.Max keeps the inner
                // rectangle's size non-negative, since Rect rejects negative sizes and the size
                // handler allows a width or height of 1.
                dc.DrawRoundedRectangle(null,
                                 new Pen(new SolidColorBrush(Colors.Orange), 1),
                                 new Rect(0, 0, Width - 1, Height - 1),
                                 3, 3);
                dc.DrawRoundedRectangle(null,
                                 new Pen(new SolidColorBrush(Colors.Orange), 1),
                                 new Rect(1, 1, Math.Max(0, Width - 3), Math.Max(0, Height - 3)),
                                 3, 3);

            }

            base.OnRender(dc);
        }

        /// <summary>
        /// Recomputes knob size, line length, tick spacing and pixels per value from the current
        /// size, direction and range, and places the knob at the current value.
        /// </summary>
        private void Init()
        {
            if (direction == GlideOrientations.Horizontal)
            {
                // The knob is knobSize long along the axis and Height / 1.2 across it, truncated,
                // so a height of 30 gives 25.
                knob = new Rect(0, 0, knobSize, (int)(Height / 1.2));
                lineSize = Width - knobSize;
            }
            else
            {
                // Vertical mirror of the horizontal case: the knob is Width / 1.2 wide and
                // knobSize tall, and the line spans the height minus the knob.
                knob = new Rect(0, 0, (int)(Width / 1.2), knobSize);
                lineSize = Height - knobSize;
            }
            // tickInterval is kept between 0 and lineSize, so each interval is at least one pixel
            // wide.
            if (tickInterval < 0)
            {
                tickInterval = 0;
            }
            else if (tickInterval > lineSize)
            {
                tickInterval = (int)lineSize;
            }
            if (tickInterval > 0)
            {
                // For example, lineSize 180 and 10 intervals give 18 pixels between ticks.
                tickSize = lineSize / tickInterval;
            }
            else
            {
                tickSize = lineSize / lineSize;
            }
            // snapInterval is clamped to the same range of 0 to lineSize.
            if (snapInterval < 0)
            {
                snapInterval = 0;
            }
            else if (snapInterval > lineSize)
            {
                snapInterval = (int)lineSize;
            }
            // pixelsPerValue is only updated when MaxValue is above MinValue; otherwise the
            // previous ratio stays.
            if (maxValue > minValue)
            {
                pixelsPerValue = lineSize / (maxValue - minValue);
            }
            // Reassigning the current value runs the setter, which clamps it to the possibly
            // changed range and recomputes knob.X or knob.Y with the new pixelsPerValue.
            Value = this.value;

            InvalidateVisual();
        }
        #endregion
    }
}
