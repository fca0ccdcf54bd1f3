using System;
using System.Diagnostics;

namespace Ixtelin.Welbevia.Logging
{
    /// <summary>
    /// Writes timestamped log lines to the trace listeners.
    /// </summary>
    public static class RzLogger
    {
        public static void WriteLogs(string message)
        {
            WriteLine(message);
        }

        public static void WriteLine(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message);
        }
    }
}
