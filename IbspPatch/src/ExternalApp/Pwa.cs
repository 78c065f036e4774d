/*
 * Names the web app to remove and deletes the policy value that forces web app installs,
 * delegating the work to AppInstaller and Reg.
 */
namespace IbspPatch.ExternalApp
{
    class Pwa
    {
        public static string AppName
        {
            get {
                return $@"インフォボードサイネージアドイン";
            }
        }

        public static string PackageName
        {
            get {
                return $@"iwapp.mytimeline-news.com-869CFE5C";
            }
        }

        public static AppInstaller.UninstallResult Uninstall()
        {
            // Uninstalls by display name, which winget must match exactly because of -e.
            return AppInstaller.UninstallByWinget( AppName );
        }

        public static Reg.DeleteValueResult DeleteWebAppInstallForceListRegistry()
        {
            return Reg.DeleteValue( @"SOFTWARE\Policies\Microsoft\Edge",
                                     @"WebAppInstallForceList" );
        }
    }
}
