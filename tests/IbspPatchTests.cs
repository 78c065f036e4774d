/*
 * Runs the patch tool under Mono with fake apps, a Mono registry folder and XDG folders inside
 * each test's temporary folder. An app counts as installed while a file of its name exists in the
 * apps folder. The policy counts as set while any registry file holds its value name. PutAll
 * writes the app files and seeds the registry before Patch runs, and QUIET picks the desktop Home
 * UI's uninstall command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IbspPatch.exe run with stubs/ first on PATH and a registry, apps and XDG folders of each
    /// test's own.
    /// </summary>
    public class IbspPatchTests : IDisposable
    {
        const string Signage = "B6AACE30.65230220791FC";
        const string Pwa = "インフォボードサイネージアドイン";
        const string StoreHomeUi = "B6AACE30.Home";
        const string DesktopHomeUi = "Home UI";
        const string InfoGadget = "9N9NJB95VZ36";

        /// <summary>
        /// Puts the Edge policy value and the desktop Home UI's uninstall command, $QUIET, into the
        /// registry.
        /// </summary>
        const string SeedRegistry = @"-e 'var hklm = Microsoft.Win32.Registry.LocalMachine;
            hklm.CreateSubKey(@""SOFTWARE\Policies\Microsoft\Edge"").SetValue(""WebAppInstallForceList"", ""[]"");
            hklm.CreateSubKey(@""SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\d5f35ef2-34e6-5f59-bdeb-86437a5cfeed"")
                .SetValue(""QuietUninstallString"", Environment.GetEnvironmentVariable(""QUIET""));'";

        readonly string folder = Run.NewFolder();
        readonly Dictionary<string, string> environment;

        string Apps => environment["STUB_APPS"];

        public IbspPatchTests()
        {
            // The stubs folder comes first on PATH, so its programs are found before any real ones
            // of the same name; the other variables keep the registry, apps and XDG data inside
            // folder.
            environment = new Dictionary<string, string>
            {
                ["PATH"] = Run.Stubs + ":" + Environment.GetEnvironmentVariable("PATH"),
                ["MONO_REGISTRY_PATH"] = Path.Combine(folder, "registry"),
                ["STUB_APPS"] = Path.Combine(folder, "apps"),
                ["XDG_CONFIG_HOME"] = Path.Combine(folder, "config"),
                ["XDG_DATA_HOME"] = Path.Combine(folder, "data"),
            };
            Directory.CreateDirectory(Apps);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A null signageVersion leaves the signage app out; otherwise the tests vary only its
        /// version text.
        /// </summary>
        void PutApps(string signageVersion)
        {
            foreach (var app in new[] { Pwa, StoreHomeUi, DesktopHomeUi })
                File.WriteAllText(Path.Combine(Apps, app), "1.0.0.0");
            if (signageVersion != null)
                File.WriteAllText(Path.Combine(Apps, Signage), signageVersion);
        }

        /// <summary>
        /// Puts every app in place and seeds the registry; by default the desktop Home UI's
        /// uninstall command removes its file.
        /// </summary>
        void PutAll(string signageVersion, string quietUninstall = null)
        {
            PutApps(signageVersion);
            // The default command deletes the desktop Home UI's file; a test can pass a failing
            // command instead.
            environment["QUIET"] = quietUninstall ?? $"rm \"{Path.Combine(Apps, DesktopHomeUi)}\"";
            // Seeding must exit 0, or the test stops before the tool runs.
            Assert.Equal(0, Run.Process("csharp", SeedRegistry, folder, environment));
        }

        bool Has(string app) => File.Exists(Path.Combine(Apps, app));

        /// <summary>
        /// Searches every file in the registry folder for the value name, so it stays true while
        /// the value is still stored anywhere.
        /// </summary>
        bool PolicySet => Directory.GetFiles(environment["MONO_REGISTRY_PATH"], "*", SearchOption.AllDirectories)
            .Any(file => File.ReadAllText(file).Contains("WebAppInstallForceList"));

        int Patch(string arguments = "") => Run.Process("mono", Path.Combine(Run.Dir, "IbspPatch.exe") + " " + arguments, folder, environment);

        void AssertUntouched()
        {
            Assert.True(PolicySet);
            Assert.True(Has(Pwa) && Has(StoreHomeUi) && Has(DesktopHomeUi));
            Assert.False(Has(InfoGadget));
        }

        [Fact]
        public void UnknownSwitchGives64AndTouchesNothing()
        {
            PutAll("4.1.0.0");
            // An unknown switch makes the tool exit 64 before any step changes anything.
            Assert.Equal(64, Patch("-X"));
            AssertUntouched();
        }

        [Fact]
        public void NoSignageAppOrAnOldOneTouchesNothing()
        {
            PutAll(null);
            Assert.Equal(0, Patch());
            AssertUntouched();
            PutApps("3.9.0.0");
            Assert.Equal(0, Patch());
            AssertUntouched();
        }

        [Fact]
        public void RemovesPolicyPwaAndHomeUisAndInstallsInfoGadget()
        {
            PutAll("4.1.0.0");
            Assert.Equal(0, Patch());
            Assert.False(PolicySet);
            Assert.False(Has(Pwa) || Has(StoreHomeUi) || Has(DesktopHomeUi));
            Assert.True(Has(InfoGadget));
            Assert.True(Has(Signage));
        }

        [Fact]
        public void InfoGadgetIsSkippedWithNigOrItsDataFolder()
        {
            PutAll("4.1.0.0");
            // -NIG keeps the InfoGadget app from being installed.
            Assert.Equal(0, Patch("-NIG"));
            Assert.False(Has(InfoGadget));

            // An existing data folder under XDG_CONFIG_HOME also stops the install without any
            // switch, while the PWA is still removed.
            Directory.CreateDirectory(Path.Combine(environment["XDG_CONFIG_HOME"], @"CALTETIX\InfoGadget\Data"));
            // The policy value is gone already: a missing value is no failure.
            PutApps("4.1.0.0");
            Assert.Equal(0, Patch());
            Assert.False(Has(InfoGadget));
            Assert.False(Has(Pwa));
        }

        [Fact]
        public void AFailedStepSetsItsFlagAndTheOthersStillRun()
        {
            // With exit 1 as the uninstall command only the desktop Home UI step fails; exit code
            // 8 is that step's flag, and the policy, PWA, store Home UI and InfoGadget steps still
            // complete.
            PutAll("4.1.0.0", "exit 1");
            Assert.Equal(8, Patch());
            Assert.False(PolicySet);
            Assert.False(Has(Pwa) || Has(StoreHomeUi));
            Assert.True(Has(DesktopHomeUi));
            Assert.True(Has(InfoGadget));
        }
    }
}
