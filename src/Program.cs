/*
 * Runs MainForm.Start on a separate STA thread while the main thread runs the WinForms message
 * loop for a new MainForm; when Start returns, that thread calls Exit, which ends the loop so Main
 * returns.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Forms;

namespace XWoM
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Thread startupThread = new Thread(() =>
            {
                MainForm.Start();
                System.Windows.Forms.Application.Exit();
            });
            // The apartment state must be set before the thread starts, and WinForms and WPF
            // windows need STA.
            startupThread.SetApartmentState(ApartmentState.STA);
            startupThread.Start();

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new MainForm());
        }
    }
}
