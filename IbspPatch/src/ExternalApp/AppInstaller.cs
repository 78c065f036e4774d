/*
 * Runs package tools as hidden child processes and turns their exit codes into small result enums.
 * Each public method first screens its argument through IsSafeArgument and then builds a command
 * line. It starts the process, blocks until it exits, and maps exit code 0 to Success and one
 * specific winget code to a named outcome. Every other code, a failed start or any exception
 * becomes UnknownFailure. No state is shared between calls.
 */
using System;
using System.Diagnostics;

namespace IbspPatch.ExternalApp
{
    public class AppInstaller
    {
        public enum InstallResult {
            Success,
            UnknownFailure,
            AlreadyInstalled,
        }

        /// <summary>
        /// Accepts only letters, digits, '.', '-' and '_', so the value can be pasted into a
        /// command line; null or empty passes. char.IsLetterOrDigit is Unicode-aware, so non-ASCII
        /// letters such as the Japanese name in Pwa pass, while a space, quote or '&amp;' makes it
        /// return false.
        /// </summary>
        static bool IsSafeArgument( string value )
        {
            if ( string.IsNullOrEmpty(value) )
                return true;
            foreach ( char c in value ) {
                if ( ! char.IsLetterOrDigit(c) && c != '.' && c != '-' && c != '_' )
                    return false;
            }
            return true;
        }

        public static InstallResult InstallByWinget( string appId )
        {
            if ( ! IsSafeArgument(appId) )
                return InstallResult.UnknownFailure;

            // "echo y |" pipes an answer into any prompt winget raises, and -e asks for an exact
            // id match against the msstore source.
            var psi = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = $@"/c echo y | winget install -h -e --id {appId} --accept-package-agreements --accept-source-agreements --source msstore",
                CreateNoWindow = true,
                UseShellExecute = false,
            };

            try
            {
                using ( var proc = Process.Start(psi) )
                {
                    // Waits with no timeout until the process ends, so that ExitCode is valid to
                    // read.
                    proc.WaitForExit();
                    switch ( proc.ExitCode ) {
                    case 0:
                        return InstallResult.Success;
                    // This winget exit code is the one reported as AlreadyInstalled, which the
                    // caller treats like success.
                    case -1978335189:
                        return InstallResult.AlreadyInstalled;
                    }
                    return InstallResult.UnknownFailure;
                }
            }
            catch (Exception)
            {
                return InstallResult.UnknownFailure;
            }
        }

        public enum UninstallResult {
            Success,
            UnknownFailure,
            NotInstalled,
        }

        public static UninstallResult UninstallByCmdlet( string packageName )
        {
            if ( ! IsSafeArgument(packageName) )
                return UninstallResult.UnknownFailure;

            // Finds the package for all users by name and pipes it to removal. Only exit code 0
            // counts as Success, so a package that is not installed is never reported as
            // NotInstalled here.
            var psi = new ProcessStartInfo
            {
                FileName = "PowerShell.exe",
                Arguments = $@"/c Get-AppPackage {packageName} -AllUsers | Remove-AppPackage -AllUsers",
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
                        return UninstallResult.Success;
                    }
                    return UninstallResult.UnknownFailure;
                }
            }
            catch (Exception)
            {
                return UninstallResult.UnknownFailure;
            }
        }

        public static UninstallResult UninstallByWinget( string appName )
        {
            if ( ! IsSafeArgument(appName) )
                return UninstallResult.UnknownFailure;

            var psi = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = $@"/c echo y | winget uninstall -h -e {appName} --accept-source-agreements",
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
                        return UninstallResult.Success;
                    // Mapped to NotInstalled so that uninstalling an absent app is not a failure
                    // for the caller.
                    case -1978335212:
                        return UninstallResult.NotInstalled;
                    }
                    return UninstallResult.UnknownFailure;
                }
            }
            catch (Exception)
            {
                return UninstallResult.UnknownFailure;
            }
        }
    }
}
