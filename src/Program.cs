/*
 * Runs Form1 as the application's main window in a Windows Forms message loop.
 */
using System;
using System.Windows.Forms;

namespace Installed_Software_PE
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
