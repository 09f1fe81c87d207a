/*
 * Designer controls report whether they are containers and expose their settings.
 */
namespace GlideStudioCore.Interface
{
	public interface IGlideControl
	{
		bool IsContainer { get; }
		IGlideSettings GlideSettings { get;}
	}
}
