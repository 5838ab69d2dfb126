/*
 * AppLog's file output is checked by running each writer through Isolated.Run, so AppLog's static
 * set-up starts afresh with its files in a new temporary folder. The test then reads the log_*.txt
 * files under that folder's Logs directory once the domain is gone. Each writer ends with
 * AppLog.CloseAndFlush, so every line is on disk before the test reads it.
 */
using System;
using System.IO;
using System.Linq;
using Serilog.Events;
using track.infrastructure.logging;
using Xunit;

namespace Program.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Gives an empty array when Logs was never created, so a run that wrote nothing fails on
        /// the assertions rather than with DirectoryNotFoundException.
        /// </summary>
        private static string[] LogFiles(string folder) =>
            Directory.Exists(Path.Combine(folder, "Logs"))
                ? Directory.GetFiles(Path.Combine(folder, "Logs"), "log_*.txt")
                : new string[0];

        private static string AllText(string folder) =>
            string.Concat(LogFiles(folder).Select(f => File.ReadAllText(f)));

        private static void WriteEachLevel(string _)
        {
            AppLog.Log.Debug("debug line");
            AppLog.Log.Info("info line");
            AppLog.ServiceLog.Error("error line", new InvalidOperationException("boom"));
            AppLog.CloseAndFlush();
        }

        private static void WriteAboveDebug(string _)
        {
            // The level is set before the first write, so Warning drops both the debug and the
            // info line and keeps only the error.
            AppLog.SetMinimumLevel(LogEventLevel.Warning);
            WriteEachLevel(_);
        }

        [Fact]
        public void AppLog_writes_its_lines_to_the_log_file_of_the_program_folder()
        {
            string folder = Isolated.Run(WriteEachLevel);
            string text = AllText(folder);
            Assert.Single(LogFiles(folder));
            Assert.Contains("[INF] info line", text);
            Assert.Contains("[ERR] error line", text);
            Assert.Contains("boom", text);
            // No minimum level is set in this run, yet the debug line must be absent, so the test
            // expects AppLog's default threshold to sit above Debug.
            Assert.DoesNotContain("debug line", text);
        }

        [Fact]
        public void A_minimum_level_drops_the_lines_below_it()
        {
            string text = AllText(Isolated.Run(WriteAboveDebug));
            Assert.DoesNotContain("info line", text);
            Assert.Contains("[ERR] error line", text);
        }

        private static void WriteThreeMegabytes(string _)
        {
            // As Program.cs applies LogFileSizeLimitMB=1 and LogRetainedFileCount=2.
            AppLog.SetFileSizeLimitBytes(1 * 1024 * 1024);
            AppLog.SetRetainedFileCountLimit(2);
            string line = new string('x', 1000);
            // 3200 lines of about 1005 characters make roughly 3.2 MB, which is more than three 1
            // MB files, so retention must delete at least one rolled file.
            for (int i = 0; i < 3200; i++)
                AppLog.Log.Info(i + " " + line);
            AppLog.CloseAndFlush();
        }

        [Fact]
        public void Files_roll_at_the_size_limit_and_only_the_retained_count_stays()
        {
            string folder = Isolated.Run(WriteThreeMegabytes);
            var files = LogFiles(folder);
            Assert.Equal(2, files.Length);
            // A file is closed at the first line that reaches the limit, so it ends past it by one line at most.
            Assert.All(files, f => Assert.True(new FileInfo(f).Length <= 1024 * 1024 + 1100));
            string text = AllText(folder);
            // The last line written, number 3199, must be in one of the two files kept.
            Assert.Contains("3199 x", text);
            Assert.DoesNotContain(Environment.NewLine + "0 x", text);
        }
    }
}
