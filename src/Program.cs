/*
 * Starts the main form, or signals an already running process with the same name and exits. When
 * the first argument is "-auto", the form is marked as auto-started; RegAutoRun writes that
 * argument into the Run key.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace PhotoCopyTool
{
    internal static class Program
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool PostThreadMessage(int threadId, uint msg, IntPtr wParam, IntPtr lParam);

        [STAThread]
        static void Main(string[] args)
        {

            // 关闭已运行进程
            var currps = Process.GetCurrentProcess();
            var ps = Process.GetProcesses().Where(p => p.ProcessName == currps.ProcessName && p.Id != currps.Id);
            if (ps.Any())
            {
                // Posts message 0x80F0 to the first thread of the first matching process and
                // returns without waiting for it to be handled.
                PostThreadMessage(ps.First().Threads[0].Id, 0x80F0, IntPtr.Zero, IntPtr.Zero);
                return;
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length > 0 && args[0] == "-auto")
            {
                Application.Run(new Form1() { isAutoRun = true });
            }
            else
            {
                Application.Run(new Form1());
            }
        }
    }
}
