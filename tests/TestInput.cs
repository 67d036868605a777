/*
 * Pump runs the WinForms message loop for at least the given time so that timers, painting and
 * input the tests cause get handled, and XDoTool runs xdotool with the given arguments and waits
 * for it to exit, so the input has been sent before the test continues.
 */
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace LanveVan.Tests
{
    /// <summary>Real input through xdotool, and the message pump the forms need meanwhile.</summary>
    internal static class TestInput
    {
        public static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // The do-while means even Pump(0) handles one round of messages, and the 10ms sleeps
            // keep the loop from spinning the CPU.
            do { Application.DoEvents(); Thread.Sleep(10); } while (sw.ElapsedMilliseconds < ms);
        }

        public static void XDoTool(string args)
        {
            // UseShellExecute false starts xdotool directly from the search path; Process.Start
            // throws if it cannot be found.
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
        }
    }
}
