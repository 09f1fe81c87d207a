/*
 * Handler type for size events; the sender arrives in the data's Source.
 */
namespace GlideStudioCore.Helpers
{
	public delegate void ControlSizeChangedEventHandler( ControlSizeChangedEventArgs e );
}
