using System;
using log4net;

namespace Veltetec.tools
{
    /// <summary>
    /// The program's two logs (information and errors) over log4net.
    /// </summary>
    public static class LogHelper
    {
        public static readonly ILog logInfo = LogManager.GetLogger("loginfo");
        public static readonly ILog logError = LogManager.GetLogger("logerror");

        static LogHelper()
        {
            if (!LogManager.GetRepository().Configured)
                log4net.Config.BasicConfigurator.Configure();
        }

        public static void Info(string msg)
        {
            logInfo.Info(msg);
        }

        public static void Error(string msg)
        {
            logError.Error(msg);
        }

        public static void WriteConsoleAndLogInfo(string msg)
        {
            Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), msg);
            logInfo.Info(msg);
        }
    }
}
