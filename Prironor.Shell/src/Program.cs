/*
 * Entry point that runs the WPF application on an STA thread.
 */
using System;

namespace Prironor.Shell
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
