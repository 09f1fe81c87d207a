using GlideStudio.Helpers.TypeDef;
using GlideStudioCore;
using System.Collections.ObjectModel;
using System.Linq;

namespace GlideStudio.Helpers
{
    /// <summary>
    /// The treeView helper class to help populate the project list view treeView
    /// </summary>
    public class TreeViewProjectItemsClass : System.ComponentModel.INotifyPropertyChanged
    {
        private Control glideControl;
        private bool isExpanded;
        private bool isSelected;
        private string name;
        private TabData tag;

        /// <summary>
        /// updates the notify property changed event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Creates a treeView item setting the items as a observable collection helps update the view during runtime
        /// </summary>
        public TreeViewProjectItemsClass()
        {
            // Created once and never replaced, since the setter is private; bindings to Items stay
            // valid and see adds and removes at runtime.
            Items = new ObservableCollection<TreeViewProjectItemsClass>();
        }

        /// <summary>
        /// Gets the glide control instance
        /// </summary>
        public Control GlideControl
        {
            get { return glideControl; }
            set
            {
                glideControl = value;
                // Each setter raises the event even when the value is unchanged, so assigning the
                // same value still refreshes the tree view.
                OnPropertyChanged("GlideControl");
            }
        }

        /// <summary>
        /// Gets boolean isExpanded flag
        /// </summary>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets boolean isSelected flag
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets treeView child items of the current treeView item
        /// </summary>
        public ObservableCollection<TreeViewProjectItemsClass> Items { get; private set; }

        /// <summary>
        /// Gets treeView item name user defined via rename context menu or project settings
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets tab data structure consisting of the many child controls any where from 0 to glide controls
        /// </summary>
        public TabData Tag
        {
            get { return tag; }
            set
            {
                tag = value;
                OnPropertyChanged("Tag");
            }
        }
        /// <summary>
        /// Copying the handler to a local first would keep a handler removed on another thread from
        /// turning the null check stale.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }
}
