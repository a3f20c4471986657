using System;
using System.Windows.Forms;

namespace PelviNia
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Both calls must run before any window is created, or the second throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BelsaNor.MainFormCustom());
        }
    }
}
