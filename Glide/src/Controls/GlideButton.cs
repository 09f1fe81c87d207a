using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Glide.Helpers;
using Glide.Settings;
using GlideStudioCore;
using GlideStudioCore.Interface;
using GlideFont=Glide.Helpers.GlideFonts.GlideFont;


namespace Glide.Controls{
	/// <summary>
	/// This class is a button control with a Glide Style GUI. 
	/// </summary>
public class GlideButton : GlideStudioCore.Control,IGlideControl {
	private System.Windows.Controls.UIElementCollection uiElementCollection = null;
	private string file;

	private readonly CultureInfo cultureInfo;
	private Point sizeRef;
	private Typeface typeface;
	private FontFamily fontFamily;

	private int alpha;
	private int fontSize;
	private string text;
	private Color tintColor;
	private int tintAmount;
	private Color disabledFontColor;
	private Color fontColor;

	private GlideFont gfont;



	/// <summary>
	/// Creates a new instance of the <see cref="GlideButton">GlideButton</see> class.
	/// </summary>
	public GlideButton(){
		this.tintColor=Colors.Black;
		this.tintAmount=0;

		this.fontColor=Colors.Black;
		this.disabledFontColor=Colors.Gray;

		this.text="GlideButton";

		this.gfont=GlideFont.Droid12;
		// The numeric value of the GlideFont is used both as the font size and as the argument to
		// DroidSans.
		this.fontSize=(int)this.gfont;
		this.fontFamily=GlideFonts.DroidSans((int)this.gfont);
		this.typeface=new Typeface(
			this.fontFamily
			,FontStyles.Normal
			,FontWeights.Normal
			,FontStretches.Normal
		);

		this.alpha=255;

		this.InToolBox=true;

		this.Name="GlideButton";

		this.X=0;
		this.Y=0;

		this.Width=80;
		this.Height=32;

		this.AllowDrop=true;
		this.Focusable=true;
		this.SetValue(Panel.BackgroundProperty,new  SolidColorBrush(Colors.Transparent));

		this.HorizontalAlignment=HorizontalAlignment.Left;
		this.VerticalAlignment=VerticalAlignment.Top;

		this.GlideSettings=new GlideButtonSettings(this);

		this.SizeChanged+=this.GlideButtonSizeChanged;
	}


	/// <summary>
	/// Creates a new instance of the <see cref="GlideButton">GlideButton</see> class.  This class
	/// only copies the glide related properties of the passed in parameter.
	/// </summary>
	/// <param name="glideButton">The <see cref="GlideButton">GlideButton</see> to copy.</param>
	public GlideButton(GlideButton glideButton){
		this.cultureInfo=glideButton.cultureInfo;
		this.sizeRef=glideButton.sizeRef;
		this.text=glideButton.Text;
		this.tintColor=glideButton.TintColor;
		this.tintAmount=glideButton.TintAmount;
		this.fontColor=glideButton.FontColor;
		this.disabledFontColor=glideButton.DisabledFontColor;
		this.gfont=glideButton.gfont;
		this.fontSize=glideButton.fontSize;
		this.fontFamily=glideButton.fontFamily;
		this.typeface=glideButton.typeface;
		this.alpha=glideButton.Alpha;

		this.InToolBox=glideButton.InToolBox;
		this.X=glideButton.X;
		this.Y=glideButton.Y;
		this.Width=glideButton.Width;
		this.Height=glideButton.Height;
		this.Name=glideButton.Name;
		this.AllowDrop=glideButton.AllowDrop;
		this.HorizontalAlignment=glideButton.HorizontalAlignment;
		this.VerticalAlignment=glideButton.VerticalAlignment;

		this.SetValue(Panel.BackgroundProperty,glideButton.GetValue(Panel.BackgroundProperty));

		this.SizeH=glideButton.SizeH;
		this.SizeV=glideButton.SizeV;
		this.Move=glideButton.Move;

		this.GlideSettings=new GlideButtonSettings(this);

		this.SizeChanged+=this.GlideButtonSizeChanged;
	}



	#region Properties
	/// <summary>
	/// This is used internally by Glide Studio and is not intended for consumers.
	/// </summary>
	public UIElementCollection UiElementCollection{
		get{return this.uiElementCollection;}
		set{this.uiElementCollection=value;}
	}

	/// <summary>
	/// This is used internally by Glide Studio and is not intended for consumers.
	/// </summary>
	public string File{
		get{return this.file;}
		set{this.file=value;}
	}

	/// <summary>
	/// This is used internally by Glide Studio and is not intended for consumers.
	/// </summary>
	public bool IsContainer{get{return false;}}

	/// <summary>
	/// Gets or sets the text for the button control.
	/// </summary>
	public string Text{
		get{return this.text;}
		set{
			this.text=value;
			this.InvalidateVisual();
		}
	}

	/// <summary>
	/// Gets or sets the tint color of this button.  The value can be changed in combination
	/// with the <see cref="TintAmount">TintAmount</see> to give the button a tinted look.
	/// </summary>
	public Color TintColor{
		get{return this.tintColor;}
		set{
			this.tintColor=value;
			this.InvalidateVisual();
		}
	}

	/// <summary>
	/// Gets or sets the alpha value of the <see cref="TintColor">TintColor</see> applied to button.
	/// </summary>
	public int TintAmount{
		get{return this.tintAmount;}
		set{
			// Values outside 0..255 are ignored and the previous value is kept, so the byte cast
			// in OnRender never wraps; for example, 300 leaves the value unchanged.
			if(value>255){return;}
			if(value<0){return;}
			this.tintAmount=value;
			this.InvalidateVisual();
		}
	}

	/// <summary>
	/// Gets or sets the alpha value of the button.
	/// </summary>
	public int Alpha{
		get{return this.alpha;}
		set{
			// Values outside 0..255 are ignored rather than clamped, so the (byte) casts in
			// OnRender stay exact.
			if(value>255){return;}
			if(value<0){return;}
			this.alpha=value;
			this.InvalidateVisual();
		}
	}

	/// <summary>
	/// Gets or sets the <see cref="Color">Color</see> of the <see cref="Text">Text</see> when this
	/// button is disabled.  This means that the <see cref="GlideWindow">GlideWindow</see> is not
	/// activated.
	/// </summary>
	public Color DisabledFontColor{
		get{return this.disabledFontColor;}
		set{
			this.disabledFontColor=value;
			this.InvalidateVisual();
		}
	}

	/// <summary>
	/// Gets or sets the <see cref="Color">Color</see> of the <see cref="Text">Text</see> when the
	/// button is enabled.  This means that the <see cref="GlideWindow">GlideWindow</see> is activated.
	/// </summary>
	public Color FontColor{
		get{return this.fontColor;}
		set{
			this.fontColor=value;
			this.InvalidateVisual();
		}
	}

	/// <summary>
	/// Gets or sets the <see cref="GlideFont">GlideFont</see> of the <see cref="Text">Text</see>.
	/// </summary>
	public GlideFont GFont{
		get{return this.gfont;}
		set{
			this.gfont=value;
			// The size, family and typeface all come from this one value and must be updated
			// together.
			this.fontSize=(int)value;
			this.fontFamily=GlideFonts.DroidSans((int)value);
			this.typeface=new Typeface(
				this.fontFamily
				,FontStyles.Normal
				,FontWeights.Normal
				,FontStretches.Normal
			);
			this.InvalidateVisual();
		}
	}
	#endregion


	#region Events
	/// <summary>
	/// This method is called when the size of button needs to be changed.  This method ensures
	/// that the <see cref="Height">Height</see> and <see cref="Width">Width</see> are always
	/// greater than or equal to 32 pixels and don't go below that.
	/// </summary>
	protected void GlideButtonSizeChanged(object sender,SizeChangedEventArgs e){
		// This keeps the control at least 32 by 32. Setting Height here raises SizeChanged again,
		// and the condition is then false.
		if(e.NewSize.Height<32){
			this.Height=32;
		}
		if(e.NewSize.Width<32){
			this.Width=32;
		}
	}
	#endregion


	#region Private Methods
	/// <summary>
	/// This method is an override of the MouseMove method.  It resizes the button control or
	/// starts dragging it, depending on the current sizing and move state.
	/// </summary>
	protected override void OnMouseMove(MouseEventArgs e){
		SetCursor();
		if(this.SizeH||this.SizeV){
			// Returning here also skips the sizeRef update, so movement made without the button
			// pressed is not counted later.
			if(e.LeftButton!=MouseButtonState.Pressed){return;}
			// Each resize adds the pointer movement since the last recorded point; for example,
			// with sizeRef.X at 70 and the pointer at 75, the width grows by 5.
			if(this.SizeH){this.Width+=e.GetPosition(this).X-this.sizeRef.X;}
			if(this.SizeV){this.Height+=e.GetPosition(this).Y-this.sizeRef.Y;}
		}
		else if(this.Move){
			var wrapper=new DataObject();
			wrapper.SetData("Object",this);

			// A drag from the toolbox starts a copy whatever the button state, while a button on
			// the canvas only moves with the left button held. DoDragDrop blocks until the drop
			// ends.
			if(this.InToolBox){DragDrop.DoDragDrop(this,wrapper,DragDropEffects.Copy);}
			else{
				if(e.LeftButton==MouseButtonState.Pressed){
					DragDrop.DoDragDrop(this,wrapper,DragDropEffects.Move);
				}
			}

			// Move is cleared after every attempt, so one gesture starts at most one drag. The
			// return skips the sizeRef update and the base handler.
			this.Move=false;
			return;
		}
		// This records the pointer position that the next resize step measures from.
		this.sizeRef.X=e.GetPosition(this).X;
		this.sizeRef.Y=e.GetPosition(this).Y;

		base.OnMouseMove(e);
	}

	/// <summary>
	/// This method is an override of the Render method.  This method renders the button control.
	/// </summary>
	protected override void OnRender(DrawingContext dc){
		// xaml colors
		var trasparentWhite=Color.FromArgb((byte)this.alpha,212,212,212);
		// The button alpha fades only these base colours; the orange selection pen is not faded.
		var darkGray=Color.FromArgb((byte)this.alpha,102,102,102);
		var white=Color.FromArgb((byte)this.alpha,255,255,255);
		var orange=Colors.Orange;

		// xaml brushes
		var bgBrush1=new LinearGradientBrush(trasparentWhite,darkGray,90);
		var bgBrush2=new LinearGradientBrush(white,trasparentWhite,90);
		var tBrush=new SolidColorBrush(trasparentWhite);

		// xaml pens
		var borderPen=new Pen(bgBrush1,1);
		var topPen=new Pen(tBrush,1);

		var selectPen=new Pen(new SolidColorBrush(orange),1);


		//start xaml copy
		dc.DrawRoundedRectangle(
			bgBrush2
			,null
			,new Rect(0
				,0
				,this.Width-1
				,this.Height-2)
				,3
				,3);
		dc.DrawRoundedRectangle(
			null
			,borderPen
			,new Rect(0
				,0
				,this.Width-1
				,this.Height-2)
				,3
				,3);
		dc.DrawLine(topPen,new Point(3,this.Height-1),new Point(this.Width-3,this.Height-1));

		var formattedText=new FormattedText(
			this.Text
			,CultureInfo.CurrentUICulture
			,FlowDirection.LeftToRight
			,this.typeface
			,(int)this.gfont
			,new SolidColorBrush(this.FontColor)
		);
		formattedText.TextAlignment=TextAlignment.Center;
		formattedText.Trimming=TextTrimming.None;
		// Starting at x 1 with a width of Width-2 leaves one pixel at each side; the text is a
		// single line with no trimming.
		formattedText.MaxTextWidth=this.Width-2;
		formattedText.MaxTextHeight=this.Height;
		formattedText.MaxLineCount=1;

		// A TintAmount of 0 skips the overlay completely.
		if(this.TintAmount!=0){
			// since alpha supplied is sometimes invalid
			this.tintColor.A=(byte)this.TintAmount;
			dc.DrawRectangle(
				new SolidColorBrush(this.tintColor)
				,null
				,new Rect(0
					,0
					,this.Width-1
					,this.Height-2)
			);
		}
		// The text top is placed at half the height minus half the font size (integer division);
		// for example, Height 32 and fontSize 12 give y = 16 - 6 = 10.
		dc.DrawText(formattedText,new Point(1,(this.Height/2)-(this.fontSize/2)));

		if(this.IsSelected){
			// Two nested orange outlines, one full size and one inset by 1, draw a 2-pixel
			// selection frame.
			dc.DrawRoundedRectangle(
				null
				,selectPen
				,new Rect(0
					,0
					,this.Width-1
					,this.Height-1)
					,3
					,3);
			dc.DrawRoundedRectangle(
				null
				,selectPen
				,new Rect(1
					,1
					,this.Width-3
					,this.Height-3)
					,3
					,3);
		}

		base.OnRender(dc);
	}
	#endregion
}
}
