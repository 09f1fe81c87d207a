/*
 * Settings expose a read-only Name and raise property-change notifications.
 */
using System.ComponentModel;

namespace GlideStudioCore.Interface
{
	public interface IGlideSettings : INotifyPropertyChanged
	{
		string Name { get; }
	}
}
