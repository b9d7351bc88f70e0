using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Last-chance handlers: an exception that nothing else caught is traced and shown to the
    /// user instead of the runtime's crash dialog.
    /// </summary>
    public class IOMonitorExceptionHandler
    {
        public void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            ShowException(args.ExceptionObject.ToString(), args.ExceptionObject as Exception);
        }

        // After a UI-thread exception the message loop goes on, so the program keeps running.
        public void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs args)
        {
            ShowException(args.Exception.ToString(), args.Exception);
        }

        private void ShowException(string detail, Exception exception)
        {
            Trace.WriteLine(detail);
            MessageBox.Show((exception != null) ? exception.Message : detail,
                IOMonitorStrings.IOMonitorViewerTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
