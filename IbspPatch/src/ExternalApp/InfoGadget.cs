/*
 * Describes the gadget app by its store id and by two candidate data folders, one under the
 * package's local cache and one under the roaming profile. It installs the app through winget.
 */
using System;
using System.IO;

namespace IbspPatch.ExternalApp
{
    class InfoGadget
    {
        public static string AppId
        {
            get {
                return "9N9NJB95VZ36";
            }
        }

        public static string[] DataDirectories
        {
            get {
                return new string[] {
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Packages\B6AACE30.13346474007_j70nfc1zbn6jj\LocalCache\Roaming\CALTETIX\InfoGadget\Data"),
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"CALTETIX\InfoGadget\Data"),
                };
            }
        }

        public static bool DataDirectryExists()
        {
            // True if either folder exists. Directory.Exists returns false rather than throwing on
            // a bad path or denied access.
            return System.Linq.Enumerable.Any( DataDirectories,
                                    path => Directory.Exists(path) );
        }

        public static AppInstaller.InstallResult Install()
        {
            return AppInstaller.InstallByWinget( AppId );
        }
    }
}
