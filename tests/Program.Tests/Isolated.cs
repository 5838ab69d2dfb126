using System;
using System.IO;
using Xunit;

// Test classes run one after another: unloading the AppDomain of Isolated.Run while another test
// loads types crashes the Mono test host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Runs a static method in a fresh AppDomain whose base folder is a new temporary folder holding
    /// copies of the test's assemblies, so that run-once static set-up (AppLog) starts anew and its
    /// files land in a folder of the test's own. A config, when given, is the domain's configuration
    /// file (what ConfigurationManager reads there).
    /// </summary>
    public static class Isolated
    {
        public static string Run(Action<string> body, string argument = "", string config = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "tt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (file.EndsWith(".dll") || file.EndsWith(".exe") || file.EndsWith(".config"))
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            var setup = new AppDomainSetup { ApplicationBase = folder };
            if (config != null)
            {
                setup.ConfigurationFile = Path.Combine(folder, "isolated.config");
                File.WriteAllText(setup.ConfigurationFile, config);
            }
            var domain = AppDomain.CreateDomain(folder, null, setup);
            try
            {
                domain.SetData("argument", argument);
                domain.SetData("body", body);
                domain.DoCallBack(Invoke);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            return folder;
        }

        private static void Invoke()
        {
            var body = (Action<string>)AppDomain.CurrentDomain.GetData("body");
            body((string)AppDomain.CurrentDomain.GetData("argument"));
        }
    }
}
