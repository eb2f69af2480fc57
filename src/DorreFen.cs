/*
 * Wraps a log4net logger so that every entry carries a user name. Each instance gets its logger
 * from the type passed to the constructor or to getDorreFen. The shared static setup loads the XML
 * config file before the first logger is created. Each log method first stores the user name in
 * log4net's per-thread context, then writes the message at its level.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace DorreFen
{
    public class DorreFen
    {
        public static DorreFen getDorreFen(Type classType)
        {
            return new DorreFen(classType);
        }

        public static void Init()
        {
            setup();
        }

        /// <summary>
        /// Set only when the config file is found, so while the file is missing, every new instance
        /// retries setup.
        /// </summary>
        private static bool loadConfig = false;
        private log4net.ILog _Log = null;

        /// <summary>
        /// Loads configuration first so the logger obtained below uses the configured appenders.
        /// </summary>
        public DorreFen(Type classType)
        {
            if (!loadConfig)
            {
                setup();
            }

            _Log = log4net.LogManager.GetLogger(classType);
        }



        /// <summary>
        /// 讀取設定檔
        /// </summary>
        private static void setup()
        {
            // The relative path resolves against the process's current working directory, which
            // may differ from the folder holding the assembly.
            var config = new FileInfo("DorreFen.dll.config");

            if (config.Exists)
            {
                loadConfig = true;
                // Without the file nothing is configured, and log calls go wherever log4net's
                // unconfigured default sends them.
                log4net.Config.XmlConfigurator.Configure(config);
            }
        }
        

        public void Debug(string username, string message)
        {
            // The "log_user" value stays set on this thread after the call, until the next log
            // call on that thread overwrites it.
            log4net.MDC.Set("log_user", username);
            _Log.Debug(message);
        }

        public void Debug(string username, string message, Exception ex)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Debug(message, ex);
        }

        /// <summary>
        /// 寫入Log 等級：Info 要傳入的是：1.使用者帳號；2.錯誤訊息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="message"></param>
        public void Info(string username, string message)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Info(message);
        }

        /// <summary>
        /// 寫入Log 等級：Info 要傳入的是：1.使用者帳號；2.錯誤訊息；3.Exception
        /// </summary>
        /// <param name="username"></param>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        public void Info(string username, string message, Exception ex)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Info(message, ex);
        }

        public void Warn(string username, string message)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Warn(message);
        }

        public void Warn(string username, string message, Exception ex)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Warn(message, ex);
        }

        public void Error(string username, string message)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Error(message);
        }

        /// <summary>
        /// The exception goes to log4net alongside the message, so layouts can render its details.
        /// </summary>
        public void Error(string username, string message, Exception ex)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Error(message, ex);
        }

        public void Fatal(string username, string message)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Fatal(message);
        }

        public void Fatal(string username, string message, Exception ex)
        {
            log4net.MDC.Set("log_user", username);
            _Log.Fatal(message, ex);
        }
    }
}
