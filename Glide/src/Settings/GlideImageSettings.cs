/*
 * Adapts one GlideImage for a property editor. Each property reads from the control, and each
 * setter writes to it and then raises PropertyChanged naming the changed property. File carries a
 * file-picker attribute so the editor can offer a dialog for choosing the image path. Width and
 * Height are floored at 1, lower than the 32 or 10 used by the other settings classes here.
 */
using System.ComponentModel;
using Glide.Controls;
using GlideStudioCore.Interface;
using PropertyTools.DataAnnotations;

namespace Glide.Settings
{
    public class GlideImageSettings : IGlideSettings
    {
        /// <summary>
        /// The image control being edited; no values are cached here, so the getters always reflect
        /// the control.
        /// </summary>
        private readonly GlideImage _obj;

        public GlideImageSettings(GlideImage glideImage)
        {
            _obj = glideImage;
        }

        #region IGlideSettings Members

        public event PropertyChangedEventHandler PropertyChanged;

        [Category("Appearance")]
        [Spinnable(1, 10, 0, int.MaxValue)]
        public int Alpha
        {
            get { return _obj.Alpha; }
            set
            {
                _obj.Alpha = value;
                RaisePropertyChanged("Alpha");
            }
        }

        [Category("Design")]
        public string Name
        {
            get { return _obj.Name; }
            set
            {
                _obj.Name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// InputFilePath gives the editor a default extension and a dialog filter in the usual
        /// description|patterns form. The setter itself accepts any string, including null, without
        /// checking the path.
        /// </summary>
        [Category("Design")]
        [Description("Design Time Only Property")]
        [InputFilePath(".png", "Images files|*.png;*.jpg;*.gif;*.bmp")]
        public string File
        {
            get { return _obj.File; }
            set
            {
                _obj.File = value;
                RaisePropertyChanged("File");
            }
        }

        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public int X
        {
            get { return _obj.X; }
            set
            {
                _obj.X = value;
                RaisePropertyChanged("X");
            }
        }

        [Category("Layout")]
        [Spinnable(1, 10, 0, int.MaxValue)]
        public int Y
        {
            get { return _obj.Y; }
            set
            {
                _obj.Y = value;
                RaisePropertyChanged("Y");
            }
        }

        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public double Width
        {
            get { return _obj.Width; }
            set
            {
                // Keeps the image at least one unit wide: 0 or -5 becomes 1, and 0.5 also becomes
                // 1 because the test is on the double value.
                if (value < 1)
                    value = 1;
                _obj.Width = value;
                RaisePropertyChanged("Width");
            }
        }

        [Spinnable(1, 10, 0, int.MaxValue)]
        [Category("Layout")]
        public double Height
        {
            get { return _obj.Height; }
            set
            {
                if (value < 1)
                    value = 1;
                _obj.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        #endregion

        /// <summary>
        /// Shared by every setter. The local copy of the handler guards against it being removed
        /// between the null check and the invocation.
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            System.Diagnostics.Debug.WriteLine("GlideImageSettings.RaisePropertyChanged on " + property);
            var changed = PropertyChanged;
            if (changed != null) changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
