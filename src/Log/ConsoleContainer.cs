/*
 * Log output target that writes each message as one console line.
 */
using System;

namespace HxCommonLib.Log
{
    public class ConsoleContainer : ILogContainer
    {
        public void ShowLog(string log)
        {
            Console.WriteLine(log);
        }
    }
}
