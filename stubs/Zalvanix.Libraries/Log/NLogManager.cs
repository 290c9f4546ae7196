// Stands in for the maker's Zalvanix.Log.NLogManager (client trace log: timestamped lines in a log file).
using System;
using System.IO;
using Zalvanix.ZMC.Server;

namespace Zalvanix.Log
{
    public static class NLogManager
    {
        private static readonly object sync = new object();
        private static IDataServer dataServer;

        public static string LogFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zalvanix", "Logs", "Client.log");

        public static string UserName { get; set; } = "";

        public static void Init(IDataServer server)
        {
            dataServer = server;
        }

        // "Set network variable", "Module,Nv", "M1,nviValue" is written as "Set network variable Module=M1 Nv=nviValue".
        public static void TraceMessage(string message, string fieldNames = null, string fieldValues = null, Exception exception = null)
        {
            string line = message;
            if (!string.IsNullOrEmpty(fieldNames))
            {
                string[] names = fieldNames.Split(',');
                string[] values = (fieldValues ?? "").Split(',');
                for (int i = 0; i < names.Length; i++)
                    line += " " + names[i].Trim() + "=" + (i < values.Length ? values[i] : "");
                for (int i = names.Length; i < values.Length; i++)
                    line += "," + values[i];
            }
            if (exception != null) line += Environment.NewLine + exception;
            write("TRACE", line);
        }

        // With toEventLog the error also goes to the project event log through the data server.
        public static void LogException(Exception exception, bool toEventLog)
        {
            if (exception == null) return;
            write("ERROR", exception.ToString());
            if (toEventLog && dataServer != null)
                dataServer.AddEventLogEntry((int)Zalvanix.ZMC.Global.LogEntryTypes.SERVER_APPLICATION, 0, "Error", exception.Message, 0, true);
        }

        private static void write(string level, string text)
        {
            try
            {
                lock (sync)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}{4}",
                        DateTime.Now, level, UserName, text, Environment.NewLine));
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
