/*
 * Defines what a project-type plugin supplies: toolbox images and names, a default window control,
 * accepted file headers, and lookup of controls by type name. Saving, opening, deleting files and
 * viewing source each take the default window control as their root. ProjectChanged is settable
 * from both sides.
 */
using GlideStudioCore.Helpers;
using System.Windows.Media;
using System.Xml;

namespace GlideStudioCore.Interface
{
	public interface IPlugin
	{
		ImageSource ProjectTypeImage { get; }
		ImageSource[] ControlListImages { get; }
		string[] ControlListNames { get; }
		IGlideControl DefaultWindowControl { get; }
		bool ProjectChanged { get; set; }
		string ProjectTypeName { get; }
		FileHeader[] AcceptedHeaders { get; }

		string AssemblyLocation { get; set; }

		string AssemblyName { get; set; }

		IGlideControl ControlByTypeName( string typeName );

		string SaveProject( IGlideControl defaultWindow );

		void DeleteFile( string filename, IGlideControl defaultWindow );

		bool OpenProject( XmlReader xmlreader, IGlideControl defaultWindow );
		string ViewSource( IGlideControl defaultWindow );
	}
}
