using System;
using System.Windows.Forms;

namespace QuranNavigator
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // FrmBoard is the main window; the process exits when it closes. Under Mono its first
            // layout already shows it and runs its Load, which may end the start (no serial).
            FrmBoard board = new FrmBoard();
            if (!board.IsDisposed)
                Application.Run(board);
        }
    }
}
