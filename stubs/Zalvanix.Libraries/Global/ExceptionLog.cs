// Stands in for the maker's Zalvanix.ZMC.Global.ExceptionLog (appends exceptions to the client's exception log file).
using System;
using System.IO;

namespace Zalvanix.ZMC.Global
{
    /// <summary>
    /// Appends non-null exceptions with time and Utility.Origin to LogFile, locked, ignoring IO and
    /// access errors.
    /// </summary>
    public static class ExceptionLog
    {
        private static readonly object sync = new object();

        public static string LogFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zalvanix", "Logs", "ClientExceptions.log");

        public static void Write(Exception ex)
        {
            if (ex == null) return;
            try
            {
                lock (sync)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}{3}",
                        DateTime.Now, Utility.Origin, ex, Environment.NewLine));
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
