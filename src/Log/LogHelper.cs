/*
 * Appends timestamped messages to a per-day file in a Logs folder under the current working
 * directory, tagging each entry with the calling method's name and line number taken from the
 * stack trace. Print and WriteLog share one static write lock and differ only in file extension
 * and in whether exceptions reach the caller. The sort helpers reorder FileInfo and DirectoryInfo
 * arrays in place by name or creation time, ascending (XY) or descending (YX).
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.IO;

namespace HxCommonLib.Log
{
    public class LogHelper
    {
        /// <summary>
        /// Shared instance returned by GetLogHelper; all instances use the same static lock below.
        /// </summary>
        private static readonly LogHelper Instance = new LogHelper();
        /// <summary>
        /// Static, so every instance serializes file writes through one lock; it allows no
        /// recursion, so entering it again on the thread that holds it throws.
        /// </summary>
        private static ReaderWriterLockSlim LogWriteLock = new ReaderWriterLockSlim();

        public static LogHelper GetLogHelper()
        {
            return Instance;
        }

        static public int GetCurLineNum()
        {
            // Skipping one frame makes frame 0 the caller, so the caller's line is returned; it is
            // 0 when no symbol file supplies line data.
            StackTrace ss = new StackTrace(1, true);//创建此Current方法调用的堆栈跟踪
            return ss.GetFrame(0).GetFileLineNumber();//得到当前文件行号

        }

        static public string GetCurSourceFileName()
        {
            StackTrace ss = new StackTrace(1, true);//创建此Current方法调用的堆栈跟踪
            return ss.GetFrame(0).GetFileName(); //获取当前源文件名

        }

        public string StrStartupPath
        {
            get
            {
                return Environment.CurrentDirectory;
            }
        }

        public string FileName
        {
            get
            {
                // Recomputed on every read, so the name follows the clock: entries go to
                // Logs\SyncLog plus the day as yyyyMMdd plus .txt, starting a new file each day.
                return (StrStartupPath + "\\Logs" + "\\SyncLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            }
        }

        public string FileNameLog
        {
            get
            {
                // Same daily name with a .log extension; WriteLog writes here, Print writes to
                // FileName.
                return (StrStartupPath + "\\Logs" + "\\SyncLog" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            }
        }

        public string DebugInfo
        {
            get 
            {
                StackTrace oSt = new StackTrace(true);
                StackFrame osf = oSt.GetFrame(2);        //0：DebugInfo属性，1：Print函数方法，2：调用Print的函数
                return ("[" + osf.GetMethod().Name + ":" + osf.GetFileLineNumber() + "]");
            }
        }

        public void WriteLog(string strMsg)
        {
            // The same lock as Print, so two WriteLog calls never open the daily file at once.
            LogWriteLock.EnterWriteLock();
            try
            {
                string strFolderPath = StrStartupPath + "\\Logs";
                // The folder must exist before StreamWriter opens the file, which it creates when
                // missing and appends to otherwise.
                if (!Directory.Exists(strFolderPath))
                    Directory.CreateDirectory(strFolderPath); 
            
                using (StreamWriter FileWriter = new StreamWriter(FileNameLog, true))
                {
                    try
                    {
                        // An entry looks like "[yyyy-MM-dd HH:mm:ss.fff] [Caller:42]message." with
                        // no space before the message.
                        FileWriter.WriteLine("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] " + DebugInfo + strMsg + ".");
                    }
                    finally
                    {
                        FileWriter.Close();
                    }
                
                }
            }
            finally
            {
                LogWriteLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Unlike WriteLog, catches any failure and prints only its message to the console, so
        /// callers never see an exception.
        /// </summary>
        public void Print(string strMsg)
        {
            try
            {
                LogWriteLock.EnterWriteLock();
                string strFolderPath = StrStartupPath + "\\Logs";
                if (!Directory.Exists(strFolderPath))
                    Directory.CreateDirectory(strFolderPath); 

                using (StreamWriter FileWriter = new StreamWriter(FileName, true))
                {
                    try
                    {
                        FileWriter.WriteLine("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] " + DebugInfo + strMsg + ".");
                    }
                    finally
                    {
                        FileWriter.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                LogWriteLock.ExitWriteLock();
            }
        }
        
        public void SortAsFileNameXY(ref FileInfo[] arrFi)
        {
            // Culture-sensitive name order; the YX variants swap the comparer arguments to sort
            // descending.
            Array.Sort(arrFi, (x, y) => x.Name.CompareTo(y.Name));
        }

        public void SortAsFileNameYX(ref FileInfo[] arrFi)
        {
            Array.Sort(arrFi, (x, y) => y.Name.CompareTo(x.Name)); 
        }

        public void SortAsFileCreationTimeXY(ref FileInfo[] arrFi)
        {
            Array.Sort(arrFi, (x, y) => x.CreationTime.CompareTo(y.CreationTime));
        }

        public void SortAsFileCreationTimeYX(ref FileInfo[] arrFi)
        {
            Array.Sort(arrFi, (x, y) => y.CreationTime.CompareTo(x.CreationTime));
        }

        public void SortAsFolderNameXY(ref DirectoryInfo[] dirs)
        {
            Array.Sort(dirs, (x, y) => x.Name.CompareTo(y.Name));
        }

        public void SortAsFolderNameYX(ref DirectoryInfo[] dirs)
        {
            Array.Sort(dirs, (x, y) => y.Name.CompareTo(x.Name));
        }

        public void SortAsFolderCreationTimeXY(ref DirectoryInfo[] dirs)
        {
            Array.Sort(dirs, (x, y) => x.CreationTime.CompareTo(y.CreationTime));
        }

        public void SortAsFolderCreationTimeYX(ref DirectoryInfo[] dirs)
        {
            Array.Sort(dirs, (x, y) => y.CreationTime.CompareTo(x.CreationTime));
        }
    } 
}
