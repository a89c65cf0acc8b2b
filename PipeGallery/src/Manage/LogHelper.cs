using log4net;
using log4net.Config;
using System;
using System.IO;

namespace PipeGallery.Manage
{
    /// <summary>
    /// Writes to the log4net log set up by log4net.config beside the exe.
    /// </summary>
    public class LogHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LogHelper));

        static LogHelper()
        {
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(LogHelper).Assembly), new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "log4net.config"));
        }

        public static void Info(string msg)
        {
            log.Info(msg);
        }
    }
}
