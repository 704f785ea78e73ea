/*
 * Starts the Windows Forms application with visual styles and runs FormMain until that form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Dustin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain());
        }
    }
}
