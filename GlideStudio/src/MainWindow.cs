/*
 * Runs the designer: it builds every plug-in found beside the program, makes the first one active,
 * fills a toolbox from that plug-in's control list and lays out the menu, side panels and design
 * surface. ShowWindow puts one window control on the surface, hooks it and its direct children,
 * rebuilds the project tree and control picker, and selects the window. Clicks, tree and picker
 * choices all go through Select, which keeps the shared selection and the controls' IsSelected
 * flags in step and then pushes the selection into the property grid. Every edit, resize or drop
 * sets the active plug-in's ProjectChanged flag; saving and opening clear it, and closing the
 * window checks it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;
using GlideStudio.Helpers;
using GlideStudio.Helpers.TypeDef;
using GlideStudioCore.Interface;
using Microsoft.Win32;
using PropertyTools.Wpf;
using Control = GlideStudioCore.Control;

namespace GlideStudio
{
    /// <summary>
    /// The designer: toolbox and project tree, the design surface, the control picker and the
    /// property grid
    /// </summary>
    public class MainWindow : Window
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the plug-ins are loaded by the
        /// time it calls First; ToList runs the lazy LoadPlugins once, and if no plug-in is found,
        /// First throws.
        /// </summary>
        readonly List<IPlugin> plugins = LoadPlugins().ToList();
        readonly SelectedControlsClass selection = new SelectedControlsClass(0);
        readonly ScrollViewer surface = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        readonly TreeView projectTree = new TreeView();
        readonly ComboBox controlPicker = new ComboBox { DisplayMemberPath = "GlideControl.Name" };
        readonly PropertyGrid propertyGrid = new PropertyGrid();
        /// <summary>
        /// The active plug-in, which OpenClick replaces with the one that accepts the opened file.
        /// </summary>
        IPlugin plugin;
        /// <summary>
        /// The window control currently on the design surface; the menu actions and drops all work
        /// on it.
        /// </summary>
        Control window;

        /// <summary>
        /// Lays out the designer and shows a new project of the first plug-in
        /// </summary>
        public MainWindow()
        {
            plugin = plugins.First();
            Title = "GlideStudio - " + plugin.ProjectTypeName;
            Icon = plugin.ProjectTypeImage;

            var toolbox = new ListBox();
            var names = plugin.ControlListNames;
            var images = plugin.ControlListImages;
            // Names and images are paired by index, so the image array needs at least as many
            // entries as the name array.
            for (int i = 0; i < names.Length; i++)
            {
                // The Tag holds the control's name, which ToolboxEntryMouseMove sends as the drag
                // data and WindowDrop turns back into a control.
                var entry = new ListBoxItem { Tag = names[i] };
                entry.Content = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Children = { new Image { Source = images[i], Width = 16 }, new TextBlock { Text = names[i] } }
                };
                entry.MouseMove += ToolboxEntryMouseMove;
                toolbox.Items.Add(entry);
            }

            // Tree items take their children from Items and their text from Name, while the style
            // below binds expansion and selection both ways to the item objects.
            var treeTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding("Items") };
            treeTemplate.VisualTree = new FrameworkElementFactory(typeof(TextBlock));
            treeTemplate.VisualTree.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            projectTree.ItemTemplate = treeTemplate;
            projectTree.ItemContainerStyle = new Style(typeof(TreeViewItem))
            {
                Setters =
                {
                    new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay }),
                    new Setter(TreeViewItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay })
                }
            };
            // The as casts give null for anything that is not an item, such as an empty selection
            // after the sources are rebuilt, and Pick skips null.
            projectTree.SelectedItemChanged += (sender, e) => Pick((projectTree.SelectedItem as TreeViewProjectItemsClass)?.GlideControl);
            controlPicker.SelectionChanged += (sender, e) => Pick((controlPicker.SelectedItem as ComboBoxControlsIemClass)?.GlideControl);

            var fileMenu = new MenuItem { Header = "_File" };
            AddMenuItem(fileMenu, "_New", (sender, e) => ShowWindow((Control)plugin.DefaultWindowControl));
            AddMenuItem(fileMenu, "_Open...", OpenClick);
            AddMenuItem(fileMenu, "_Save...", SaveClick);
            AddMenuItem(fileMenu, "_View Source", ViewSourceClick);
            AddMenuItem(fileMenu, "_Delete...", DeleteClick);
            var menu = new Menu { Items = { fileMenu } };

            // A DockPanel's last child fills the space left over, so the tree, the property grid
            // and the surface are added last and without a dock.
            var left = new DockPanel { Width = 200 };
            AddDocked(left, toolbox, Dock.Top);
            left.Children.Add(projectTree);
            var right = new DockPanel { Width = 300 };
            AddDocked(right, controlPicker, Dock.Top);
            right.Children.Add(propertyGrid);
            var root = new DockPanel();
            AddDocked(root, menu, Dock.Top);
            AddDocked(root, left, Dock.Left);
            AddDocked(root, right, Dock.Right);
            root.Children.Add(surface);
            Content = root;

            ShowWindow((Control)plugin.DefaultWindowControl);
        }

        /// <summary>
        /// Creates each plug-in found in the .dll files beside the program
        /// </summary>
        static IEnumerable<IPlugin> LoadPlugins()
        {
            // Every .dll in the program's folder is loaded and searched, and the order GetFiles
            // returns decides which plug-in comes first.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                var assembly = Assembly.LoadFrom(file);
                foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IPlugin).IsAssignableFrom(t)))
                {
                    // Each plug-in class needs a public parameterless constructor for
                    // CreateInstance.
                    var loaded = (IPlugin)Activator.CreateInstance(type);
                    loaded.AssemblyLocation = file;
                    loaded.AssemblyName = assembly.GetName().Name;
                    yield return loaded;
                }
            }
        }

        static void AddMenuItem(MenuItem menu, string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            item.Click += click;
            menu.Items.Add(item);
        }

        static void AddDocked(DockPanel panel, UIElement element, Dock dock)
        {
            DockPanel.SetDock(element, dock);
            panel.Children.Add(element);
        }

        /// <summary>
        /// Shows a window on the design surface and selects it
        /// </summary>
        void ShowWindow(Control glideWindow)
        {
            window = glideWindow;
            window.HorizontalAlignment = HorizontalAlignment.Left;
            window.VerticalAlignment = VerticalAlignment.Top;
            // The Preview event reaches the window before its child controls handle the click, and
            // e.Source still names the child that was hit.
            window.PreviewMouseLeftButtonDown += WindowMouseLeftButtonDown;
            window.Drop += WindowDrop;
            Hook(window);
            // Only direct children are hooked, and the foreach cast throws InvalidCastException
            // for any child that is not a Control.
            foreach (Control control in window.Children)
            {
                Hook(control);
            }

            surface.Content = window;
            ListControls();
            Select(window, false);
        }

        /// <summary>
        /// Marks the control as placed, and follows its edits and resizes
        /// </summary>
        void Hook(Control control)
        {
            control.InToolBox = false;
            // A resize changes values the grid shows, so the grid is refilled as well as the
            // project marked changed.
            control.ControlSizeChangedEvent += e =>
            {
                plugin.ProjectChanged = true;
                ShowSettings();
            };
            control.GlideSettings.PropertyChanged += (sender, e) =>
            {
                plugin.ProjectChanged = true;
                // The tree and picker items copy a name when they are built, so only a rename
                // rebuilds the lists.
                if (e.PropertyName == "Name")
                {
                    ListControls();
                }
            };
        }

        /// <summary>
        /// Fills the project tree and the control picker with the window and its controls
        /// </summary>
        void ListControls()
        {
            // The window is the single root, expanded so its controls show at once.
            var windowItem = new TreeViewProjectItemsClass { Name = window.Name, GlideControl = window, IsExpanded = true, Tag = new TabData() };
            var pickerItems = new List<ComboBoxControlsIemClass> { new ComboBoxControlsIemClass(window) };
            foreach (Control control in window.Children)
            {
                windowItem.Items.Add(new TreeViewProjectItemsClass { Name = control.Name, GlideControl = control });
                pickerItems.Add(new ComboBoxControlsIemClass(control));
            }

            // The sources are replaced wholesale rather than updated, so both lists always match
            // window.Children after any add or rename.
            projectTree.ItemsSource = new[] { windowItem };
            controlPicker.ItemsSource = pickerItems;
        }

        /// <summary>
        /// Selects the control picked in the project tree or the control picker
        /// </summary>
        void Pick(Control control)
        {
            if (control != null)
            {
                Select(control, false);
            }
        }

        /// <summary>
        /// Selects the control alone, or with toggle adds it to the selection or removes it
        /// </summary>
        void Select(Control control, bool toggle)
        {
            // Without toggle the old selection is cleared first, so the control is then never
            // found and is always appended; for example, with A and B selected, Select(A, false)
            // leaves only A, while Select(A, true) removes A and leaves B.
            if (!toggle)
            {
                foreach (Control selected in selection.Controls)
                {
                    selected.IsSelected = false;
                }

                selection.Clear();
            }

            if (selection.Controls.Contains(control))
            {
                selection.Remove(control);
                control.IsSelected = false;
            }
            else
            {
                selection.Append(control);
                control.IsSelected = true;
            }

            ShowSettings();
        }

        void ShowSettings()
        {
            // Setting SelectedObjects again, even to the same controls, makes the grid read their
            // values afresh.
            propertyGrid.SelectedObjects = selection.Settings;
        }

        void ToolboxEntryMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts on the first move with the left button held, carrying the entry's name
            // string as a copy.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var entry = (ListBoxItem)sender;
                DragDrop.DoDragDrop(entry, entry.Tag, DragDropEffects.Copy);
            }
        }

        void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click that does not land on a Control selects the window, and Ctrl held toggles
            // the control instead of replacing the selection.
            Select(e.Source as Control ?? window, Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
        }

        /// <summary>
        /// Places a control dragged on the window at the drop point, or adds a new one for a
        /// toolbox entry
        /// </summary>
        void WindowDrop(object sender, DragEventArgs e)
        {
            // A Control under the "Object" format is already on the window and is only moved; any
            // other drop is read as a toolbox name.
            var control = e.Data.GetData("Object") as Control;
            if (control == null)
            {
                // A name the plug-in cannot turn into a Control ends the drop with no change.
                control = plugin.ControlByTypeName(e.Data.GetData(typeof(string)) as string) as Control;
                if (control == null)
                {
                    return;
                }

                // The new control is added, hooked and listed before it is placed, so it tracks
                // edits from the start.
                window.Children.Add(control);
                Hook(control);
                ListControls();
            }

            var point = e.GetPosition(window);
            // The drop point is relative to the window and truncated to whole pixels, so (12.7,
            // 40.2) becomes X 12, Y 40.
            control.X = (int)point.X;
            control.Y = (int)point.Y;
            plugin.ProjectChanged = true;
            ShowSettings();
        }

        void OpenClick(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            var text = File.ReadAllText(dialog.FileName);
            // The first plug-in with a string header that the file's text starts with wins;
            // headers that are not strings are skipped.
            var opener = plugins.FirstOrDefault(p => p.AcceptedHeaders.Any(h => h.IsString && text.StartsWith((string)h.HeaderValue)));
            if (opener == null)
            {
                MessageBox.Show(this, "No plug-in opens this file.", Title);
                return;
            }

            plugin = opener;
            var glideWindow = plugin.DefaultWindowControl;
            // The text already read is parsed again through an XmlReader, and the window is shown
            // only if the plug-in reports success.
            if (plugin.OpenProject(XmlReader.Create(new StringReader(text)), glideWindow))
            {
                ShowWindow((Control)glideWindow);
                // The flag is cleared after the window is shown, so the freshly opened project
                // counts as unchanged.
                plugin.ProjectChanged = false;
            }
        }

        void SaveClick(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog();
            if (dialog.ShowDialog(this) == true)
            {
                // The plug-in renders the whole project to one string, which replaces the chosen
                // file.
                File.WriteAllText(dialog.FileName, plugin.SaveProject((IGlideControl)window));
                plugin.ProjectChanged = false;
            }
        }

        void ViewSourceClick(object sender, RoutedEventArgs e)
        {
            // The source is shown read-only in a separate owned window that does not block the
            // designer.
            var source = new TextBox { Text = plugin.ViewSource((IGlideControl)window), IsReadOnly = true, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            new Window { Title = "Source", Owner = this, Content = source }.Show();
        }

        void DeleteClick(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog(this) == true)
            {
                // The chosen path and the current window are both handed to the plug-in.
                plugin.DeleteFile(dialog.FileName, (IGlideControl)window);
            }
        }

        /// <summary>
        /// Asks before unsaved edits are dropped
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The prompt appears only when the project has changed, and closing is cancelled
            // unless the answer is Yes.
            e.Cancel = plugin.ProjectChanged && MessageBox.Show(this, "Drop the unsaved edits?", Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes;
            base.OnClosing(e);
        }
    }
}
