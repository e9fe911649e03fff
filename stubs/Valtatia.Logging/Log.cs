// Stand-in for the label app maker's logging library, as the app calls it: a static log that
// hands each message to its listeners; FileLogListener appends it to a daily file.
using System;
using System.Collections.Generic;
using System.IO;

namespace Valtatia.Logging
{
    /// <summary>How much a listener writes: Minimal = errors only, Info/Information = everything.</summary>
    public enum LogLevel
    {
        Minimal = 0,
        Info = 1,
        Information = Info,
    }

    public interface ILogListener
    {
        void Write(LogLevel level, string kind, string message);
    }

    public static class Log
    {
        private static readonly List<ILogListener> s_listeners = new List<ILogListener>();

        public static void AddListener(ILogListener listener)
        {
            lock (s_listeners) s_listeners.Add(listener);
        }

        public static void LogInfo(string message) { Write(LogLevel.Info, "INFO", message); }

        public static void LogError(string message) { Write(LogLevel.Minimal, "ERROR", message); }

        private static void Write(LogLevel level, string kind, string message)
        {
            ILogListener[] listeners;
            lock (s_listeners) listeners = s_listeners.ToArray();
            foreach (var l in listeners)
            {
                try { l.Write(level, kind, message); }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }
    }

    /// <summary>Appends messages up to its level to &lt;folder&gt;/&lt;prefix&gt;_yyyyMMdd.log.</summary>
    public class FileLogListener : ILogListener
    {
        private readonly object _lock = new object();

        public FileLogListener(LogLevel level, string folder, string filePrefix)
        {
            Level = level;
            Folder = folder;
            FilePrefix = filePrefix;
        }

        public LogLevel Level { get; }
        public string Folder { get; }
        public string FilePrefix { get; }

        public string CurrentFile { get { return Path.Combine(Folder, FilePrefix + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"); } }

        public void Write(LogLevel level, string kind, string message)
        {
            if (level > Level) return;
            lock (_lock)
            {
                Directory.CreateDirectory(Folder);
                File.AppendAllText(CurrentFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + kind + "] " + message + Environment.NewLine);
            }
        }
    }
}
