/*
 * Startup entry point: it runs AppBootstrap.Initialize first, then runs Form1's message loop until
 * the form closes.
 */
using System;
using System.Windows.Forms;

namespace GalreNor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            App.Core.AppBootstrap.Initialize();
            Application.Run(new Form1());
        }
    }
}
