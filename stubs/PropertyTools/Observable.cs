// Stand-in for PropertyTools (not served by NuGet here): only the members that GlideStudio calls.
using System.ComponentModel;

namespace PropertyTools
{
    /// <summary>
    /// Base class that raises PropertyChanged for its derived classes
    /// </summary>
    public class Observable : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event for the given property name
        /// </summary>
        /// <param name="propertyName"></param>
        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
