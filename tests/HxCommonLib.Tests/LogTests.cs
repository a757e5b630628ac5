/*
 * Tests LogHelper's daily log files, the caller line and method tag it stamps on each line, its
 * sort helpers for files and folders, and logs made through LogFactory. Every test uses the helper
 * from GetLogHelper, so all of them write to the same daily files under Logs in the working
 * directory. Lines written earlier stay in those files. For that reason the assertions read only
 * the last line or count lines that end with a unique tag.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using HxCommonLib.Log;
using Xunit;

namespace HxCommonLib.Tests
{
    public class LogTests
    {
        private readonly LogHelper helper = LogHelper.GetLogHelper();

        /// <summary>
        /// CallerLineNumber fills in the line of the call, so this returns the line it is written
        /// on.
        /// </summary>
        private static int Line([CallerLineNumber] int line = 0)
        {
            return line;
        }

        private static string LastLine(string path)
        {
            return File.ReadAllLines(path).Last();
        }

        [Fact]
        public void PrintAndWriteLogAppendToDailyFiles()
        {
            string date = DateTime.Now.ToString("yyyyMMdd");
            // The path is Logs\SyncLog plus the date as yyyyMMdd, then .txt. Backslashes are
            // swapped so the check also passes where the separator is '/'.
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "Logs", "SyncLog" + date + ".txt"), helper.FileName.Replace('\\', Path.DirectorySeparatorChar));

            // Line() sits on the same line as Print, so both see the same caller line number.
            // Moving it to the next line would break the match.
            helper.Print("打印"); int line = Line();
            // A file line is the timestamp, then [method:line] with no space before the message,
            // then a period added at the end.
            Assert.Matches(@"^\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}\] \[PrintAndWriteLogAppendToDailyFiles:" + line + @"\]打印\.$", LastLine(helper.FileName));
            helper.WriteLog("写入"); line = Line();
            // WriteLog goes to FileNameLog, a second daily file, but uses the same caller tag.
            Assert.EndsWith("] [PrintAndWriteLogAppendToDailyFiles:" + line + "]写入.", LastLine(helper.FileNameLog));

            // Lines written from several threads at once must all reach the file.
            string tag = Guid.NewGuid().ToString();
            // Fifty concurrent writes share one GUID tag, so only this run's lines are counted,
            // and no line may be lost.
            Parallel.For(0, 50, i => helper.WriteLog(tag));
            Assert.Equal(50, File.ReadAllLines(helper.FileNameLog).Count(l => l.EndsWith(tag + ".")));
        }

        [Fact]
        public void CallerInfoNamesCallingLine()
        {
            // Both calls share one line, so the assertion holds only if GetCurLineNum reports its
            // caller's line rather than its own.
            Assert.Equal(Line(), LogHelper.GetCurLineNum());
            Assert.Equal(SourceFile(), LogHelper.GetCurSourceFileName());
        }

        private static string SourceFile([CallerFilePath] string file = "")
        {
            return file;
        }

        private static string Names(FileSystemInfo[] items)
        {
            return string.Join(" ", items.Select(f => Path.GetFileNameWithoutExtension(f.Name)));
        }

        [Fact]
        public void SortsFilesAndFoldersByNameAndCreationTime()
        {
            // A fresh temporary folder keeps other files out of the sort, and the finally block
            // removes it with its contents.
            DirectoryInfo dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            try
            {
                // "b" is made first, so name order and creation order disagree.
                foreach (string name in new[] { "b", "a" })
                {
                    File.WriteAllText(Path.Combine(dir.FullName, name + ".txt"), "");
                    dir.CreateSubdirectory(name);
                    // The pause gives "b" and "a" clearly different creation times, so creation
                    // order is "b" then "a".
                    Thread.Sleep(30);
                }

                FileInfo[] files = dir.GetFiles();
                helper.SortAsFileNameXY(ref files);
                // XY sorts ascending and YX descending, for both names and creation times. Newest
                // first therefore gives "a b", and oldest first gives "b a".
                Assert.Equal("a b", Names(files));
                helper.SortAsFileNameYX(ref files);
                Assert.Equal("b a", Names(files));
                helper.SortAsFileCreationTimeYX(ref files);
                Assert.Equal("a b", Names(files));
                helper.SortAsFileCreationTimeXY(ref files);
                Assert.Equal("b a", Names(files));

                DirectoryInfo[] dirs = dir.GetDirectories();
                helper.SortAsFolderNameXY(ref dirs);
                Assert.Equal("a b", Names(dirs));
                helper.SortAsFolderNameYX(ref dirs);
                Assert.Equal("b a", Names(dirs));
                helper.SortAsFolderCreationTimeYX(ref dirs);
                Assert.Equal("a b", Names(dirs));
                helper.SortAsFolderCreationTimeXY(ref dirs);
                Assert.Equal("b a", Names(dirs));
            }
            finally
            {
                dir.Delete(true);
            }
        }

        [Fact]
        public void NamedLogsWriteToContainerOrDailyFile()
        {
            TextWriter stdout = Console.Out;
            StringWriter captured = new StringWriter();
            // ConsoleContainer writes to Console.Out, so stdout is swapped for a StringWriter. It
            // is restored in finally so later tests keep real output.
            Console.SetOut(captured);
            try
            {
                new LogFactory().GetLog("界面", new ConsoleContainer()).Print("第2页");
            }
            finally
            {
                Console.SetOut(stdout);
            }
            // Container lines have a timestamp, the log name and the message, but no caller tag
            // and no final period.
            Assert.Matches(@"^\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}\] \[界面\] 第2页\r?\n$", captured.ToString());

            new LogFactory().GetLog("同步").Print("完成");
            // With no container the line goes to the daily file. The caller tag there is Print,
            // because Log.Print is the method that calls LogHelper.
            Assert.Matches(@"\] \[Print:\d+\]\[同步\] 完成\.$", LastLine(helper.FileName));
        }
    }
}
