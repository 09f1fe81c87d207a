/*
 * Draws a data grid control that can be dragged, copied and resized on a canvas. Each appearance
 * property stores its value and requests a repaint. OnRender then draws from the fields: a header
 * band, alternating row bands down to the control height, a scrollbar strip on the right and an
 * orange frame while selected. OnMouseMove either resizes by the pointer movement since the point
 * kept in sizeRef, or starts a drag-drop that carries the control under the key "Object". The size
 * handler holds the height at 90 and the width at 50 or more. The copy constructor builds a new
 * settings window bound to the new instance.
 */
using GlideStudioCore.Interface;
using Glide.Settings;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;

using System.Windows.Controls.Primitives;
using System.Windows.Input;
using static GlideStudioCore.Helpers.Enumerations;
using static Glide.Helpers.GlideFonts;

namespace Glide.Controls
{
    /// <summary>
    ///   This module contains the GlideDataGrid which can
    ///   be used in the Glide program
    /// </summary>
    public class GlideDataGrid : GlideStudioCore.Control, IGlideControl
    {

        #region StandardVariables
        /// <summary>
        /// The chosen font. GFont's setter derives fontSize, fontFamily and typeface from its
        /// underlying integer value.
        /// </summary>
        private GlideFont gfont;
        /// <summary>
        /// Pointer position, in control coordinates, from the last mouse move that reached the end
        /// of OnMouseMove. A resize step adds the difference between the current pointer position
        /// and this point to Width or Height.
        /// </summary>
        private Point sizeRef;
        private Typeface typeface;
        private FontFamily fontFamily;
        private int fontSize;

        private int rowCount;
        private int rowHeight;
        private Color headersBackColor;
        private Color headersFontColor;
        private Color itemsBackColor;
        private Color itemsAltBackColor;
        private Color itemsFontColor;
        private Color selectedItemBackColor;
        private Color selectedItemFontColor;
        private Color gridColor;
        private Color scrollbarBackColor;
        private Color scrollbarScrubberColor;
        private bool draggable;
        private bool tappableCells;
        private bool sortableHeaders;
        private bool showHeaders;
        private bool showScrollbar;
        /// <summary>
        /// Width in pixels of the strip drawn at the right edge. OnRender skips the strip when this
        /// is zero or less, just as it does when ShowScrollbar is false.
        /// </summary>
        private int scrollbarWidth;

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
        /// <summary>
        /// Only the class itself can assign this, and both constructors do.
        /// </summary>
        public int Alpha
        {
            get => alpha;
            private set => alpha = value;
        }

        //RowCount
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                // Each appearance setter ends like this. InvalidateVisual schedules a new OnRender
                // pass instead of drawing at once, so several changes in a row cost a single
                // repaint.
                InvalidateVisual();
            }
        }

        //RowHeight
        public int RowHeight
        {
            get
            {
                return rowHeight;
            }
            set
            {
                // A height below 1 is ignored, so the rows drawn in OnRender always advance.
                if (value < 1) { return; }
                rowHeight = value;
                InvalidateVisual();
            }
        }

        //HeadersBackColor
        public Color HeadersBackColor
        {
            get
            {
                return headersBackColor;
            }
            set
            {
                headersBackColor = value;
                InvalidateVisual();
            }
        }

        //HeadersFontColor
        public Color HeadersFontColor
        {
            get
            {
                return headersFontColor;
            }
            set
            {
                headersFontColor = value;
                InvalidateVisual();
            }
        }

        //ItemsBackColor
        public Color ItemsBackColor
        {
            get
            {
                return itemsBackColor;
            }
            set
            {
                itemsBackColor = value;
                InvalidateVisual();
            }
        }

        //ItemsAltBackColor
        public Color ItemsAltBackColor
        {
            get
            {
                return itemsAltBackColor;
            }
            set
            {
                itemsAltBackColor = value;
                InvalidateVisual();
            }
        }

        //ItemsFontColor
        public Color ItemsFontColor
        {
            get
            {
                return itemsFontColor;
            }
            set
            {
                itemsFontColor = value;
                InvalidateVisual();
            }
        }

        //SelectedItemBackColor
        public Color SelectedItemBackColor
        {
            get
            {
                return selectedItemBackColor;
            }
            set
            {
                selectedItemBackColor = value;
                InvalidateVisual();
            }
        }

        //SelectedItemFontColor
        public Color SelectedItemFontColor
        {
            get
            {
                return selectedItemFontColor;
            }
            set
            {
                selectedItemFontColor = value;
                InvalidateVisual();
            }
        }

        //GridColor
        public Color GridColor
        {
            get
            {
                return gridColor;
            }
            set
            {
                gridColor = value;
                InvalidateVisual();
            }
        }

        //ScrollbarBackColor
        public Color ScrollbarBackColor
        {
            get
            {
                return scrollbarBackColor;
            }
            set
            {
                scrollbarBackColor = value;
                InvalidateVisual();
            }
        }

        //ScrollbarScrubberColor
        public Color ScrollbarScrubberColor
        {
            get
            {
                return scrollbarScrubberColor;
            }
            set
            {
                scrollbarScrubberColor = value;
                InvalidateVisual();
            }
        }

        //Draggable
        public bool Draggable
        {
            get
            {
                return draggable;
            }
            set
            {
                draggable = value;
                InvalidateVisual();
            }
        }

        //TappableCells
        public bool TappableCells
        {
            get
            {
                return tappableCells;
            }
            set
            {
                tappableCells = value;
                InvalidateVisual();
            }
        }

        //SortableHeaders
        public bool SortableHeaders
        {
            get
            {
                return sortableHeaders;
            }
            set
            {
                sortableHeaders = value;
                InvalidateVisual();
            }
        }

        //ShowHeaders
        public bool ShowHeaders
        {
            get
            {
                return showHeaders;
            }
            set
            {
                showHeaders = value;
                InvalidateVisual();
            }
        }

        //ShowScrollbar
        public bool ShowScrollbar
        {
            get
            {
                return showScrollbar;
            }
            set
            {
                showScrollbar = value;
                InvalidateVisual();
            }
        }

        //ScrollbarWidth
        public int ScrollbarWidth
        {
            get
            {
                return scrollbarWidth;
            }
            set
            {
                scrollbarWidth = value;
                InvalidateVisual();
            }
        }

        //Font
        public GlideFont GFont
        {
            get
            {
                return gfont;
            }
            set
            {
                gfont = value;
                // The enum's underlying integer serves both as fontSize and as the argument to
                // DroidSans.
                fontSize = (int)value;
                fontFamily = DroidSans((int)value);
                // The typeface is rebuilt here so that it always matches the family that was just
                // chosen.
                typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                InvalidateVisual();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        ///   Constructor of the GlideDataGrid
        /// </summary>
        public GlideDataGrid()
        {
            // The font fields are written directly, with the same steps GFont's setter performs,
            // so they are ready before any other default is set.
            gfont = GlideFont.Droid12;
            fontSize = (int)gfont;
            fontFamily = DroidSans((int)gfont);
            typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            //Initialize the defaults
            this.Alpha = 255;
            // The defaults go through the property setters, so each one also requests a repaint.
            // RowHeight 30 with the default Height of 90 gives a header plus two row bands.
            this.RowCount = 3;
            this.RowHeight = 30;

            // The first FromArgb argument is alpha, which is 255 here, so every default colour is
            // fully opaque.
            this.HeadersBackColor = Color.FromArgb(255, 70, 74, 76);
            this.HeadersFontColor = Colors.White;
            this.ItemsBackColor = Colors.White;
            this.ItemsAltBackColor = Color.FromArgb(255, 244, 244, 244);
            this.ItemsFontColor = Colors.Black;
            this.SelectedItemBackColor = Color.FromArgb(255, 255, 242, 99);
            this.SelectedItemFontColor = Colors.Black;
            this.GridColor = Color.FromArgb(255, 191, 197, 201);
            this.ScrollbarBackColor = Color.FromArgb(255, 192, 192, 192);
            this.ScrollbarScrubberColor = Colors.Black;
            this.Draggable = true;
            this.TappableCells = true;
            this.SortableHeaders = true;
            this.ShowHeaders = true;
            this.ShowScrollbar = true;
            // At the default width of 100, a 4-pixel strip covers x 96 to 100 over the rows and
            // the header.
            this.ScrollbarWidth = 4;

            //Default size
            this.Name = "GlideDataGrid";
            this.X = 0;
            this.Y = 0;
            this.Width = 100;
            // 90 is the only height that GlideDataGridSizeChanged accepts, so this default already
            // satisfies the handler.
            this.Height = 90;

            //Give it the ability to dropobjects on it
            this.AllowDrop = true;
            // Focusable lets the control take keyboard focus when it is clicked on the canvas.
            this.Focusable = true;

            //These properties need to be initialized to themselves, so the project can save
            this.SetValue(BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;

            //This controls the position in the toolbox
            this.InToolBox = true;

            //This is the settingswindow
            this.GlideSettings = new GlideDataGridSettings(this);

            // Layout raises SizeChanged after any size change. This handler then puts the height
            // back to 90 and raises the width to at least 50.
            this.SizeChanged += GlideDataGridSizeChanged;
        }

        /// <summary>
        ///   Constructor of the GlideDataGrid based on a GlideDataGrid already present
        /// </summary>
        public GlideDataGrid(GlideDataGrid glideDataGrid)
        {
            // The font fields are copied directly rather than through GFont, so the copy shares
            // the source's FontFamily and Typeface objects instead of building new ones.
            gfont = glideDataGrid.GFont;
            fontSize = glideDataGrid.fontSize;
            fontFamily = glideDataGrid.fontFamily;
            typeface = glideDataGrid.typeface;
            this.Alpha = glideDataGrid.Alpha;
            // The remaining appearance values pass through the setters, so a copied RowHeight
            // still goes through the at-least-1 check, and each assignment requests a repaint.
            this.RowCount = glideDataGrid.RowCount;
            this.RowHeight = glideDataGrid.RowHeight;
            this.HeadersBackColor = glideDataGrid.HeadersBackColor;
            this.HeadersFontColor = glideDataGrid.HeadersFontColor;
            this.ItemsBackColor = glideDataGrid.ItemsBackColor;
            this.ItemsAltBackColor = glideDataGrid.ItemsAltBackColor;
            this.ItemsFontColor = glideDataGrid.ItemsFontColor;
            this.SelectedItemBackColor = glideDataGrid.SelectedItemBackColor;
            this.SelectedItemFontColor = glideDataGrid.SelectedItemFontColor;
            this.GridColor = glideDataGrid.GridColor;
            this.ScrollbarBackColor = glideDataGrid.ScrollbarBackColor;
            this.ScrollbarScrubberColor = glideDataGrid.ScrollbarScrubberColor;
            this.Draggable = glideDataGrid.Draggable;
            this.TappableCells = glideDataGrid.TappableCells;
            this.SortableHeaders = glideDataGrid.SortableHeaders;
            this.ShowHeaders = glideDataGrid.ShowHeaders;
            this.ShowScrollbar = glideDataGrid.ShowScrollbar;
            this.ScrollbarWidth = glideDataGrid.ScrollbarWidth;

            // sizeRef is carried over, so the first resize step on the copy measures from the
            // source's last recorded pointer position.
            this.sizeRef = glideDataGrid.sizeRef;


            this.InToolBox = glideDataGrid.InToolBox;

            this.X = glideDataGrid.X;
            this.Y = glideDataGrid.Y;
            this.Width = glideDataGrid.Width;
            this.Height = glideDataGrid.Height;
            this.Name = glideDataGrid.Name;
            this.AllowDrop = glideDataGrid.AllowDrop;
            this.HorizontalAlignment = glideDataGrid.HorizontalAlignment;
            this.VerticalAlignment = glideDataGrid.VerticalAlignment;
            // The Background brush object is taken from the source as it is, not cloned.
            this.SetValue(BackgroundProperty, glideDataGrid.GetValue(BackgroundProperty));
            // The settings window is recreated, so it is bound to the copy.
            this.GlideSettings = new GlideDataGridSettings(this);
            this.SizeChanged += GlideDataGridSizeChanged;
            // The resize and move flags are copied as well, so a copy made during a gesture starts
            // its first mouse move in the same mode.
            this.SizeH = glideDataGrid.SizeH;
            this.SizeV = glideDataGrid.SizeV;
            this.Move = glideDataGrid.Move;

        }
        #endregion

        #region Refreshes

        /// <summary>
        ///   When the control is resized fix the height at 90 and the width to a min of 50
        /// </summary>
        protected void GlideDataGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any height other than exactly 90 is reset. For example, a drag to 120 snaps back to
            // 90, and the new size on the next layout pass then satisfies both checks.
            if (Math.Abs(e.NewSize.Height - 90) > 0) { Height = 90; }
            // Widths below 50 are raised to 50, and anything wider is kept.
            if (e.NewSize.Width < 50) { Width = 50; }

        }
        #endregion


        #region EventHandlers
        /// <summary>
        ///  This method handles dragging it on the canvas
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // This runs on every move, before either branch, so the cursor updates even when the
            // method returns early.
            SetCursor();

            //If resizing
            if (SizeH || SizeV)
            {
                //If the left mousebutton is pressed
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    // When the left button is not held, resizing stops here without updating
                    // sizeRef.
                    return;
                }

                // Calculate the new height / width with the difference of the old and new position
                if (SizeH)
                {
                    // For example, with sizeRef.X at 40 and the pointer at 55, 15 is added, so a
                    // width of 100 becomes 115. Execution then falls through and records 55 as the
                    // new reference.
                    Width += e.GetPosition(this).X - sizeRef.X;
                }
                if (SizeV)
                {
                    // GlideDataGridSizeChanged holds the height at 90, so a vertical resize is
                    // reset on the next layout pass.
                    Height += e.GetPosition(this).Y - sizeRef.Y;
                }
            }// If dragging and the left mousebutton is pressed
            else if (Move)
            {
                // The payload is the control itself, stored under the format name "Object" for the
                // drop target to read.
                DataObject data = new DataObject();
                data.SetData("Object", this);
                if (this.InToolBox)
                {
                    // A drag from the toolbox offers Copy and starts whether or not the left
                    // button is held.
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
                }
                else
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        // A drag on the canvas offers Move and starts only while the left button
                        // is held.
                        DragDrop.DoDragDrop(this, data, DragDropEffects.Move);
                    }
                }
                // DoDragDrop returns once the drag-drop operation ends. Clearing Move then means
                // one move request starts at most one drag. Returning also skips the sizeRef
                // update and the base call.
                Move = false;
                return;
            }

            //Set the last relevant point
            sizeRef.X = e.GetPosition(this).X;
            sizeRef.Y = e.GetPosition(this).Y;
            base.OnMouseMove(e);
        }

        /// <summary>
        ///   This method handles the neccesary drawing
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {

            // rowStart is the y of the next band to draw, and it moves down by RowHeight after
            // each band.
            int rowStart = 0; 
            Brush itemsbackBrush = new SolidColorBrush(this.ItemsBackColor);
            Brush itemsAltbackBrush = new SolidColorBrush(this.ItemsAltBackColor);
            // The first body row uses the alternate colour. Both brushes are created once per
            // render so that the toggle below can compare against these exact instances.
            Brush runningAltbackBrush = itemsAltbackBrush;

            //Draw the headers                        
            if (this.ShowHeaders)
            {
                // The header band spans the full width and is one RowHeight tall, and rowStart
                // then skips past it.
                dc.DrawRectangle(new SolidColorBrush( this.HeadersBackColor), null, new Rect(0, 0, this.Width , this.RowHeight));
                rowStart = rowStart + this.RowHeight;
            }

            //Draw the rows
            // Rows are drawn until the control height is reached, so the number of rows follows
            // Height and RowHeight, not RowCount; with 90 and 30 that gives a header and two rows,
            // the last row at 60.
            while (rowStart < this.Height) {

                // Each band is drawn at full width and full RowHeight, even when it runs past
                // Height. For example, with Height 100 and RowHeight 30, the band that starts at
                // 90 is still 30 tall.
                dc.DrawRectangle(runningAltbackBrush, null, new Rect(0, rowStart, this.Width, this.RowHeight));
                rowStart = rowStart + this.RowHeight;
                // Switch bgBrushes
                runningAltbackBrush = runningAltbackBrush.Equals(itemsbackBrush) ? itemsAltbackBrush : itemsbackBrush ;
            }

            //Draw the scrollbar
            if (this.ShowScrollbar && this.ScrollbarWidth>0)
            {
                // The strip is drawn after the rows, so it covers their right edge for the full
                // height, header included, starting at x = Width - ScrollbarWidth.
                dc.DrawRectangle(new SolidColorBrush(this.ScrollbarBackColor), null, new Rect(this.Width - this.ScrollbarWidth, 0, this.ScrollbarWidth, this.Height));
            }

            //Draw the outer rectangle that indicates we are selected
            if (IsSelected)
            {
               
                // Two 1-pixel orange outlines, the second inset by one pixel, form a 2-pixel
                // frame. They are drawn last so the frame sits above everything else.
                dc.DrawRectangle(null,
                                 new Pen(new SolidColorBrush(Colors.Orange), 1),
                                 new Rect(0, 0, this.Width-1, this.Height-1));
                dc.DrawRectangle(null,
                                 new Pen(new SolidColorBrush(Colors.Orange),1 ),
                                  new Rect(1, 1, this.Width-3, this.Height-3));

            }
            base.OnRender(dc);
        }

        #endregion

    }
}
