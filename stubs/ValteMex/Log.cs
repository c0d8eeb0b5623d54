// Stand-in for ValteMex.Logging: the logger the parts create with `new Log()`, handing on to log4net.
using System;
using System.Diagnostics;
using log4net;
using log4net.Config;

namespace ValteMex.Logging
{
    public class Log
    {
        private readonly ILog _log;

        public Log()
        {
            Type caller = new StackFrame(1, false).GetMethod()?.DeclaringType;
            _log = LogManager.GetLogger(caller ?? typeof(Log));
        }

        public Log(Type type)
        {
            _log = LogManager.GetLogger(type);
        }

        public bool IsDebugEnabled => _log.IsDebugEnabled;

        /// <summary>Logs the entry into the calling method at debug level; disposing the result logs the exit.</summary>
        public IDisposable Block()
        {
            string name = new StackFrame(1, false).GetMethod()?.Name ?? "?";
            _log.Debug("Enter " + name);
            return new BlockScope(_log, name);
        }

        public IDisposable Block(string name)
        {
            _log.Debug("Enter " + name);
            return new BlockScope(_log, name);
        }

        private sealed class BlockScope : IDisposable
        {
            private readonly ILog _log;
            private readonly string _name;

            public BlockScope(ILog log, string name)
            {
                _log = log;
                _name = name;
            }

            public void Dispose() => _log.Debug("Leave " + _name);
        }

        public void Debug(object message) => _log.Debug(message);
        public void Debug(object message, Exception ex) => _log.Debug(message, ex);
        public void DebugFormat(string format, params object[] args) => _log.DebugFormat(format, args);
        public void Info(object message) => _log.Info(message);
        public void Info(object message, Exception ex) => _log.Info(message, ex);
        public void InfoFormat(string format, params object[] args) => _log.InfoFormat(format, args);
        public void Warn(object message) => _log.Warn(message);
        public void Warn(object message, Exception ex) => _log.Warn(message, ex);
        public void WarnFormat(string format, params object[] args) => _log.WarnFormat(format, args);
        public void Error(object message) => _log.Error(message);
        public void Error(object message, Exception ex) => _log.Error(message, ex);
        public void ErrorFormat(string format, params object[] args) => _log.ErrorFormat(format, args);
        public void Fatal(object message) => _log.Fatal(message);
        public void Fatal(object message, Exception ex) => _log.Fatal(message, ex);
    }

    public static class LoggingHelper
    {
        /// <summary>Configures log4net from the program's config file, or to the console when it has none.</summary>
        public static void SetupLogging()
        {
            if (LogManager.GetRepository().Configured)
                return;
            if (System.Configuration.ConfigurationManager.GetSection("log4net") != null)
                XmlConfigurator.Configure();
            else
                BasicConfigurator.Configure();
        }
    }
}
