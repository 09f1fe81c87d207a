/*
 * Draws a design-surface progress bar as a white box with a gray border and a blue fill that grows
 * from the left or the right edge according to Direction. The fill width is the inner width times
 * Value divided by MaxValue. Each property setter stores its value and calls InvalidateVisual.
 * OnMouseMove resizes the control while the left button is held, using sizeRef as the previous
 * pointer position, or starts a drag when Move is set. The SizeChanged handler keeps the control
 * at least 16 by 16.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Glide.Settings;
using GlideStudioCore;
using GlideStudioCore.Helpers;
using static GlideStudioCore.Helpers.Enumerations;
using GlideStudioCore.Interface;

namespace Glide.Controls
{
    public class GlideProgressBar : GlideStudioCore.Control, IGlideControl
    {
        /// <summary>
        /// Pointer position at the previous mouse move that did not start a drag; resize steps add
        /// the distance moved since then.
        /// </summary>
        Point sizeRef = new Point();
        int alpha;
        int value;
        /// <summary>
        /// Defaults to 100, so Value reads as a percentage unless this is changed.
        /// </summary>
        int maxValue;
        /// <summary>
        /// Right fills from the left edge. Any other direction fills from the right edge inward.
        /// </summary>
        GlideDirections direction;
        UIElementCollection iUiElementCollection;
        string _file;

        #region "IGlideControl"
        IGlideSettings IGlideControl.GlideSettings
        {
            get
            {
                return this.GlideSettings;
            }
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

        public GlideProgressBar()
        {
            alpha = 0;
            value = 0;
            maxValue = 100;
            direction = GlideDirections.Right;

            this.AllowDrop = true;
            this.Focusable = true;
            this.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.Name = "GlideProgressBar";
            this.X = 0;
            this.Y = 0;
            this.Width = 80;
            this.Height = 16;
            this.InToolBox = true;
            // Settings are created after the defaults above are set and are given this instance.
            this.GlideSettings = new GlideProgressBarSettings(this);
            SizeChanged += GlideProgressBarSizeChanged;
        }
       
        /// <summary>
        /// Copy constructor used to duplicate a control; the copy gets GlideSettings of its own.
        /// </summary>
        public GlideProgressBar(GlideProgressBar glideProgressBar)
        {
            this.sizeRef = glideProgressBar.sizeRef;
            this.value = glideProgressBar.Value;
            this.maxValue = glideProgressBar.MaxValue;
            this.direction = glideProgressBar.Direction;
            this.alpha = glideProgressBar.Alpha;
            
            this.InToolBox = glideProgressBar.InToolBox;
            this.AllowDrop = glideProgressBar.AllowDrop;
            this.HorizontalAlignment = glideProgressBar.HorizontalAlignment;
            this.VerticalAlignment = glideProgressBar.VerticalAlignment;
            this.SetValue(Panel.BackgroundProperty, glideProgressBar.GetValue(Panel.BackgroundProperty));
            this.SizeH = glideProgressBar.SizeH;
            this.SizeV = glideProgressBar.SizeV;
            this.Move = glideProgressBar.Move;
            this.Name = glideProgressBar.Name;
            this.X = glideProgressBar.X;
            this.Y = glideProgressBar.Y;
            this.Width = glideProgressBar.Width;
            this.Height = glideProgressBar.Height;
            this.Name = glideProgressBar.Name;
            this.GlideSettings = new GlideProgressBarSettings(this);
            SizeChanged += GlideProgressBarSizeChanged;
        }

        #region "Get/Set"
        public int Alpha
        {
            get { return this.alpha; }
            set
            {
                // Values outside 0 to 255 are ignored and the previous alpha is kept.
                if (value > 255 || value < 0)
                    return;
                this.alpha = value;
                InvalidateVisual();
            }
        }
        public GlideDirections Direction
        {
            get { return this.direction; }
            set
            {
                this.direction = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Not clamped here; OnRender draws a negative value as an empty bar.
        /// </summary>
        public int Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                InvalidateVisual();
            }
        }

        public int MaxValue
        {
            get { return this.maxValue; }
            set
            {
                this.maxValue = value;
                InvalidateVisual();
            }
        }
        #endregion

        /// <summary>
        /// Enforces a minimum of 16 by 16. Setting Width or Height raises SizeChanged again, and
        /// the new size then passes the checks.
        /// </summary>
        protected void GlideProgressBarSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Height < 16)
                Height = 16;
            if (e.NewSize.Width < 16)
                Width = 16;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetCursor();

            if (SizeH || SizeV)
            {
                // Without the left button held, the method returns before sizeRef changes.
                if (e.LeftButton != MouseButtonState.Pressed)
                    return;
                if (SizeH)
                    this.Width = (this.Width + (e.GetPosition(this).X - this.sizeRef.X));
                if (SizeV)
                    this.Height = (this.Height + (e.GetPosition(this).Y - this.sizeRef.Y));
            }
            else if (Move)
            {
                DataObject dataObject;
                // A toolbox item starts a drag without checking the button, and a placed control
                // starts one only with the left button held. Both offer Copy and Move.
                if (this.InToolBox)
                {
                    dataObject = new DataObject();
                    dataObject.SetData("Object", this);
                    DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
                }
                else if (e.LeftButton == MouseButtonState.Pressed)
                {
                    dataObject = new DataObject();
                    dataObject.SetData("Object", this);
                    DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
                }
                // DoDragDrop returns only after the drop ends, so Move is cleared once the drag is
                // over.
                Move = false;
                return;
            }
            this.sizeRef.X = e.GetPosition(this).X;
            this.sizeRef.Y = e.GetPosition(this).Y;
            
            base.OnMouseMove(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // The full-size white fill goes under the border, which is drawn one pixel inside
            // Width and Height.
            dc.DrawRectangle(new SolidColorBrush(Colors.White), null, new Rect(0, 0, Width, Height));
            dc.DrawRectangle(null, new Pen(new SolidColorBrush(Colors.Gray), 1d), new Rect(0, 0, this.Width - 1, this.Height - 1));

            // value determines the percentage filled; a negative value fills nothing
            double pixelValue = Math.Max(0, ((this.Width - 2) * ((double)Value / MaxValue)));
            // With Width 80, Value 25 and MaxValue 100, pixelValue is 78 * 0.25 = 19.5. Right
            // draws the fill from x = 1. Otherwise it starts at 80 - 19.5 - 1 = 59.5, so it ends
            // at the inner right edge.
            dc.DrawRectangle(new SolidColorBrush(Colors.Blue), null,
                    Direction == GlideDirections.Right
                    ? new Rect(1, 1, pixelValue, Height - 2)
                    : new Rect(Width - pixelValue - 1, 1, pixelValue, Height - 2));

            // The selection outlines are drawn last, over the fill.
            if (this.IsSelected)
            {
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1.0), new Rect(0, 0, this.Width - 1, this.Height - 1), 3.0, 3.0);
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1.0), new Rect(1, 1, this.Width - 3, this.Height - 3), 3.0, 3.0);
            }
            base.OnRender(dc);
        }
    }
}
