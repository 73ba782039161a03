using System;
using System.Windows.Forms;

namespace FormBuilder
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            PXFormBuilderDlg formBuilderDlg = new PXFormBuilderDlg();
            // An empty form writes the temporary form file that saving and closing read.
            formBuilderDlg.LoadForm("", true, false);
            Application.Run(formBuilderDlg);
        }
    }
}
