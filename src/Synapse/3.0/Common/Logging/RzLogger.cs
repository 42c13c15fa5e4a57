/*
 * Appends timestamped lines to one log file in the user's local application data folder, creating
 * the folder on every write.
 */
namespace Ixtelin.Synapse3.Logging
{
    using System;
    using System.IO;

    public static class RzLogger
    {
        public static readonly string LogFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "Ixtelin", "Synapse3", "Logs", "Synapse3.log");

        public static void WriteLogs(string message)
        {
            // Creating the directory on each call lets logging work even if the folder was
            // removed; the call does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            // The timestamp uses local time to the millisecond, followed by one space, the message
            // and a newline.
            File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
        }
    }
}
