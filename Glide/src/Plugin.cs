/*
 * Converts a designer window and its child controls to Glide XML text and rebuilds them from such
 * XML, and also supplies the designer with its control palette and project-type metadata.
 * ViewSource and SaveProject walk the window's Children in order and concatenate one element per
 * recognized control, each built by a static Save* helper. OpenProject streams an XmlReader and
 * dispatches each start element by lower-cased name to a Load* helper, which constructs the
 * control from attributes and appends it to the same window. Fonts and alignments go through
 * paired mapping helpers, so what a Save* writes, the matching Load* reads back. An Option element
 * is attached to whichever child was added last, so options must follow their dropdown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml;

using GlideDesignerCore.Helpers;

using GlideStudioCore.Helpers;
using GlideStudioCore.Interface;

namespace Glide
{
    /// <summary>
    /// The only per-instance state is the three backing fields. Every Save* and Load* helper is
    /// static and works only on its arguments.
    /// </summary>
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Backing field read and written only through AssemblyLocation; assemblyName below follows
        /// the same pattern.
        /// </summary>
        private string assemblyLocation;
        public string AssemblyLocation {
            get {
                return assemblyLocation;
            }
            set {
                assemblyLocation = value;
            }
        }

        private string assemblyName;
        public string AssemblyName {
            get {
                return assemblyName;
            }
            set {
                assemblyName = value;
            }
        }

        /// <summary>
        /// No code in this class sets or reads this flag, so saving or loading here leaves it as it
        /// was.
        /// </summary>
        private bool projectChanged;
        public bool ProjectChanged {
            get {
                return projectChanged;
            }
            set {
                projectChanged = value;
            } 
        }

        /// <summary>
        /// Reports the text prefix that identifies a Glide project. It matches the start of what
        /// ViewSource and SaveProject emit, whose first line opens the Glide element followed by a
        /// space and the Version attribute. A new array is created on each read.
        /// </summary>
        public FileHeader[] AcceptedHeaders {
            get {
                return new[] { new FileHeader(true, @"<Glide ") };
            }
        }

        /// <summary>
        /// Eleven palette icons, rebuilt from resources on every read. Their order matches
        /// ControlListNames, so entry i here depicts name i there. Inserting into one list without
        /// the other shifts every pairing after that point.
        /// </summary>
        public System.Windows.Media.ImageSource[] ControlListImages {
            get {
                return new[]
                {
                    Properties.Resources.button.ToBitmapImage(),
                    Properties.Resources.image.ToBitmapImage(),
                    Properties.Resources.textblock.ToBitmapImage(),
                    Properties.Resources.textbox.ToBitmapImage(),
                    Properties.Resources.passwordbox.ToBitmapImage(),
                    Properties.Resources.checkbox.ToBitmapImage(),
                    Properties.Resources.radiobutton.ToBitmapImage(),
                    Properties.Resources.dropdown.ToBitmapImage(),
                    Properties.Resources.progressbar.ToBitmapImage(),
                    Properties.Resources.slider.ToBitmapImage(),
                    Properties.Resources.datagrid.ToBitmapImage()
                };
            }
        }

        /// <summary>
        /// Each of these names is also a case in ControlByTypeName, so a name picked from this list
        /// can be turned into a control. Window is accepted by ControlByTypeName but is not listed
        /// here; the window instance comes from DefaultWindowControl.
        /// </summary>
        public string[] ControlListNames {
            get {
                return new[]
                {
                    "Button", "Image", "TextBlock", "TextBox", "PasswordBox", "CheckBox", "RadioButton", "DropDown", "ProgressBar", "Slider", "DataGrid"
                };
            }
        }
        
        /// <summary>
        /// Returns a new, empty window on every read, so two reads give two distinct instances.
        /// This is the kind of object that ViewSource, SaveProject and OpenProject cast their
        /// defaultWindow argument to.
        /// </summary>
        public IGlideControl DefaultWindowControl {
            get {
                return new Controls.GlideWindow();
            }
        }

        /// <summary>
        /// Converted from the embedded resource again on each read.
        /// </summary>
        public System.Windows.Media.ImageSource ProjectTypeImage {
            get {
                return Properties.Resources.glide.ToBitmapImage();
            }
        }

        public string ProjectTypeName {
            get {
                return "Glide";
            }
        }

        /// <summary>
        /// Read on every access rather than cached, and embedded into the Version attribute of each
        /// saved file's root element.
        /// </summary>
        public string GlideVersion {
            get {
                // Get the version number
                Assembly _assembly = Assembly.GetExecutingAssembly();
                // The version is taken from the file at the executing assembly's Location, that
                // is, this plugin's own file. ProductVersion is the product version string from
                // that file's version resource.
                FileVersionInfo _fileVersionInfo = FileVersionInfo.GetVersionInfo(_assembly.Location);
                return _fileVersionInfo.ProductVersion;
            }
        }
        
        /// <summary>
        /// Maps a type name to a fresh control using an exact, case-sensitive match: "Slider" gives
        /// a new GlideSlider, while "slider" matches no case. OpenProject, by contrast, lower-cases
        /// element names before comparing them.
        /// </summary>
        public IGlideControl ControlByTypeName(string typeName) {
            // Create a new control based on 'typeName'
            switch (typeName) {
                case "Window":
                    return new Controls.GlideWindow();
                case "Button":
                    return new Controls.GlideButton();
                case "Image":
                    return new Controls.GlideImage();
                case "TextBlock":
                    return new Controls.GlideTextBlock();
                case "TextBox":
                    return new Controls.GlideTextBox();
                case "PasswordBox":
                    return new Controls.GlidePasswordBox();
                case "CheckBox":
                    return new Controls.GlideCheckBox();
                case "RadioButton":
                    return new Controls.GlideRadioButton();
                case "DropDown":
                    return new Controls.GlideDropDown();
                case "ProgressBar":
                    return new Controls.GlideProgressBar();
                case "Slider":
                    return new Controls.GlideSlider();
                case "DataGrid":
                    return new Controls.GlideDataGrid();
            }
            
            // Any unrecognized name, including null, falls through to here, so callers must check
            // the result for null before using it.
            return null;
        }
        
        /// <summary>
        /// Builds the full project text in memory. The output is a Glide root carrying the current
        /// version, one Window element with the window's name, size and background color, then one
        /// line per child, each ended with CR LF. For a window holding a single button the result
        /// has five lines: Glide start tag, Window start tag, Button element, Window end tag, Glide
        /// end tag.
        /// </summary>
        public string ViewSource(IGlideControl defaultWindow) {
            // Create the project file to return
            string file = $"<Glide Version=\"{GlideVersion}\">\r\n";

            // Save the Glide Window and its children
            Controls.GlideWindow gWindow = (Controls.GlideWindow)defaultWindow;
            // The explicit cast above passes null through, so a null window yields an empty string
            // here. A non-null argument of another type throws InvalidCastException at the cast
            // instead.
            if (gWindow == null) {
                return string.Empty;
            }
            // Save the window controls
            file += $"<Window Name=\"{gWindow.Name}\" Width=\"{gWindow.Width}\" Height=\"{gWindow.Height}\" BackColor=\"{gWindow.BackColor.ColorToHex()}\">\r\n";

            // Save the window controls
            for (int i = 0; i < gWindow.Children.Count; i++) {
                // Matching uses exact GetType equality, not is. A child whose runtime type derives
                // from one of these classes therefore matches no check and, like a child of an
                // unlisted type, is left out of the text. Each match appends and continues, so at
                // most one branch runs per child and children keep their order.
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideButton)) {
                    file += SaveGlideButton((Controls.GlideButton)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideCheckBox)) {
                    file += SaveGlideCheckbox((Controls.GlideCheckBox)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideDataGrid)) {
                    file += SaveGlideDataGrid((Controls.GlideDataGrid)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideDropDown)) {
                    file += SaveGlideDropdown((Controls.GlideDropDown)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideImage)) {
                    file += SaveGlideImage((Controls.GlideImage)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlidePasswordBox)) {
                    file += SaveGlidePasswordBox((Controls.GlidePasswordBox)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideProgressBar)) {
                    file += SaveGlideProgressBar((Controls.GlideProgressBar)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideRadioButton)) {
                    file += SaveGlideRadioButton((Controls.GlideRadioButton)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideSlider)) {
                    file += SaveGlideSlider((Controls.GlideSlider)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideTextBlock)) {
                    file += SaveGlideTextBlock((Controls.GlideTextBlock)gWindow.Children[i]) + "\r\n";
                    continue;
                }
                if (gWindow.Children[i].GetType() == typeof(Controls.GlideTextBox)) {
                    file += SaveGlideTextBox((Controls.GlideTextBox)gWindow.Children[i]) + "\r\n";
                    continue;
                }
            }
            // Closes Window and then the root. The root end tag gets no trailing line break,
            // unlike every line before it.
            file += "</Window>\r\n</Glide>";
            return file;
        }
        
        /// <summary>
        /// Removes the named file only when File.Exists finds it, so asking to delete a file that
        /// is not there does nothing here.
        /// </summary>
        public void DeleteFile(string filename, IGlideControl defaultWindow) {
            if (File.Exists(filename)) {
                File.Delete(filename);
            }
        }

        /// <summary>
        /// Produces the same text as ViewSource for a valid window but handles failure differently:
        /// any exception raised while building is caught and the method returns an empty string. A
        /// null window, for example, throws at gWindow.Name, lands in the catch, and the caller
        /// still receives an empty string.
        /// </summary>
        public string SaveProject(IGlideControl defaultWindow) {
            // The try also covers GlideVersion and every Save* helper, so an exception from any of
            // them ends the whole save, not just one control.
            try {
                // Create the project file to return
                string file = $"<Glide Version=\"{GlideVersion}\">\r\n";

                // Save the Glide Window and its children
                Controls.GlideWindow gWindow = (Controls.GlideWindow)defaultWindow;
                // Save the window controls
                file += $"<Window Name=\"{gWindow.Name}\" Width=\"{gWindow.Width}\" Height=\"{gWindow.Height}\" BackColor=\"{gWindow.BackColor.ColorToHex()}\">\r\n";

                // Save the window controls
                for (int i = 0; i < gWindow.Children.Count; i++) {
                    // Same dispatch order and exact-type rule as in ViewSource. A control type
                    // added to one of the two loops must be added to the other to keep their
                    // outputs identical.
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideButton)) {
                        file += SaveGlideButton((Controls.GlideButton)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideCheckBox)) {
                        file += SaveGlideCheckbox((Controls.GlideCheckBox)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideDataGrid)) {
                        file += SaveGlideDataGrid((Controls.GlideDataGrid)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideDropDown)) {
                        file += SaveGlideDropdown((Controls.GlideDropDown)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideImage)) {
                        file += SaveGlideImage((Controls.GlideImage)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlidePasswordBox)) {
                        file += SaveGlidePasswordBox((Controls.GlidePasswordBox)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideProgressBar)) {
                        file += SaveGlideProgressBar((Controls.GlideProgressBar)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideRadioButton)) {
                        file += SaveGlideRadioButton((Controls.GlideRadioButton)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideSlider)) {
                        file += SaveGlideSlider((Controls.GlideSlider)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideTextBlock)) {
                        file += SaveGlideTextBlock((Controls.GlideTextBlock)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                    if (gWindow.Children[i].GetType() == typeof(Controls.GlideTextBox)) {
                        file += SaveGlideTextBox((Controls.GlideTextBox)gWindow.Children[i]) + "\r\n";
                        continue;
                    }
                }
                file += "</Window>\r\n</Glide>";
                return file;
            }
            catch (Exception ex) {
                // Debug.WriteLine is compiled in only when DEBUG is defined, so in other builds
                // the failure leaves no trace beyond the empty return value.
                Debug.WriteLine("Xml Error!\r\n" + ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills the given window from XML: a Window element sets the window's own properties, and
        /// each control element is built and appended to its Children. Existing children are not
        /// cleared first, so loading into a window that already holds controls adds to them.
        /// Exceptions from the Load* helpers, such as an unknown Font value, propagate to the
        /// caller.
        /// </summary>
        public bool OpenProject(XmlReader xmlreader, IGlideControl defaultWindow) {
            Controls.GlideWindow gWindow = (Controls.GlideWindow)defaultWindow;

            // Read visits every node in document order, including end tags, text and whitespace.
            // Only start elements are acted on; the root Glide element and any unknown names pass
            // through the switch untouched.
            while (xmlreader.Read()) {
                // Begin to process the file
                if (xmlreader.IsStartElement()) {
                    // Lower-casing makes element names case-insensitive, so the "Dropdown" written
                    // by SaveGlideDropdown reaches the "dropdown" case, and "DropDown" would as
                    // well.
                    switch (xmlreader.Name.ToLower()) {
                        case "button":
                            LoadButton(gWindow, xmlreader);
                            break;

                        // LoadWindow only overwrites properties of the window passed in. Where the
                        // Window element falls relative to the controls therefore does not affect
                        // them.
                        case "window":
                            LoadWindow(gWindow, xmlreader);
                            break;
                        
                        case "image":
                            LoadImage(gWindow, xmlreader);
                            break;
                        
                        case "textblock":
                            LoadTextBlock(gWindow, xmlreader);
                            break;
                        
                        case "textbox":
                            LoadTextBox(gWindow, xmlreader);
                            break;
                        
                        case "passwordbox":
                            LoadPasswordBox(gWindow, xmlreader);
                            break;
                        
                        case "checkbox":
                            LoadCheckbox(gWindow, xmlreader);
                            break;
                        
                        case "radiobutton":
                            LoadRadioButton(gWindow, xmlreader);
                            break;
                        
                        case "dropdown":
                            LoadDropdown(gWindow, xmlreader);
                            break;

                        // An Option element carries no reference to its dropdown, so it is
                        // attached to the most recently added child. Files written here satisfy
                        // this because options are nested directly after their Dropdown start tag.
                        // An Option before any child makes the index -1, and one after a
                        // non-dropdown child fails the cast.
                        case "option":
                            LoadDropdownOption((Controls.GlideDropDown)gWindow.Children[gWindow.Children.Count - 1], xmlreader);
                            break;
                        
                        case "progressbar":
                            LoadProgressBar(gWindow, xmlreader);
                            break;

                        case "slider":
                            LoadSlider(gWindow, xmlreader);
                            break;
                        
                        case "datagrid":
                            LoadDataGrid(gWindow, xmlreader);
                            break;
                    }
                }
            }
            // Releases the reader after the last node. The caller's reader is closed when this
            // returns and must not be read from again.
            xmlreader.Close();
            xmlreader.Dispose();
            // The result is true whenever the loop finishes; failures surface as exceptions, not
            // as a false return.
            return true;
        }
        
        /// <summary>
        /// Maps a font to the numeric id stored in the Font attribute. The ids are the reverse of
        /// GetGFont's: Droid14 becomes 5 here, and "5" becomes Droid14 there.
        /// </summary>
        static int GetFontId(Helpers.GlideFonts.GlideFont f) {
            switch (f) {
                case Helpers.GlideFonts.GlideFont.Droid8:
                    return 0;
                case Helpers.GlideFonts.GlideFont.Droid9:
                    return 1;
                case Helpers.GlideFonts.GlideFont.Droid10:
                    return 2;
                case Helpers.GlideFonts.GlideFont.Droid11:
                    return 3;
                case Helpers.GlideFonts.GlideFont.Droid12:
                    return 4;
                case Helpers.GlideFonts.GlideFont.Droid14:
                    return 5;
                case Helpers.GlideFonts.GlideFont.Droid18:
                    return 6;
                case Helpers.GlideFonts.GlideFont.Droid24:
                    return 7;
                case Helpers.GlideFonts.GlideFont.Droid32:
                    return 8;
                // Droid48 and any value not listed above both map to 9, which GetGFont reads back
                // as Droid48.
                default:
                    // Droid48
                    return 9;
            }
        }
        
        /// <summary>
        /// Writes horizontal alignment as a capitalized word. Center and Left are named explicitly,
        /// and every other value is written as "Right". The string overload below reads the word
        /// back case-insensitively.
        /// </summary>
        static string GetHorzAlign(Helpers.GlideAlignment.TextAlignment sa) {
            switch (sa) {
                case Helpers.GlideAlignment.TextAlignment.Center:
                    return "Center";
                case Helpers.GlideAlignment.TextAlignment.Left:
                    return "Left";
                default:
                    return "Right";
            }
        }

        /// <summary>
        /// Same scheme for vertical alignment: Middle and Top are named, and everything else
        /// becomes "Bottom".
        /// </summary>
        static string GetVertAlign(Helpers.GlideAlignment.VerticalTextAlignment sa) {
            switch (sa) {
                case Helpers.GlideAlignment.VerticalTextAlignment.Middle:
                    return "Middle";
                case Helpers.GlideAlignment.VerticalTextAlignment.Top:
                    return "Top";
                default:
                    return "Bottom";
            }
        }
        
        /// <summary>
        /// Alpha is written as the constant 255 and no Load* method reads it back. Text goes
        /// through EscapeXml before it is placed between the quotes.
        /// </summary>
        static string SaveGlideButton(Controls.GlideButton obj) {
            return $"<Button Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Text=\"{obj.Text.EscapeXml()}\" Font=\"{GetFontId(obj.GFont)}\" FontColor=\"{obj.FontColor.ColorToHex()}\" DisabledFontColor=\"{obj.DisabledFontColor.ColorToHex()}\" TintColor=\"{obj.TintColor.ColorToHex()}\" TintAmount=\"{obj.TintAmount}\" />";
        }
        
        /// <summary>
        /// Checked is written with BoolToString and read back with BoolFromString in LoadCheckbox,
        /// so the two helpers must agree on the text form.
        /// </summary>
        static string SaveGlideCheckbox(Controls.GlideCheckBox obj) {
            return $"<CheckBox Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Checked=\"{obj.Checked.BoolToString()}\" />";
        }

        /// <summary>
        /// Every DataGrid setting is a flat attribute, including all colors and flags. The names
        /// here must match the GetAttribute names in LoadDataGrid one for one, because GetAttribute
        /// returns null for a name it does not find.
        /// </summary>
        static string SaveGlideDataGrid(Controls.GlideDataGrid obj) {
            return $"<DataGrid Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Font=\"{GetFontId(obj.GFont)}\" RowCount=\"{obj.RowCount}\" RowHeight=\"{obj.RowHeight}\" Draggable=\"{obj.Draggable.BoolToString()}\" TappableCells=\"{obj.TappableCells.BoolToString()}\" SortableHeaders=\"{obj.SortableHeaders.BoolToString()}\" ShowHeaders=\"{obj.ShowHeaders.BoolToString()}\" ShowScrollbar=\"{obj.ShowScrollbar.BoolToString()}\" ScrollbarWidth=\"{obj.ScrollbarWidth}\" HeadersBackColor=\"{obj.HeadersBackColor.ColorToHex()}\" HeadersFontColor=\"{obj.HeadersFontColor.ColorToHex()}\" ItemsBackColor=\"{obj.ItemsBackColor.ColorToHex()}\" ItemsAltBackColor=\"{obj.ItemsAltBackColor.ColorToHex()}\" ItemsFontColor=\"{obj.ItemsFontColor.ColorToHex()}\" SelectedItemBackColor=\"{obj.SelectedItemBackColor.ColorToHex()}\" SelectedItemFontColor=\"{obj.SelectedItemFontColor.ColorToHex()}\" GridColor=\"{obj.GridColor.ColorToHex()}\" ScrollbarBackColor=\"{obj.ScrollbarBackColor.ColorToHex()}\" ScrollbarScrubberColor=\"{obj.ScrollbarScrubberColor.ColorToHex()}\" />";
        }                            
        
        /// <summary>
        /// Unlike the other builders, this element can have children. The start tag is left open so
        /// it can be closed either as empty or with nested Option lines.
        /// </summary>
        static string SaveGlideDropdown(Controls.GlideDropDown obj) {
            var file = $"<Dropdown Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Text=\"{obj.Text.EscapeXml()}\" Font=\"{GetFontId(obj.GFont)}\" FontColor=\"{obj.FontColor.ColorToHex()}\"";
            // A null or empty option list gives a self-closing element. The loader then sees no
            // Option elements and never assigns the dropdown's Options.
            if (obj.Options == null || obj.Options.Count == 0) {
                file += " />";
            }
            else {
                file += ">\r\n";
                // Aggregate starts from the open tag text and appends one line per option. With
                // two options whose values are a and b and whose texts are A and B, the lines
                // <Option Value="a">A</Option> and <Option Value="b">B</Option> follow, each ended
                // with CR LF, before the closing Dropdown tag.
                file = obj.Options.Aggregate(file, (current, t) => current + "<Option Value=\"" + t.Value.EscapeXml() + "\">" + t.Text.EscapeXml() + "</Option>\r\n");
                file += "</Dropdown>";
            }

            return file;
        }
        
        /// <summary>
        /// Only name, position and size are written, and LoadImage reads back exactly those five
        /// attributes.
        /// </summary>
        static string SaveGlideImage(Controls.GlideImage obj) {
            return $"<Image Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" />";
        }

        /// <summary>
        /// TextAlign is written with the enum overload of GetHorzAlign and read by LoadPasswordBox
        /// with the string overload.
        /// </summary>
        static string SaveGlidePasswordBox(Controls.GlidePasswordBox obj) {
            return $"<PasswordBox Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Font=\"{GetFontId(obj.GFont)}\" FontColor=\"{obj.FontColor.ColorToHex()}\" TextAlign=\"{GetHorzAlign(obj.TextAlign)}\" Text=\"{obj.Text.EscapeXml()}\" />";
        }                            
        
        /// <summary>
        /// Direction is written as "Left" only for GlideDirections.Left and as "Right" for every
        /// other value. LoadProgressBar compares against "Right" exactly, so these two values
        /// survive a save and load.
        /// </summary>
        static string SaveGlideProgressBar(Controls.GlideProgressBar obj) {
            return $"<ProgressBar Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Direction=\"{(obj.Direction == GlideStudioCore.Helpers.Enumerations.GlideDirections.Left ? "Left" : "Right")}\" MaxValue=\"{obj.MaxValue}\" Value=\"{obj.Value}\" />";
        }       
        
        /// <summary>
        /// Checked and ShowBackground go through BoolToString, and the four colors go through
        /// ColorToHex. LoadRadioButton decodes them with the matching helpers under the same
        /// attribute names.
        /// </summary>
        static string SaveGlideRadioButton(Controls.GlideRadioButton obj) {
            return $"<RadioButton Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Value=\"{obj.Value}\" Checked=\"{obj.Checked.BoolToString()}\" GroupName=\"{obj.GroupName}\" ShowBackground=\"{obj.ShowBackground.BoolToString()}\" Color=\"{obj.Color.ColorToHex()}\" OutlineColor=\"{obj.OutlineColor.ColorToHex()}\" SelectedColor=\"{obj.SelectedColor.ColorToHex()}\" SelectedOutlineColor=\"{obj.SelectedOutlineColor.ColorToHex()}\" />";
        }      
        
        /// <summary>
        /// The attribute named Direction holds the orientation in lower case, and MinValue and
        /// MaxValue are stored as Minimum and Maximum. LoadSlider uses these same names and
        /// compares exactly against lower-case "horizontal".
        /// </summary>
        static string SaveGlideSlider(Controls.GlideSlider obj) {
            return $"<Slider Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Direction=\"{(obj.Direction == GlideStudioCore.Helpers.Enumerations.GlideOrientations.Horizontal ? "horizontal" : "vertical")}\" SnapInterval=\"{obj.SnapInterval}\" TickInterval=\"{obj.TickInterval}\" TickColor=\"{obj.TickColor.ColorToHex()}\" KnobSize=\"{obj.KnobSize}\" Minimum=\"{obj.MinValue}\" Maximum=\"{obj.MaxValue}\" Value=\"{obj.Value}\" />";
        }      
        
        /// <summary>
        /// The vertical alignment attribute is named TextVerticalAlign, not after the
        /// VerticalTextAlign property. LoadTextBlock reads that attribute name, so both spellings
        /// must stay as they are.
        /// </summary>
        static string SaveGlideTextBlock(Controls.GlideTextBlock obj) {
            return $"<TextBlock Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Font=\"{GetFontId(obj.GFont)}\" FontColor=\"{obj.FontColor.ColorToHex()}\" TextAlign=\"{GetHorzAlign(obj.TextAlign)}\" TextVerticalAlign=\"{GetVertAlign(obj.VerticalTextAlign)}\" BackColor=\"{obj.BackColor.ColorToHex()}\" ShowBackColor=\"{obj.ShowBackColor.BoolToString()}\" Text=\"{obj.Text.EscapeXml()}\" />";
        }

        /// <summary>
        /// Writes the same attributes as the password box, differing only in element name.
        /// </summary>
        static string SaveGlideTextBox(Controls.GlideTextBox obj) {
            return $"<TextBox Name=\"{obj.Name}\" X=\"{obj.X}\" Y=\"{obj.Y}\" Width=\"{obj.Width}\" Height=\"{obj.Height}\" Alpha=\"255\" Font=\"{GetFontId(obj.GFont)}\" FontColor=\"{obj.FontColor.ColorToHex()}\" TextAlign=\"{GetHorzAlign(obj.TextAlign)}\" Text=\"{obj.Text.EscapeXml()}\" />";
        }
        
        /// <summary>
        /// Parses the Font attribute, accepting only the exact strings "0" through "9". There is no
        /// trimming or numeric parsing, so " 5" or "05" is rejected.
        /// </summary>
        static Helpers.GlideFonts.GlideFont GetGFont(string value) {
            switch (value) {
                case "0":
                    return Helpers.GlideFonts.GlideFont.Droid8;
                case "1":                                      
                    return Helpers.GlideFonts.GlideFont.Droid9;
                case "2":                                      
                    return Helpers.GlideFonts.GlideFont.Droid10;
                case "3":                                      
                    return Helpers.GlideFonts.GlideFont.Droid11;
                case "4":                                      
                    return Helpers.GlideFonts.GlideFont.Droid12;
                case "5":                                      
                    return Helpers.GlideFonts.GlideFont.Droid14;
                case "6":                                      
                    return Helpers.GlideFonts.GlideFont.Droid18;
                case "7":                                      
                    return Helpers.GlideFonts.GlideFont.Droid24;
                case "8":                                      
                    return Helpers.GlideFonts.GlideFont.Droid32;
                case "9":                                      
                    return Helpers.GlideFonts.GlideFont.Droid48;
                // Anything else, including null from a missing Font attribute, throws
                // ArgumentException. OpenProject does not catch it, so one bad Font value stops
                // the load, leaving the controls read before it already added to the window.
                default:
                    throw new ArgumentException(@"No such font exists.");
            }
        }
        
        /// <summary>
        /// Reads horizontal alignment case-insensitively: left and center are recognized, and every
        /// other string becomes Right, so "Justify" loads as Right. ToLower on a null value throws,
        /// so the TextAlign attribute must be present.
        /// </summary>
        static Helpers.GlideAlignment.TextAlignment GetHorzAlign(string value) {
            switch (value.ToLower()) {
                case "left":
                    return Helpers.GlideAlignment.TextAlignment.Left;
                case "center":
                    return Helpers.GlideAlignment.TextAlignment.Center;
                default: //right
                    return Helpers.GlideAlignment.TextAlignment.Right;
            }
        }
        
        /// <summary>
        /// Same rules for vertical alignment: top and middle are recognized, anything else gives
        /// Bottom, and a missing attribute throws at ToLower.
        /// </summary>
        static Helpers.GlideAlignment.VerticalTextAlignment GetVertAlign(string value) {
            switch (value.ToLower()) {
                case "top":
                    return Helpers.GlideAlignment.VerticalTextAlignment.Top;
                case "middle":
                    return Helpers.GlideAlignment.VerticalTextAlignment.Middle;
                default: //bottom
                    return Helpers.GlideAlignment.VerticalTextAlignment.Bottom;
            }
        }

        #region Button Functions

        /// <summary>
        /// Builds a button from the attributes of the element the reader is on. GetAttribute reads
        /// from that element without moving the reader, so OpenProject's loop continues from the
        /// same place.
        /// </summary>
        static void LoadButton(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideButton gButton = new Controls.GlideButton {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Text = xmlreader.GetAttribute("Text"),
                GFont = GetGFont(xmlreader.GetAttribute("Font")),
                FontColor = xmlreader.GetAttribute("FontColor").ColorFromString(),
                DisabledFontColor = xmlreader.GetAttribute("DisabledFontColor").ColorFromString(),
                TintColor = xmlreader.GetAttribute("TintColor").ColorFromString(),
                TintAmount = xmlreader.GetAttribute("TintAmount").IntFromString()
            };

            // The control is appended only after the initializer has set every property. If
            // reading any attribute throws, no half-built button is added to the window.
            glidewindow.Children.Add(gButton);
        }
        
        #endregion
        
        #region CheckBox Functions

        /// <summary>
        /// Reads only geometry and the checked state, because a checkbox element carries no text or
        /// font attributes.
        /// </summary>
        static void LoadCheckbox(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideCheckBox gCheckBox = new Controls.GlideCheckBox {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Checked = xmlreader.GetAttribute("Checked").BoolFromString()
            };

            glidewindow.Children.Add(gCheckBox);
        }
        
        #endregion

        #region DataGrid Functions

        /// <summary>
        /// Reads the same attribute names SaveGlideDataGrid writes: layout, row count and height,
        /// flags and colors.
        /// </summary>
        static void LoadDataGrid(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideDataGrid gDataGrid = new Controls.GlideDataGrid {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                GFont = GetGFont(xmlreader.GetAttribute("Font")),
                RowCount = xmlreader.GetAttribute("RowCount").IntFromString(),
                RowHeight = xmlreader.GetAttribute("RowHeight").IntFromString(),
                Draggable = xmlreader.GetAttribute("Draggable").BoolFromString(),
                TappableCells = xmlreader.GetAttribute("TappableCells").BoolFromString(),
                SortableHeaders = xmlreader.GetAttribute("SortableHeaders").BoolFromString(),
                ShowHeaders = xmlreader.GetAttribute("ShowHeaders").BoolFromString(),
                ShowScrollbar = xmlreader.GetAttribute("ShowScrollbar").BoolFromString(),
                ScrollbarWidth = xmlreader.GetAttribute("ScrollbarWidth").IntFromString(),
                HeadersBackColor = xmlreader.GetAttribute("HeadersBackColor").ColorFromString(),
                HeadersFontColor = xmlreader.GetAttribute("HeadersFontColor").ColorFromString(),
                ItemsBackColor = xmlreader.GetAttribute("ItemsBackColor").ColorFromString(),
                ItemsAltBackColor = xmlreader.GetAttribute("ItemsAltBackColor").ColorFromString(),
                ItemsFontColor = xmlreader.GetAttribute("ItemsFontColor").ColorFromString(),
                SelectedItemBackColor = xmlreader.GetAttribute("SelectedItemBackColor").ColorFromString(),
                SelectedItemFontColor = xmlreader.GetAttribute("SelectedItemFontColor").ColorFromString(),
                GridColor = xmlreader.GetAttribute("GridColor").ColorFromString(),
                ScrollbarBackColor = xmlreader.GetAttribute("ScrollbarBackColor").ColorFromString(),
                ScrollbarScrubberColor = xmlreader.GetAttribute("ScrollbarScrubberColor").ColorFromString()
            };

            glidewindow.Children.Add(gDataGrid);
        }
        
        #endregion
        
        #region Dropdown Functions

        /// <summary>
        /// Creates the dropdown without options. Any Option elements that follow are added later by
        /// LoadDropdownOption, which finds this control as the window's last child.
        /// </summary>
        static void LoadDropdown(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideDropDown gDropdown = new Controls.GlideDropDown {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Text = xmlreader.GetAttribute("Text").UnescapeXml(),
                GFont = GetGFont(xmlreader.GetAttribute("Font")),
                FontColor = xmlreader.GetAttribute("FontColor").ColorFromString()
            };

            // Being appended last is what lets the following Option elements find this dropdown.
            glidewindow.Children.Add(gDropdown);
        }
        
        static void LoadDropdownOption(Controls.GlideDropDown glidedropdown, XmlReader xmlreader) {
            // This one-element list is used only if the dropdown has no options yet. Otherwise the
            // option is appended to the existing list and this list is dropped.
            var gList = new List<Helpers.GlideDropdownOption>();
            // Value is read first, while the reader is still on the start tag, because ReadString
            // moves past the start tag and its attributes.
            var gOption = new Helpers.GlideDropdownOption {
                Value = xmlreader.GetAttribute("Value")
            };
            // When the reader already sits on an element, MoveToContent leaves it where it is.
            xmlreader.MoveToContent();
            // ReadString returns the element's text up to the next markup, so <Option
            // Value="b">B</Option> gives "B". The reader is left after the text, and the outer
            // loop in OpenProject resumes from there.
            gOption.Text = xmlreader.ReadString();
            xmlreader.MoveToElement();
            gList.Add(gOption);

            // A null or empty list is replaced by the new one-element list; only a list that
            // already holds options is appended to.
            if (glidedropdown.Options == null || glidedropdown.Options.Count == 0) {
                glidedropdown.Options = gList;
            }
            else {
                glidedropdown.Options.Add(gOption);
            }
        }
        
        #endregion

        #region Image Functions
        
        /// <summary>
        /// Reads the five attributes that SaveGlideImage writes.
        /// </summary>
        static void LoadImage(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideImage gImage = new Controls.GlideImage {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString()
            };
            glidewindow.Children.Add(gImage);
        }     

        #endregion
        
        #region Password Box Functions

        /// <summary>
        /// Text passes through UnescapeXml after GetAttribute. TextAlign goes through the string
        /// overload of GetHorzAlign, which throws if the attribute is absent.
        /// </summary>
        static void LoadPasswordBox(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlidePasswordBox gPasswordBox = new Controls.GlidePasswordBox {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Text = xmlreader.GetAttribute("Text").UnescapeXml(),
                GFont = GetGFont(xmlreader.GetAttribute("Font")),
                FontColor = xmlreader.GetAttribute("FontColor").ColorFromString(),
                TextAlign = GetHorzAlign(xmlreader.GetAttribute("TextAlign"))
            };
            
            glidewindow.Children.Add(gPasswordBox);
        }

        #endregion

        #region Progress Bar Functions
        
        /// <summary>
        /// Direction is case-sensitive: only the exact string "Right" gives Right. Anything else,
        /// including "right" or a missing attribute, gives Left.
        /// </summary>
        static void LoadProgressBar(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideProgressBar gProgressBar = new Controls.GlideProgressBar {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                MaxValue = xmlreader.GetAttribute("MaxValue").IntFromString(),
                Value = xmlreader.GetAttribute("Value").IntFromString(),
                Direction = xmlreader.GetAttribute("Direction") == "Right" ? GlideStudioCore.Helpers.Enumerations.GlideDirections.Right : GlideStudioCore.Helpers.Enumerations.GlideDirections.Left
            };
            
            glidewindow.Children.Add(gProgressBar);
        }
        
        #endregion

        #region Radio Button Functions
        
        /// <summary>
        /// Reads the flags and the four colors written by SaveGlideRadioButton. GroupName is taken
        /// as read, so radio buttons that share a group in the file share it again after loading.
        /// </summary>
        static void LoadRadioButton(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideRadioButton gRadioButton = new Controls.GlideRadioButton {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Value = xmlreader.GetAttribute("Value"),
                Checked = xmlreader.GetAttribute("Checked").BoolFromString(),
                GroupName = xmlreader.GetAttribute("GroupName"),
                ShowBackground = xmlreader.GetAttribute("ShowBackground").BoolFromString(),
                Color = xmlreader.GetAttribute("Color").ColorFromString(),
                OutlineColor = xmlreader.GetAttribute("OutlineColor").ColorFromString(),
                SelectedColor = xmlreader.GetAttribute("SelectedColor").ColorFromString(),
                SelectedOutlineColor = xmlreader.GetAttribute("SelectedOutlineColor").ColorFromString()
            };
            glidewindow.Children.Add(gRadioButton);
        }
        
        #endregion
        
        #region Slider Functions            
        
        /// <summary>
        /// Only the exact lower-case "horizontal" yields Horizontal; any other Direction value,
        /// including "Horizontal", loads as Vertical. The file attributes Minimum and Maximum fill
        /// MinValue and MaxValue.
        /// </summary>
        static void LoadSlider(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideSlider gSlider = new Controls.GlideSlider {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Direction = xmlreader.GetAttribute("Direction") == "horizontal" ? GlideStudioCore.Helpers.Enumerations.GlideOrientations.Horizontal : GlideStudioCore.Helpers.Enumerations.GlideOrientations.Vertical,
                SnapInterval = xmlreader.GetAttribute("SnapInterval").IntFromString(),
                TickInterval = xmlreader.GetAttribute("TickInterval").IntFromString(),
                KnobSize = xmlreader.GetAttribute("KnobSize").IntFromString(),
                MinValue = xmlreader.GetAttribute("Minimum").IntFromString(),
                MaxValue = xmlreader.GetAttribute("Maximum").IntFromString(),
                Value = xmlreader.GetAttribute("Value").IntFromString(),
                TickColor = xmlreader.GetAttribute("TickColor").ColorFromString()
            };
            glidewindow.Children.Add(gSlider);
        }
        
        #endregion

        #region Text Block Functions

        /// <summary>
        /// Reads TextVerticalAlign into VerticalTextAlign. Both alignment attributes and Font must
        /// be present, since the string alignment helpers throw on null and GetGFont throws on
        /// anything but "0" to "9".
        /// </summary>
        static void LoadTextBlock(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideTextBlock gTextBlock = new Controls.GlideTextBlock {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Text = xmlreader.GetAttribute("Text").UnescapeXml(),
                GFont = GetGFont(xmlreader.GetAttribute("Font")),
                FontColor = xmlreader.GetAttribute("FontColor").ColorFromString(),
                TextAlign = GetHorzAlign(xmlreader.GetAttribute("TextAlign")),
                VerticalTextAlign = GetVertAlign(xmlreader.GetAttribute("TextVerticalAlign")),
                BackColor = xmlreader.GetAttribute("BackColor").ColorFromString(),
                ShowBackColor = xmlreader.GetAttribute("ShowBackColor").BoolFromString()
            };

            glidewindow.Children.Add(gTextBlock);
        }
        
        #endregion
        
        #region Text Box Functions

        /// <summary>
        /// Same shape as LoadPasswordBox, differing only in the control type created.
        /// </summary>
        static void LoadTextBox(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            Controls.GlideTextBox gTextBox = new Controls.GlideTextBox {
                Name = xmlreader.GetAttribute("Name"),
                X = xmlreader.GetAttribute("X").IntFromString(),
                Y = xmlreader.GetAttribute("Y").IntFromString(),
                Width = xmlreader.GetAttribute("Width").IntFromString(),
                Height = xmlreader.GetAttribute("Height").IntFromString(),
                Text = xmlreader.GetAttribute("Text").UnescapeXml(),
                GFont = GetGFont(xmlreader.GetAttribute("Font")),
                FontColor = xmlreader.GetAttribute("FontColor").ColorFromString(),
                TextAlign = GetHorzAlign(xmlreader.GetAttribute("TextAlign"))
            };

            glidewindow.Children.Add(gTextBox);
        }
        
        #endregion

        #region Window Functions

        /// <summary>
        /// Changes the existing window in place instead of creating one, so the instance passed to
        /// OpenProject keeps its identity and its Children. Only name, size and background color
        /// are replaced.
        /// </summary>
        static void LoadWindow(Controls.GlideWindow glidewindow, XmlReader xmlreader) {
            glidewindow.Name = xmlreader.GetAttribute("Name");
            glidewindow.Width = xmlreader.GetAttribute("Width").IntFromString();
            glidewindow.Height = xmlreader.GetAttribute("Height").IntFromString();

            glidewindow.BackColor = xmlreader.GetAttribute("BackColor").ColorFromString();
        }
        
        #endregion

    }
}
