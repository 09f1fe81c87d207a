/*
 * A Grid-based designer element that turns mouse input into drag state. A press within 8 units of
 * the right or bottom edge starts horizontal, vertical or corner resizing, and a press anywhere
 * else starts a move. Hovering with no drag active records a size direction, which SetCursor maps
 * to a cursor. Position lives in Margin.Left and Margin.Top through X and Y. A size change sets a
 * flag, and the next mouse-up clears the drag flags and raises ControlSizeChangedEvent once.
 */
using GlideStudioCore.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GlideSizeDirections = GlideStudioCore.Helpers.Enumerations.GlideSizeDirections;

namespace GlideStudioCore
{
	public class Control : Grid
	{

		#region Messages
		public event ControlSizeChangedEventHandler ControlSizeChangedEvent;
		/// <summary>
		/// Starts true, so the first mouse-up raises the event even if the size never changed.
		/// </summary>
		bool sizechanged = true;


		public void ControlSizeChanged( Object sender, System.Windows.SizeChangedEventArgs e )
		{
			sizechanged = true;
		}

		/// <summary>
		/// Does nothing when there are no subscribers; the control itself is passed as the event's
		/// Source.
		/// </summary>
		public void RaiseControlSizeChangedEvent( Size size )
		{
			if( ControlSizeChangedEvent != null )
			{
				ControlSizeChangedEvent( new ControlSizeChangedEventArgs( size, this ) );
			}
		}


		#endregion
		bool b_isInToolBox = false;
		public bool InToolBox
		{
			get { return b_isInToolBox; }
			set { b_isInToolBox = value; }
		}
		/// <summary>
		/// Width, in layout units, of the band along the right and bottom edges that counts as a
		/// resize handle.
		/// </summary>
		private const int MouseOffset = 8;

		private bool sizeV = false;

		public bool SizeH
		{
			get { return sizeH; }
			set { sizeH = value; }
		}

		public bool SizeV
		{
			get { return sizeV; }
			set { sizeV = value; }
		}

		public bool Move
		{
			get { return move; }
			set { move = value; }
		}

		public GlideSizeDirections SizeDirection
		{
			get { return _sizeDirection; }
			set { _sizeDirection = value; }
		}

		public int X
		{
			get
			{
				// Truncated to int, so a left margin of 12.7 reads back as 12.
				return ( int )( ( Thickness )GetValue( FrameworkElement.MarginProperty ) ).Left;
			}

			set
			{
				//Left Offset
				var margin = new Thickness( value, Margin.Top, Margin.Right, Margin.Bottom );
				this.Margin = margin;
				SetValue( FrameworkElement.MarginProperty, margin );
			}
		}

		public int Y
		{
			get
			{
				return ( int )( ( Thickness )GetValue( FrameworkElement.MarginProperty ) ).Top;
			}

			set
			{
				//Top Offset
				SetValue( FrameworkElement.MarginProperty, new Thickness( Margin.Left, value, Margin.Right, Margin.Bottom ) );
			}
		}


		bool sizeH = false;
		bool move = false;

		bool isselected = false;
		GlideSizeDirections _sizeDirection = GlideSizeDirections.Na;
		private string _oldname;

		public string OldName
		{
			get { return _oldname; }
			set { _oldname = value; }
		}


		public bool IsSelected
		{
			get { return isselected; }
			set
			{
				isselected = value;
				InvalidateVisual();
			}
		}

		Interface.IGlideSettings settings;

		public Interface.IGlideSettings GlideSettings
		{
			get { return settings; }
			set { settings = value; }
		}

		/// <summary>
		/// SizeChanged only sets a flag here; the event itself is raised on mouse-up.
		/// </summary>
		public Control()
		{
			SnapsToDevicePixels = true;
			UseLayoutRounding = true;
			X = 0;
			Y = 0;
			Margin = new Thickness( 0, 0, 0, 0 );
			SizeChanged += new SizeChangedEventHandler( ControlSizeChanged );
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			// Runs only when no drag is active, so the direction stays fixed during a drag and the
			// base handler is skipped.
			if( ( move || sizeH || sizeV ) == false )
			{
				// With Width 100 and Height 50, a point at (95, 45) gives Nwse and (95, 20) gives
				// We. If Width or Height is unset (NaN), these comparisons are false.
				if( e.GetPosition( this ).X >= Width - MouseOffset )
				{
					if( e.GetPosition( this ).Y >= Height - MouseOffset )
						SizeDirection = GlideSizeDirections.Nwse;
					else
						SizeDirection = GlideSizeDirections.We;
				}
				else if( e.GetPosition( this ).Y >= Height - MouseOffset )
				{
					SizeDirection = GlideSizeDirections.Ns;
				}
				else
				{
					SizeDirection = GlideSizeDirections.All;
				}
				base.OnMouseMove( e );
			}
		}

		protected override void OnMouseDown( MouseButtonEventArgs e )
		{
			// Once a flag is set, further presses are ignored until mouse-up clears it.
			if( ( move || sizeH || sizeV ) == false )
			{
				// With Width 100 and Height 50, a press at (95, 20) sets only sizeH, and a press
				// at (30, 48) sets only sizeV.
				if( e.GetPosition( this ).X >= Width - MouseOffset )
				{
					if( e.GetPosition( this ).Y >= Height - MouseOffset )
					{
						sizeH = true;
						sizeV = true;
					}
					else
					{
						sizeH = true;
					}
				}
				else
				{
					if( e.GetPosition( this ).Y >= Height - MouseOffset )
					{
						sizeV = true;
					}
					else
					{
						move = true;
					}
				}
				base.OnMouseDown( e );
			}
		}

		protected override void OnMouseUp( MouseButtonEventArgs e )
		{
			sizeH = false;
			sizeV = false;
			move = false;
			SizeDirection = GlideSizeDirections.Na;
			// The event fires once per mouse-up that follows one or more size changes.
			if( sizechanged )
			{
				sizechanged = false;
				RaiseControlSizeChangedEvent( new Size( this.Width, this.Height ) );
			}

			base.OnMouseUp( e );
		}

		/// <summary>
		/// Must be called after SizeDirection changes; Na gives the arrow cursor.
		/// </summary>
		public void SetCursor()
		{
			switch( SizeDirection )
			{
				case GlideSizeDirections.Na:
					Cursor = Cursors.Arrow;
					break;
				case GlideSizeDirections.Ns:
					Cursor = Cursors.SizeNS;
					break;
				case GlideSizeDirections.Nwse:
					Cursor = Cursors.SizeNWSE;
					break;
				case GlideSizeDirections.We:
					Cursor = Cursors.SizeWE;
					break;
				case GlideSizeDirections.All:
					Cursor = Cursors.SizeAll;
					break;
			}
		}
	}
}
