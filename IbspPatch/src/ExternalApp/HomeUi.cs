/*
 * Removes the home UI in two forms. The packaged form is removed by package name through
 * AppInstaller. The desktop form is removed by running the quiet uninstall command stored in its
 * 64-bit uninstall registry entry. A missing or unreadable entry reads as NotInstalled, so the
 * desktop removal only runs when the entry supplies a command.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace IbspPatch.ExternalApp
{
    class HomeUiUwp
    {
        public static string PackageName
        {
            get {
                return $@"B6AACE30.Home";
            }
        }

        public static AppInstaller.UninstallResult Uninstall()
        {
            return AppInstaller.UninstallByCmdlet( PackageName );
        }
    }

    public class HomeUiWin32
    {
        public static AppInstaller.UninstallResult Uninstall()
        {
            // Null means the registry entry or value is absent or could not be read; either way
            // nothing is run.
            var argument = GetQuietUninstallString();
            if ( string.IsNullOrEmpty(argument) )
                return AppInstaller.UninstallResult.NotInstalled;

            // The stored command line is handed to cmd /c as it stands, so its own exit code
            // decides between Success and UnknownFailure.
            var psi = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = $@"/c {argument}",
                CreateNoWindow = true,
                UseShellExecute = false,
            };

            try
            {
                using ( var proc = Process.Start(psi) )
                {
                    proc.WaitForExit();
                    switch ( proc.ExitCode ) {
                    case 0:
                        return AppInstaller.UninstallResult.Success;
                    }
                    return AppInstaller.UninstallResult.UnknownFailure;
                }
            }
            catch (Exception)
            {
                return AppInstaller.UninstallResult.UnknownFailure;
            }
        }

        public static string GetQuietUninstallString()
        {
            string retval = null;
            string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\d5f35ef2-34e6-5f59-bdeb-86437a5cfeed";

            try
            {
                // Opening the 64-bit view explicitly reads the same key whether this process runs
                // as 32- or 64-bit. A missing subkey gives null, and the ?. then leaves retval
                // null.
                using ( RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using ( RegistryKey regSubKey = regKey.OpenSubKey( keyName ) )
                    retval = regSubKey?.GetValue("QuietUninstallString") as string;
            }
            catch ( Exception ) { }

            return retval;
        }
    }
}
