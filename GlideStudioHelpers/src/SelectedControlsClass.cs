using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PropertyTools;

using System.ComponentModel;
using GlideStudioCore;
using PropertyTools.DataAnnotations;
using GlideStudioCore.Interface;

namespace GlideStudio.Helpers
{
    /// <summary>
    /// The selected control class for multiple properties per control
    /// </summary>
    public class SelectedControlsClass : Observable
    {
        ArrayList iGlideControls;
        ArrayList iGlideSettings;

        /// <summary>
        /// Sets the capacity (number) of controls should match Settings property on propertyGrid
        /// </summary>
        /// <param name="capacity"></param>
        public SelectedControlsClass(int capacity)
        {
            // Reset assigns Settings before Controls because the Controls setter calls
            // Settings.Clear and would throw on a null Settings.
            Reset = capacity;
        }

        /// <summary>
        /// Gets or set the capacity of both Controls and Settings
        /// </summary>
        public int Capacity
        {
            get
            {
                return Controls.Capacity;
            }

            set
            {
                Controls.Capacity = value;
                Settings.Capacity = value;
                // The string is not a property name, so bindings listening for "Capacity" are not
                // notified by this.
                RaisePropertyChanged("Settings Capacity Changed");
            }
        }

        /// <summary>
        /// Gets or sets the array-list for all glide controls
        /// </summary>
        public ArrayList Controls
        {
            get
            {
                return this.iGlideControls;
            }

            set
            {
                iGlideControls = value;

                // The old settings objects are unsubscribed, so a control replaced this way stops
                // forwarding change events to this class.
                UnsubscribeSettings();
                Settings.Clear();
                var tempGlideSettings = new ArrayList();
                
                // Every element must be a Control that implements IGlideControl; any other element
                // throws on the cast.
                foreach (Control control in value)
                {
                    ((IGlideControl)control).GlideSettings.PropertyChanged += IGlideSettingsPropertyChanged;
                    tempGlideSettings.Add(((IGlideControl)control).GlideSettings);
                }

                Settings = tempGlideSettings; 

                RaisePropertyChanged("Controls");
            }
        }

        /// <summary>
        /// Gets the number of controls and associated glideControl settings within this class
        /// </summary>
        public int Count
        {
            get
            {
                return Controls.Count;
            }
        }

        /// <summary>
        /// sets / removes a control and associated glideControl settings the capacity
        /// </summary>
        public int RemoveAt
        {
            set
            {
                // Reads before removing so the handler can be detached; an out-of-range index
                // throws here, before either list changes.
                var temp = Controls[value] as Control;
                if (temp != null)
                {
                    ((IGlideControl)temp).GlideSettings.PropertyChanged -= IGlideSettingsPropertyChanged;
                }
                
                //Remove from glide control, glide settings array list
                Settings.RemoveAt(value);
                // Settings and Controls are kept index-aligned: item i of Settings is the
                // GlideSettings of item i of Controls.
                Controls.RemoveAt(value);

                // For index 2 this raises "Settings Removed At 2", a message rather than a
                // property name.
                RaisePropertyChanged("Settings Removed At " + value);
            }
        }

        /// <summary>
        /// Resets the capacity of the selected items array list collection
        /// </summary>
        public int Reset
        {
            set
            {
                // An existing Settings list is kept, so the Controls setter unsubscribes it.
                Settings = Settings ?? new ArrayList(value);
                Controls = new ArrayList(value);
                RaisePropertyChanged("Settings Reset");
            }
        }

        /// <summary>
        /// Sets / Gets the settings of a associated control / cast as glide control.
        /// </summary>
        [ItemsSourceProperty("Settings")]
        public ArrayList Settings
        {
            get
            {
                return this.iGlideSettings;
            }
            set
            {
                this.iGlideSettings = value;
                RaisePropertyChanged("Settings");
            }
        }

        /// <summary>
        /// Append a control to the selected control item
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public int Append(Control control)
        {
            ((IGlideControl)control).GlideSettings.PropertyChanged += IGlideSettingsPropertyChanged;
            Controls.Add(control);

            // Returns the Settings index, which equals the Controls index only while both lists
            // have the same length.
            return Settings.Add(((IGlideControl)control).GlideSettings);
        }

        /// <summary>
        /// Clears the selected controls capacity
        /// </summary>
        public void Clear()
        {
            UnsubscribeSettings();

            // Clears the existing lists in place and raises no change event, so listeners see no
            // notification from Clear.
            Settings.Clear();
            Controls.Clear();
        }

        /// <summary>
        /// inserts a control at the beginning of the array list
        /// </summary>
        /// <param name="control"></param>
        /// <param name="index"></param>
        public void Insert(Control control, int index)
        {
            ((IGlideControl)control).GlideSettings.PropertyChanged += IGlideSettingsPropertyChanged;
            Controls.Insert(index, control);
            // Inserting into both lists at the same index keeps them aligned; index may equal
            // Count to append.
            Settings.Insert(index, ((IGlideControl)control).GlideSettings);
        }

        /// <summary>
        /// Removes the glide control from the selected control List
        /// </summary>
        /// <param name="control"></param>
        public void Remove(Control control)
        {
            ((IGlideControl)control).GlideSettings.PropertyChanged -= IGlideSettingsPropertyChanged;
            // A control not in the list is ignored by ArrayList.Remove, yet its handler is still
            // detached.
            Controls.Remove(control);
            Settings.Remove(((IGlideControl)control).GlideSettings);
            RaisePropertyChanged("Settings Removed");
        }

        /// <summary>
        /// Sets the class selected control glide settings base on index
        /// </summary>
        /// <param name="control"></param>
        /// <param name="index"></param>
        public void SetValue(Control control, int index)
        {
            // The settings previously at this index are unsubscribed before the new ones are
            // subscribed, so a replaced control stops raising events through this class.
            var replaced = this.iGlideSettings[index] as IGlideSettings;
            if (replaced != null)
            {
                replaced.PropertyChanged -= IGlideSettingsPropertyChanged;
            }
            ((IGlideControl)control).GlideSettings.PropertyChanged += IGlideSettingsPropertyChanged;
            this.iGlideControls[index] = control;
            this.iGlideSettings[index] = ((IGlideControl)control).GlideSettings;
        }

        /// <summary>
        /// Detaches this class from every settings object in Settings. Only IGlideSettings entries
        /// are unsubscribed; anything else in the list is skipped.
        /// </summary>
        void UnsubscribeSettings()
        {
            foreach (var settings in iGlideSettings.OfType<IGlideSettings>())
            {
                settings.PropertyChanged -= IGlideSettingsPropertyChanged;
            }
        }

        /// <summary>
        /// Forwards each property change from any selected control's settings under the same name,
        /// so the grid updates for the whole selection.
        /// </summary>
        void IGlideSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }
    }
}
