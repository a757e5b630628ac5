using System;

namespace HxCommonLib.Log
{
    /// <summary>
    /// A named log: each line goes to its container, or to the daily log file when it has none.
    /// </summary>
    public class Log : ILog
    {
        private readonly string name;
        private readonly ILogContainer logContainer;

        public Log(string name, ILogContainer logContainer)
        {
            this.name = name;
            this.logContainer = logContainer;
        }

        public void Print(string strMsg)
        {
            if (logContainer != null)
                logContainer.ShowLog("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] [" + name + "] " + strMsg);
            else
                LogHelper.GetLogHelper().Print("[" + name + "] " + strMsg);
        }
    }
}
