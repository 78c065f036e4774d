using System;
using System.Diagnostics;

namespace IbspPatch.ExternalApp
{
    public class InfoBoard
    {
        public static string PackageName
        {
            get {
                return $@"B6AACE30.65230220791FC";
            }
        }

        public static string GetInstalledVersion()
        {
            var retval = "";

            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName = "PowerShell.exe",
                    Arguments = $@"Get-AppxPackage {PackageName} | fw Version",
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                };

                var proc = Process.Start(psi);
                proc.WaitForExit();
                // Standard output is read after exit and trimmed. When no package matches the
                // output is empty, so retval stays empty.
                var output = proc.StandardOutput.ReadToEnd();
                proc.Close();

                if ( ! string.IsNullOrEmpty(output) )
                    retval = output.Trim();
            }
            catch ( Exception )
            {}

            return retval;
        }

        public static bool IsLavieSignageInstalled()
        {
            var versionString = GetInstalledVersion();
            if ( string.IsNullOrEmpty(versionString) )
                return false;
            try
            {
                return new System.Version(versionString) >= new System.Version("4.0.0.0");
            }
            catch ( Exception )
            {
                return false;
            }
        }
    }
}
