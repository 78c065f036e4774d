using System;
using System.Collections.Generic;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Runs a program as the tests' own child process, in a folder the test made.
    /// </summary>
    static class Run
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(Dir, "../../../../stubs"));

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>
        /// Runs FILE with ARGUMENTS in FOLDER, with ENVIRONMENT added, and returns its exit code.
        /// </summary>
        public static int Process(string file, string arguments, string folder, IDictionary<string, string> environment = null)
        {
            var psi = new System.Diagnostics.ProcessStartInfo(file, arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
            };
            foreach (var pair in environment ?? new Dictionary<string, string>())
                psi.EnvironmentVariables[pair.Key] = pair.Value;
            using (var proc = System.Diagnostics.Process.Start(psi))
            {
                proc.WaitForExit();
                return proc.ExitCode;
            }
        }
    }
}
