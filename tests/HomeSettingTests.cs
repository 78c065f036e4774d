/*
 * Exercises the settings managers and the reset tool against the real Home folder, using stub
 * settings files copied from the stubs folder. Each test works in its own temporary folder, which
 * is also the current directory. Dispose restores the directory, deletes the settings files,
 * removes the settings folders where it can, and deletes the temporary folder. The reset tool runs
 * as a separate Mono process, and each test checks its exit code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using HomeSettingConfModTool;
using Xunit;

namespace Tests
{
    /// <summary>
    /// HomeSettingConfModTool on the real Home folder; the tests of one class never run in
    /// parallel, and each removes the files it put there.
    /// </summary>
    public class HomeSettingTests : IDisposable
    {
        static readonly string Home = CALTETIXConst.CALTETIX_HOME_DIR;
        static readonly string LaunchFile = Path.Combine(Home, CALTETIXConst.AUTO_LAUNCH_APP_SET_FILENAME);
        static readonly string TalkFile = Path.Combine(Home, CALTETIXConst.VOICE_INITIALTALK_SET_FILENAME);
        static readonly string AIAgentFile = VoiceRecognitionConfigMgr.AIAgentConfPath;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh temporary folder.
        /// </summary>
        readonly string folder = Run.NewFolder();
        /// <summary>
        /// Kept so Dispose can leave the temporary folder before deleting it.
        /// </summary>
        readonly string startFolder = Environment.CurrentDirectory;
        readonly AutoLaunchAppConfigMgr launch = AutoLaunchAppConfigMgr.Instance;
        readonly VoiceRecognitionConfigMgr voice = VoiceRecognitionConfigMgr.Instance;

        /// <summary>
        /// The manual-start file is a relative path under Mono, so each test works in its own folder.
        /// </summary>
        public HomeSettingTests()
        {
            // The current directory belongs to the whole process, which is why tests of this class
            // must not run side by side.
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = startFolder;
            foreach (var file in new[] { LaunchFile, TalkFile, AIAgentFile })
                File.Delete(file);
            // A folder that is missing or not empty throws an IOException, which is ignored so
            // that such a folder stays in place.
            foreach (var dir in new[] { Home, CALTETIXConst.CALTETIX_DIR })
                try { Directory.Delete(dir); } catch (IOException) { }
            Directory.Delete(folder, true);
        }

        static void PutStub(string file)
        {
            Directory.CreateDirectory(Home);
            File.Copy(Path.Combine(Run.Stubs, Path.GetFileName(file)), file, true);
        }

        /// <summary>
        /// Under Mono the backslash is no path separator, so the Windows path is not rooted and
        /// becomes one file name inside folder.
        /// </summary>
        string ManualStart => File.ReadAllText(Path.Combine(folder, @"C:\ProgramData\CALTETIX\Home\ManualStartAction.dat"));

        int Reset() => Run.Process("mono", Path.Combine(Run.Dir, "HomeSettingConfModTool.exe"), folder);

        [Fact]
        public void ResetEndsTheSettingsAppAndResetsBothFiles()
        {
            PutStub(LaunchFile);
            PutStub(TalkFile);
            var app = Path.Combine(folder, "homesetting");
            // A copy of sleep named homesetting stands in for a running settings app; it sleeps
            // for 60 seconds, so it ends within the 5-second wait only if the reset ends it.
            File.Copy("/bin/sleep", app);
            using (var settingsApp = Process.Start(app, "60"))
            {
                Assert.Equal(0, Reset());
                Assert.True(settingsApp.WaitForExit(5000));
            }
            // After the reset every entry's action is Nothing, no per-user apps remain, the
            // manual-start text is None and the initial talk is off.
            Assert.All(launch.GetAutoLaunchAppList(), conf => Assert.Equal(LaunchAction.Nothing, conf.action));
            Assert.Empty(launch.GetUserAppInfoList());
            Assert.Equal("None", ManualStart);
            Assert.False(voice.GetVoiceRecognitionInfo().InitialTalkEnable);
        }

        [Fact]
        public void ResetWithoutSettingsFilesWritesNothing()
        {
            // The tool exits 0 even without settings files, and the empty folder shows it wrote no
            // manual-start file either.
            Assert.Equal(0, Reset());
            Assert.False(File.Exists(LaunchFile));
            Assert.False(File.Exists(TalkFile));
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }

        [Fact]
        public void FaceRecognitionEntryCarriesThePerUserApps()
        {
            PutStub(LaunchFile);
            // The stub's Timer entry has no single app, but it has a per-user table with two users
            // in this order.
            var timer = launch.GetLaunchAppInfo(LaunchType.Timer);
            Assert.Null(timer.appinfo);
            Assert.Equal(new[] { "alice", "bob" }, timer.userapps.Keys);
            Assert.Equal("Edge", timer.userapps["bob"].AppName);
            Assert.Equal("Calendar", launch.GetLaunchAppInfo(LaunchType.Manual).appinfo.AppName);
            Assert.Equal(LaunchAction.LaunchApp, launch.GetAutoLaunchApp(LaunchType.Manual).action);

            // isNotConfig is passed by ref: a configured user leaves it false, while an unknown
            // user gets an empty name and sets it true.
            bool isNotConfig = false;
            Assert.Equal("Notepad", launch.GetAppName(LaunchType.Timer, "alice", ref isNotConfig));
            Assert.False(isNotConfig);
            Assert.Equal("", launch.GetAppName(LaunchType.Timer, "carol", ref isNotConfig));
            Assert.True(isNotConfig);
        }

        [Theory]
        [InlineData(LaunchAction.LaunchApp, "LaunchApp")]
        [InlineData(LaunchAction.FaceRecognitionApp, "FaceRecognition")]
        public void SaveWritesTheFirstManualEntrysAction(LaunchAction action, string text)
        {
            // Two Manual entries with different actions show that only the first one decides both
            // the read-back action and the manual-start text.
            launch.WriteConfig(new AutoLaunchAppConfigMgr.Config
            {
                list_launchapp = new List<AutoLaunchAppConfigMgr.LaunchAppConfig>
                {
                    new AutoLaunchAppConfigMgr.LaunchAppConfig { type = LaunchType.Timer, action = LaunchAction.Nothing },
                    new AutoLaunchAppConfigMgr.LaunchAppConfig { type = LaunchType.Manual, action = action },
                    new AutoLaunchAppConfigMgr.LaunchAppConfig { type = LaunchType.Manual, action = LaunchAction.Nothing },
                },
            });
            Assert.Equal(action, launch.GetAutoLaunchApp(LaunchType.Manual).action);
            Assert.Equal(text, ManualStart);
        }

        [Fact]
        public void SaveToALockedFileFails()
        {
            PutStub(LaunchFile);
            // Holding the file open with no sharing makes WriteConfig's write fail, and the
            // IOException reaches the caller.
            using (new FileStream(LaunchFile, FileMode.Open, FileAccess.Read, FileShare.None))
                Assert.Throws<IOException>(() => launch.WriteConfig(new AutoLaunchAppConfigMgr.Config()));
        }

        [Fact]
        public void DeletesOneUsersApps()
        {
            PutStub(LaunchFile);
            // Removing one user keeps the other user's apps and both entries of the launch list.
            launch.DelUserConfig("alice");
            Assert.Equal(new[] { "bob" }, launch.GetUserAppInfoList().Select(app => app.user));
            Assert.Equal(2, launch.GetAutoLaunchAppList().Count);
        }

        [Fact]
        public void ReminderIsSavedEnabledByDefaultAndCanBeTurnedOff()
        {
            // Without the talk file the plain call gives null; passing true creates the file with
            // the reminder enabled.
            Assert.Null(voice.GetVoiceRecognitionInfo());
            Assert.True(voice.GetVoiceRecognitionInfo(true).InitialTalkEnable);
            Assert.True(File.Exists(TalkFile));
            voice.WtireEnableConfig(false);
            Assert.False(voice.GetVoiceRecognitionInfo(true).InitialTalkEnable);
        }

        [Theory]
        [InlineData("True", true)]
        [InlineData("on", null)]
        public void ReadsTheVoiceEngineFlag(string text, bool? flag)
        {
            Directory.CreateDirectory(CALTETIXConst.CALTETIX_DIR);
            // The element is spelled VoiceEnine, the same as in the reader's name; text that does
            // not parse as a bool gives null.
            File.WriteAllText(AIAgentFile, $"<Config><VoiceEnine><enable>{text}</enable></VoiceEnine></Config>");
            Assert.Equal(flag, voice.ReadAIAgentVoiceEnine());
        }

        [Fact]
        public void GivesTheSettingsFilesLastWriteTimes()
        {
            var time = new DateTime(2024, 5, 1, 12, 0, 0);
            voice.WtireEnableConfig(true);
            File.WriteAllText(AIAgentFile, "<Config/>");
            // The two times are one day apart, which shows that each getter reads its own file.
            File.SetLastWriteTime(TalkFile, time);
            File.SetLastWriteTime(AIAgentFile, time.AddDays(1));
            Assert.Equal(time, voice.GetConfigLastTime());
            Assert.Equal(time.AddDays(1), voice.GetAIAgentConfigLastTime());
        }
    }
}
