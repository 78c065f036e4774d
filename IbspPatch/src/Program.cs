using System;
using System.Linq;
using IbspPatch.ExternalApp;

namespace IbspPatch
{
    internal class Program
    {
        /// <summary>
        /// Each failure owns one bit, so the exit code can report several at once. A failed web app
        /// uninstall plus a failed gadget install gives 4 | 32 = 36, and 0 means every step
        /// succeeded or had nothing to do.
        /// </summary>
        [Flags]
        enum Results : int
        {
            Success                                 = 0,
            UnexpectedException                     = 1 << 0,
            FailureOnDeleteWebAppInstallForceListRegistry = 1 << 1,
            FailureOnUninstallPwa                   = 1 << 2,
            FailureOnUninstallHomeUiWin32           = 1 << 3,
            FailureOnUninstallHomeUiUwp             = 1 << 4,
            FailureOnInstallInfoGadget              = 1 << 5,

            UndefinedParameter                      = 1 << 6,
        }

        static int Main( string[] args )
        {
            Results results = Results.Success;

            try
            {
                var parameters = new Parameters( args );

                if ( parameters.HasUndefinedParameter() )
                {
                    // Returned alone as 64 before any change is made.
                    return (int)Results.UndefinedParameter;
                }

                if ( !InfoBoard.IsLavieSignageInstalled() )
                {
                    return (int)Results.Success;
                }

                results |= DeleteWebAppInstallForceListRegistry();
                results |= UninstallPwa();
                results |= UninstallHomeUiWin32();
                results |= UninstallHomeUiUwp();

                // Installation is skipped when -NIG is passed or when data already exists in
                // either folder.
                if ( ! parameters.Contains( Parameter.NIG ) &&
                     ! InfoGadget.DataDirectryExists() )
                {
                    results |= InstallInfoGadget();
                }
            }
            catch ( Exception )
            {
                // An exception escaping a step keeps the flags already set and adds bit 1; the
                // steps after it do not run.
                results |= Results.UnexpectedException;
            }

            return (int)results;
        }

        /// <summary>
        /// This helper and the ones below treat NotInstalled, AlreadyInstalled and missing registry
        /// entries as success. Each sets its own flag only for the failure outcome.
        /// </summary>
        static Results UninstallPwa()
        {
            Results result = Results.Success;
            switch ( Pwa.Uninstall() ) {
            case AppInstaller.UninstallResult.UnknownFailure:
                result |= Results.FailureOnUninstallPwa;
                break;
            case AppInstaller.UninstallResult.Success:
            case AppInstaller.UninstallResult.NotInstalled:
                break;
            }
            return result;
        }

        static Results UninstallHomeUiWin32()
        {
            Results result = Results.Success;
            switch ( HomeUiWin32.Uninstall() ) {
            case AppInstaller.UninstallResult.UnknownFailure:
                result |= Results.FailureOnUninstallHomeUiWin32;
                break;
            case AppInstaller.UninstallResult.Success:
            case AppInstaller.UninstallResult.NotInstalled:
                break;
            }
            return result;
        }

        static Results UninstallHomeUiUwp()
        {
            Results result = Results.Success;
            switch ( HomeUiUwp.Uninstall() )
            {
            case AppInstaller.UninstallResult.UnknownFailure:
                result |= Results.FailureOnUninstallHomeUiUwp;
                break;
            case AppInstaller.UninstallResult.Success:
            case AppInstaller.UninstallResult.NotInstalled:
                break;
            }
            return result;
        }

        static Results DeleteWebAppInstallForceListRegistry()
        {
            Results result = Results.Success;
            switch ( Pwa.DeleteWebAppInstallForceListRegistry() ) {
            case Reg.DeleteValueResult.UnknownError:
                result |= Results.FailureOnDeleteWebAppInstallForceListRegistry;
                break;
            case Reg.DeleteValueResult.Success:
            // A missing key or value means there is nothing to delete, so neither counts as a
            // failure.
            case Reg.DeleteValueResult.KeyNotFound:
            case Reg.DeleteValueResult.ValueNotFound:
                break;
            }
            return result;
        }

        static Results InstallInfoGadget()
        {
            Results result = Results.Success;
            switch ( InfoGadget.Install() ) {
            case AppInstaller.InstallResult.UnknownFailure:
                result |= Results.FailureOnInstallInfoGadget;
                break;
            case AppInstaller.InstallResult.Success:
            case AppInstaller.InstallResult.AlreadyInstalled:
                break;
            }
            return result;
        }
    }
}
