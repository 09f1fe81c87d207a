using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Media;
using Glide.Controls;
using GlideStudioCore.Interface;
using PropertyTools.DataAnnotations;


namespace Glide.Settings{
	/// <summary>
	/// This class represents the settings associated with a <see cref="GlideWindow">GlideWindow</see> class.
	/// </summary>
public class GlideWindowSettings : IGlideSettings, INotifyPropertyChanged {
	/// <summary>
	/// Every property reads and writes through to this window, and the settings object keeps no
	/// values of its own.
	/// </summary>
	private readonly GlideWindow glideWindow;


	/// <summary>
	/// Creates a new instance of the <see cref="GlideWindowSettings">GlideWindowSettings</see> class.
	/// </summary>
	/// <param name="glideWindow">The <see cref="GlideWindow">GlideWindow</see> instance to which this class is associated.</param>
	public GlideWindowSettings(GlideWindow glideWindow){
		this.glideWindow=glideWindow;
	}


	#region Events
	/// <summary>
	/// Occurs when a property is updated which can contain a new value.
	/// </summary>
	public event PropertyChangedEventHandler PropertyChanged;
	#endregion


	#region Properties
	/// <summary>
	/// Gets or sets the background color of the <see cref="GlideWindow">GlideWindow</see>.
	/// </summary>
	[Category("Appearance")]
	public Color BackColor{
		get{return glideWindow.BackColor;}
		set{
			glideWindow.BackColor=value;
			RaisePropertyChanged("BackColor");
		}
	}

	/// <summary>
	/// Gets or sets the border color of the <see cref="GlideWindow">GlideWindow</see>.
	/// This property is for design time purposes only.
	/// </summary>
	[Category("Appearance")]
	[Description("Design Time Only Property")]
	public Color BorderColor{
		get{return glideWindow.BorderColor;}
		set{
			glideWindow.BorderColor=value;
			RaisePropertyChanged("BorderColor");
		}
	}

	/// <summary>
	/// Gets or sets the name of the <see cref="GlideWindow">GlideWindow</see>.  This name is how the
	/// control is referenced in the xml file.
	/// </summary>
	[Category("Design")]
	public string Name{
		get{return glideWindow.Name;}
		set{
			// The current name must be captured before it is overwritten, so the window keeps both
			// the previous and the new name.
			glideWindow.OldName=glideWindow.Name;
			glideWindow.Name=value;
			RaisePropertyChanged("Name");
		}
	}

	/// <summary>
	/// Gets or sets the width of the <see cref="GlideWindow">GlideWindow</see>.
	/// </summary>
	[Category("Layout")]
	[Spinnable(1,10,0,int.MaxValue)]
	public double Width{
		get{return glideWindow.Width;}
		set{
			// Values below 320 are raised to 320 rather than rejected, so the window is never
			// narrower than 320; for example, 200 is stored as 320. The grid's spinner allows
			// values down to 0, and this setter then lifts them.
			if(value<320){value=320;}

			glideWindow.Width=value;
			RaisePropertyChanged("Width");
		}

	}

	/// <summary>
	/// Gets or sets the height of the <see cref="GlideWindow">GlideWindow</see>.
	/// </summary>
	[Category("Layout")]
	[Spinnable(1,10,0,int.MaxValue)]
	public double Height{
		get{return glideWindow.Height;}
		set{
			// Values below 240 are raised to 240, so the window is never shorter than 240; for
			// example, 100 is stored as 240.
			if(value<240){value=240;}

			glideWindow.Height=value;
			RaisePropertyChanged("Height");
		}

	}

	/// <summary>
	/// Gets or sets the X coordinate of the <see cref="GlideWindow">GlideWindow</see>.
	/// This property is set to read only and setting it always sets the value to 0.
	/// </summary>
	[Category("Layout")]
	[ReadOnly(true)]
	public double X{
		get{return glideWindow.X;}
		// Any value written is discarded; the window's X is always set to 0.
		set{glideWindow.X=0;}

	}

	/// <summary>
	/// Gets or sets the Y coordinate of the <see cref="GlideWindow">GlideWindow</see>.
	/// This property is set to read only and setting it always sets the value to 0.
	/// </summary>
	[Category("Layout")]
	[ReadOnly(true)]
	public double Y{
		get{return glideWindow.Y;}
		// Any value written is discarded; the window's Y is always set to 0.
		set{glideWindow.Y=0;}

	}
	#endregion


	#region Methods
	/// <summary>
	/// This method raises the <see cref="PropertyChanged">PropertyChanged</see> event.
	/// </summary>
	/// <param name="property"></param>
	protected void RaisePropertyChanged(string property){
		Debug.WriteLine("GlideWindowSettings.RaisePropertyChanged on "+property);
		// The handler is copied to a local so that a handler removed between the null check and
		// the call cannot cause a null invocation.
		var eventHandler=this.PropertyChanged;
		if(eventHandler!=null){
			eventHandler(this,new PropertyChangedEventArgs(property));
		}
	}
	#endregion
}
}
