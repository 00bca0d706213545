/*
 * Starts the program on an STA thread and runs Mainform's message loop until the window closes.
 */
using System;
using System.Windows.Forms;

namespace UFC_GUI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Mainform());
        }
    }
}
