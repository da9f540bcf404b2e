using System;
using System.Windows.Forms;

namespace Talrofen.Bvets.SanYingControllerInterface
{
    /// <summary>
    /// The main class of the program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Running the assembly on its own only opens the settings dialog.
            Application.EnableVisualStyles();
            // This must run before any window is created, or Windows Forms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            // Create the configuration form.
            ConfigForm form = new ConfigForm();

            // Create and run the application.
            Application.Run(form);
        }

    }
}
