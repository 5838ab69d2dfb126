using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using track.infrastructure.logging;

namespace time.track
{

    internal class Program
    {
        static AutoResetEvent autoEvent;

        /// <summary>Accounts whose cycle is still running; the next minute skips only them.</summary>
        static readonly HashSet<timetrackService> runningServices = new HashSet<timetrackService>();

        static readonly List<timetrackService> listServices = new List<timetrackService>();

        public const string ServiceName = "timetrack_Service";

        [STAThread]
        static void Main()
        {
            // Started by the service control manager the process runs as a Windows service; run
            // from a console it runs the same loop in the foreground. Mono answers UserInteractive
            // with false in every process, so under Mono it always runs in the foreground.
            if (!Environment.UserInteractive && Type.GetType("Mono.Runtime") == null)
            {
                // running as service
                using (var service = new Service())
                    ServiceBase.Run(service);
            }
            else
            {
                Start("console mode");
                Stop();
            }
        }

        private static void Start(string startMode)
        {
            autoEvent = new AutoResetEvent(false);

            // Log settings are applied only when present and valid; a size of 0 MB is accepted, a
            // retained count must be above 0.
            try
            {
                // Global log level (Fatal, Error, Warning, Information, Debug, Verbose).
                string logLevel = ConfigurationManager.AppSettings["LogLevel"];
                if (!string.IsNullOrWhiteSpace(logLevel)
                    && Enum.TryParse(logLevel.Trim(), true, out Serilog.Events.LogEventLevel level))
                    AppLog.SetMinimumLevel(level);

                // Max size of each log file in MB.
                string logFileMb = ConfigurationManager.AppSettings["LogFileSizeLimitMB"];
                if (!string.IsNullOrWhiteSpace(logFileMb)
                    && long.TryParse(logFileMb.Trim(), out long logFileMbValue) && logFileMbValue >= 0)
                    AppLog.SetFileSizeLimitBytes(logFileMbValue * 1024 * 1024);

                // Number of log files kept on disk for this service.
                string logRetained = ConfigurationManager.AppSettings["LogRetainedFileCount"];
                if (!string.IsNullOrWhiteSpace(logRetained)
                    && int.TryParse(logRetained.Trim(), out int retained) && retained > 0)
                    AppLog.SetRetainedFileCountLimit(retained);
            }
            catch
            {
                // Invalid/missing config values are no reason to abort the service — keep defaults.
            }

            List<string> cloudvalues;

            if (timetrackService.CheckCloud(out cloudvalues))
            {
                foreach (var onecloudvalue in cloudvalues)
                {
                    AppLog.Log.Info(onecloudvalue);
                    string[] values = onecloudvalue.Split('|');
                    // Each cloud entry reads "account|flag". Entries without a flag are ignored; a
                    // true flag adds the account to the minute cycle, a false one only constructs
                    // it and is never processed.
                    if (values.Length > 1)
                    {
                        if (Convert.ToBoolean(values[1]))
                        {
                            AppLog.Log.Info("Start service for account: " + values[0]);
                            listServices.Add(new timetrackService(values[0], false));
                        }
                        else
                        {
                            AppLog.Log.Info("Account, does not have service on cloud: " + values[0]);
                            new timetrackService(values[0], true);
                        }
                    }
                }
            }
            else
            {
                listServices.Add(new timetrackService("", false));
            }

            // A single account without a connection string aborts the whole start, so no account
            // is processed, not only the faulty one.
            foreach (var service in listServices)
            {
                if (string.IsNullOrEmpty(service.SqlConnectionString))
                {
                    AppLog.Log.Info("Client " + service.ClientId + " does not have a database or it is invalid!");
                    return;
                }
            }

            AppLog.Log.Info("Starting " + startMode);

            // Waiting until the next full minute makes every cycle start at second 0; e.g. at
            // 12:30:45 it sleeps 15 seconds.
            int sleep = (60 - DateTime.Now.Second);

            AppLog.Log.Debug("Sleep for(seconds), to start at 0s: " + sleep.ToString());

            Thread.Sleep(sleep * 1000);

            //timer to process services in cycle
            var timer = new Timer(CheckStatus, autoEvent, 0, 60000);
            // Blocks until Stop or OnStop sets the event; only then is the timer disposed.
            autoEvent.WaitOne();
            timer.Dispose();
        }


        private static void Stop()
        {
            autoEvent.Set();
        }

        /// <summary>
        /// Every listed account runs in its own task, and the callback waits until all of them
        /// finish, so one slow account delays the end of the cycle. An account whose previous
        /// cycle is still running is skipped this minute; the others run. An error in one account
        /// is logged and does not stop the others.
        /// </summary>
        public static void CheckStatus(object stateInfo)
        {
            try
            {
                var tasks = new List<Task>();
                foreach (var service in listServices)
                {
                    lock (runningServices)
                    {
                        if (!runningServices.Add(service))
                        {
                            AppLog.Log.Debug("Previous cycle still running, skipping client: " + service.ClientId);
                            continue;
                        }
                    }
                    var task = Task.Run(() =>
                    {
                        try
                        {
                            if (service.UseCloud)
                            {
                                AppLog.Log.Info("Check status of client: " + service.ClientId);
                            }
                            service.ProcessService();
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("", ex);
                        }
                        finally
                        {
                            lock (runningServices) runningServices.Remove(service);
                        }
                    })
                    ;
                    tasks.Add(task);
                }
                Task.WaitAll(tasks.ToArray());
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        public class Service : ServiceBase
        {
            private Thread _thread;

            private readonly ManualResetEvent _shutdownEvent = new ManualResetEvent(false);
            public Service()
            {
                ServiceName = Program.ServiceName;
            }
            protected override void OnStart(string[] args)
            {
                // Services must NOT block in OnStart — SCM waits for it to return to transition
                // RUNNING, and `sc start` would hang until some external condition is met
                // (Program.Start only returns when Program.autoEvent.Set() is called by OnStop).
                _thread = new Thread(() => Program.Start("service mode"))
                {
                    Name = "ServiceThread",
                    IsBackground = true
                };
                // The worker thread keeps the single-threaded apartment that Main has in console
                // mode.
                _thread.SetApartmentState(ApartmentState.STA);
                _thread.Start();
            }
            protected override void OnStop()
            {
                _shutdownEvent.Set();
                // Unblock Program.Start so the thread can finish.
                Program.autoEvent.Set();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _shutdownEvent.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
