/*
 * Draws a design-surface radio button as an optional rounded gradient background with a filled,
 * outlined ellipse centred on it. The ellipse uses the selected colours when Checked is true. The
 * colour fields stay fully opaque; OnRender copies the chosen colours and puts the current alpha
 * into the copies. Each property setter stores its value and calls InvalidateVisual. OnMouseMove
 * resizes the control while the left button is held, measuring from sizeRef, or starts a drag when
 * Move is set. The SizeChanged handler keeps the control at least 32 by 32.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Glide.Settings;
using GlideStudioCore;
using GlideStudioCore.Interface;

namespace Glide.Controls
{
    public class GlideRadioButton : GlideStudioCore.Control, IGlideControl
    {
        /// <summary>
        /// Corner radii of the background rectangle; as readonly fields they can be set only in the
        /// constructors.
        /// </summary>
        private readonly double radiusX;
        private readonly double radiusY;
        /// <summary>
        /// Pointer position at the previous mouse move that did not start a drag; resizing measures
        /// from it.
        /// </summary>
        private Point sizeRef = new Point();
        private int alpha;
        private bool _checked;
        private string value;
        private bool showBackground;
        private string groupName;
        /// <summary>
        /// Fill and outline colours for the unchecked state, then for the checked state. OnRender
        /// picks a pair based on Checked.
        /// </summary>
        private Color color;
        private Color outLineColor;
        private Color selectedColor;
        private Color selectedOutLineColor;
        private UIElementCollection iUiElementCollection;
        private string _file;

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

        public GlideRadioButton()
        {
            // The defaults are fully opaque; the alpha used for drawing comes from the alpha field
            // instead.
            this.color = Color.FromArgb(255, 212, 212, 212);
            this.outLineColor = Color.FromArgb(255, 184, 184, 184);
            this.selectedColor = Color.FromArgb(255, 53, 139, 246);
            this.selectedOutLineColor = Color.FromArgb(255, 0, 45, 255);

            // Both radii get 3 in a single chained assignment.
            this.radiusX = this.radiusY = 3;
            this.alpha = 255;
            this.showBackground = true;
            this.groupName = "radioButtonGroup";
            this._checked = false;

            this.AllowDrop = true;
            this.Focusable = true;
            this.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.Name = "GlideRadioButton1";
            this.X = 0;
            this.Y = 0;
            this.Width = 32;
            this.Height = 32;
            this.InToolBox = true;
            // Settings are created last and given this instance, so they read the defaults set
            // above.
            this.GlideSettings = new GlideRadioButtonSettings(this);
            SizeChanged += GlideRadioButtonSizeChanged;
        }

        /// <summary>
        /// Copy constructor; readonly radii can only be set here. The copy gets GlideSettings of its
        /// own.
        /// </summary>
        public GlideRadioButton(GlideRadioButton glideRadioButton)
        {
            this.radiusX = glideRadioButton.radiusX;
            this.radiusY = glideRadioButton.radiusY;
            this.sizeRef = glideRadioButton.sizeRef;
            this.color = glideRadioButton.Color;
            this.outLineColor = glideRadioButton.OutlineColor;
            this.selectedColor = glideRadioButton.SelectedColor;
            this.selectedOutLineColor = glideRadioButton.SelectedOutlineColor;
            this.alpha = glideRadioButton.Alpha;
            this.showBackground = glideRadioButton.ShowBackground;
            this.groupName = glideRadioButton.GroupName;
            this._checked = glideRadioButton.Checked;
            this.value = glideRadioButton.Value;

            this.InToolBox = glideRadioButton.InToolBox;
            this.AllowDrop = glideRadioButton.AllowDrop;
            this.HorizontalAlignment = glideRadioButton.HorizontalAlignment;
            this.VerticalAlignment = glideRadioButton.VerticalAlignment;
            this.SetValue(Panel.BackgroundProperty, glideRadioButton.GetValue(Panel.BackgroundProperty));
            this.SizeH = glideRadioButton.SizeH;
            this.SizeV = glideRadioButton.SizeV;
            this.Move = glideRadioButton.Move;
            this.X = glideRadioButton.X;
            this.Y = glideRadioButton.Y;
            this.Width = glideRadioButton.Width;
            this.Height = glideRadioButton.Height;
            this.Name = glideRadioButton.Name;
            this.GlideSettings = new GlideRadioButtonSettings(this);
            SizeChanged += GlideRadioButtonSizeChanged;
        }

        #region "Get/Set"
        public Color Color
        {
            get { return this.color; }
            set { this.color = value;
                InvalidateVisual();
            }
        }
        public Color OutlineColor
        {
            get { return this.outLineColor; }
            set
            {
                this.outLineColor = value;
                InvalidateVisual();
            }
        }
        public Color SelectedColor
        {
            get { return this.selectedColor; }
            set { this.selectedColor = value;
                        InvalidateVisual();
            }
        }
        public Color SelectedOutlineColor
        {
            get { return this.selectedOutLineColor; }
            set
            {
                this.selectedOutLineColor = value;
                InvalidateVisual();
            }
        }
        public int Alpha
        {
            get { return this.alpha; }
            set
            {
                // Values outside 0 to 255 are ignored, so the byte casts in OnRender never wrap.
                if ((value > 255) || (value < 0)) 
                    return;
                alpha = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Switches which colour pair OnRender uses for the ellipse.
        /// </summary>
        public bool Checked
        {
            get { return this._checked; }
            set
            {
                _checked = value;
                InvalidateVisual();
            }
        }

        public string Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                InvalidateVisual();
            }
        }
        public bool ShowBackground
        {
            get { return this.showBackground; }
            set
            {
                this.showBackground = value;
                InvalidateVisual();
            }
        }

        public string GroupName
        {
            get { return this.groupName; }
            set
            {
                this.groupName = value;
                InvalidateVisual();
            }
        }
        #endregion

        /// <summary>
        /// Enforces a minimum of 32 by 32. The assignment raises SizeChanged again, and the new
        /// size then passes the checks.
        /// </summary>
        protected void GlideRadioButtonSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Height < 32)
                Height = 32;
            if (e.NewSize.Width < 32)
                Width = 32;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetCursor();

            if (SizeH || SizeV)
            {
                // Without the left button held, the method returns before sizeRef is updated.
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
                // DoDragDrop blocks until the drop ends, so Move is cleared once the drag is done.
                Move = false;
                return;
            }
            this.sizeRef.X = e.GetPosition(this).X;
            this.sizeRef.Y = e.GetPosition(this).Y;

            base.OnMouseMove(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // x and y start at the top-left corner for the background and are then moved to the
            // centre for the ellipse.
            var x = 0d;
            var y = 0d;


            #region "Background"

            // The gradient uses the current alpha at both ends, so a lower alpha fades the whole
            // background.
            if (ShowBackground)
            {
                var background = new LinearGradientBrush(Color.FromArgb((byte)alpha, 255, 255, 255),
                                                            Color.FromArgb((byte)alpha, 210, 210, 210), 90);
                dc.DrawRoundedRectangle(background, null, new Rect(x, y, Width, Height), radiusX, radiusY);
            }

            // A 32 by 32 control gives a centre of (16, 16).
            x += this.Width/2;
            y += this.Height/2;
            #endregion

            #region "Radio"

            // Each radius is a third of the size. At 32 by 32 that is about 10.67, which leaves
            // roughly 5.33 pixels between the ellipse and each edge.
            var elRadiusX = this.Width / 3;
            var elRadiusY = this.Height / 3;

            var colorStroke = this.Checked ? SelectedOutlineColor : OutlineColor;
            var colorBackground = this.Checked ? SelectedColor : Color;

            // Color is a struct, so changing A here affects only these local copies and leaves the
            // stored colours opaque.
            colorStroke.A = (byte)alpha;
            colorBackground.A = (byte)alpha;

            // The fill is drawn before the outline so that the outline stays visible on top.
            dc.DrawEllipse(new SolidColorBrush(colorBackground), null, new Point(x, y), elRadiusX, elRadiusY);
            dc.DrawEllipse(null, new Pen(new SolidColorBrush(colorStroke), 1), new Point(x, y), elRadiusX, elRadiusY);

            #endregion
            // The orange selection outlines are drawn last, over the background and the ellipse.
            if (this.IsSelected)
            {
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1.0), new Rect(0, 0, this.Width - 1, this.Height - 1), 3.0, 3.0);
                dc.DrawRoundedRectangle(null, new Pen(new SolidColorBrush(Colors.Orange), 1.0), new Rect(1, 1, this.Width - 3, this.Height - 3), 3.0, 3.0);
            }
            base.OnRender(dc);
        }
    }
}
