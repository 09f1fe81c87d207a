// Stand-in for PropertyTools (not served by NuGet here): only the members that GlideStudio calls.
// The grid itself is the Windows Forms PropertyGrid, hosted in WPF.
using System.Collections;
using System.Linq;
using System.Windows.Forms.Integration;

namespace PropertyTools.Wpf
{
    /// <summary>
    /// Property grid that shows and edits the properties the selected objects have in common
    /// </summary>
    public class PropertyGrid : WindowsFormsHost
    {
        readonly System.Windows.Forms.PropertyGrid grid = new System.Windows.Forms.PropertyGrid();

        /// <summary>
        /// Creates the property grid
        /// </summary>
        public PropertyGrid()
        {
            Child = grid;
        }

        /// <summary>
        /// Gets or sets the objects to edit; setting them, even to the same objects, reads their
        /// values again
        /// </summary>
        public IEnumerable SelectedObjects
        {
            get
            {
                return grid.SelectedObjects;
            }

            set
            {
                grid.SelectedObjects = value.Cast<object>().ToArray();
                grid.Refresh();
            }
        }
    }
}
