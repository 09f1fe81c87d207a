using System;
using System.Windows;

namespace GlideStudio
{
    /// <summary>
    /// The designer's start
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Creates the application first, so the pack: URIs of the plug-in's fonts resolve, then
        /// shows the main window
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            application.Run(new MainWindow());
        }
    }
}
