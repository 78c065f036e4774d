/*
 * Holds fixed file names, package-relative paths and directories used by the settings code.
 * Directories are built once at type initialisation from CommonApplicationData and ProgramFiles,
 * and callers join the bare file names below with one of these directories.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace HomeSettingConfModTool
{
    public class CALTETIXConst
    {
        /// <summary>
        /// These are bare file names with no folder; for example, AutoLaunchAppConfigMgr joins
        /// AUTO_LAUNCH_APP_SET_FILENAME with CALTETIX_HOME_DIR.
        /// </summary>
        public const string LAUNCH_UTIL_CONFIG_FILENAME = "LaunchUtilityConfig.xml";
        public const string LAVIE_VOICE_SET_FILENAME = "LAVIEVoiceSetting.dat";
        public const string END_ACTION_SET_FILENAME = "EndActionSetting.xml";
        public const string WOV_LAUNCH_SET_FILENAME = "WoVLaunchSetting.xml";
        public const string AUTO_LAUNCH_APP_SET_FILENAME = "AutoLaunchAppSetting.xml";
        public const string DESKTOP_APP_SET_FILENAME = "DesktopApList.xml";
        public const string STORE_APP_SET_FILENAME = "packages_info.xml";
        public const string VOICE_INITIALTALK_SET_FILENAME = "InitialTalkSetting.xml";
        public const string RECOGNITION_HOTKEY_SET_FILENAME = "RecognitionHotkey.xml";
        public const string PRIVACY_POLICY_SET_FILENAME = "PrivacyPolicy.xml";
        public const string LAVIEUNITE_PRIVACY_POLICY_SET_FILENAME = "PrivacyPolicySetting.xml";
        public const string HOME_SETTING_CONFIG_FILENAME = "HomeSetting.xml";
        public const string AIAGENT_SET_FILENAME = "VoiceEngineConfig.xml";
        public const string MEETINGSOLUTION_SET_FILENAME = "MeetingSolutionSetting.xml";
        /// <summary>
        /// The package paths are relative and have no leading separator, so they must be joined to
        /// a base folder before use.
        /// </summary>
        public const string MODEL_PATH = @"Packages\B3CD3740.60659E33F4E8_md25j3s46526j\LocalState\";
        public const string MEETINGSOLUTION_SET_PATH = @"Packages\B3CD3740.60659E33F4E8_md25j3s46526j\LocalState\setting\MeetingSolutionSetting.xml";
        public const string VOICEPRINT_SET_PATH = @"Packages\B3CD3740.60659E33F4E8_md25j3s46526j\LocalState\setting\VoicePrintSetting.xml";
        public const string ENROLLDATA_PATH = @"Packages\B3CD3740.60659E33F4E8_md25j3s46526j\LocalState\\sensory_enroll\enrolldata.bin";
        public const string TEMPENROLLDATA_PATH = @"Packages\B3CD3740.60659E33F4E8_md25j3s46526j\LocalState\\sensory_enroll\enrolldata.bin.tmp";
        /// <summary>
        /// Unlike the other package paths, this one starts with a separator, so Path.Combine would
        /// treat it as rooted and drop the base folder; plain string concatenation keeps the base.
        /// </summary>
        public const string VOICE_AVAILABILITY_CONFIG_PATH = @"\Packages\B3CD3740.LAVIEAI2.0_md25j3s46526j\LocalState\Config\VoiceAvaiabilityConfig.xml";
        public const string VOICEPRINT_SET_FILENAME = "VoicePrintSetting.xml";
        public const string RESTDAY_SET_FILENAME = "RestDaySetting.xml";


        /// <summary>
        /// CALTETIX　ディレクトリ
        /// </summary>
        public static readonly string CALTETIX_DIR = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
            + Path.DirectorySeparatorChar + "CALTETIX";
        /// <summary>
        /// LaVIE Home　ディレクトリ
        /// </summary>
        public static readonly string CALTETIX_HOME_DIR = CALTETIX_DIR
                                        + Path.DirectorySeparatorChar + @"Home";
        /// <summary>
        /// LAVIE UNITE　ディレクトリ
        /// </summary>
        public static readonly string CALTETIX_LAVIEUNITE_DIR = CALTETIX_DIR
            + Path.DirectorySeparatorChar + @"LAVIEUnite2";

        /// <summary>
        /// LaVIE Home 顔アカウント写真ディレクトリ
        /// </summary>
        public static readonly string CALTETIX_HOME_ACCOUNT_PICTURE_DIR = CALTETIX_HOME_DIR
                                        + Path.DirectorySeparatorChar + @"AccountHeadPicture";

        /// <summary>
        /// LaVIE Home 声（設定）ディレクトリ
        /// </summary>
        public static readonly string CALTETIX_LAVIE_VOICE_SET_DIR = CALTETIX_DIR
            + Path.DirectorySeparatorChar + @"LAVIEVoiceSetting";

        /// <summary>
        /// ProgramFiles resolves to the x86 folder when the process runs as 32-bit on 64-bit
        /// Windows, so this path depends on the process bitness.
        /// </summary>
        public static readonly string AI_AGENT_LAUNCH_EXE =
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)
            + Path.DirectorySeparatorChar + "CALTETIX" + Path.DirectorySeparatorChar
            + "HomeUtility" + Path.DirectorySeparatorChar + "AIAgentLaunch.exe";

        /// <summary>
        /// A mutable static field, not a const, so any code can change it at run time.
        /// </summary>
        public static int PREMINUTES_RESUME = 10;

        /// <summary>
        /// Built with a literal backslash instead of DirectorySeparatorChar, unlike the directories
        /// above.
        /// </summary>
        public static readonly string TimerSetPath = CALTETIX_HOME_DIR + @"\TimerSet.dat";

        /// <summary>
        /// This name and the two after it carry no folder, so the caller supplies the directory.
        /// </summary>
        public static readonly string SmartTimerDB = @"osvent.db3";

        public static readonly string SmartTimerConfig = @"SmartTimerConfig.xml";

        public static readonly string LaunchVersionConfig = @"AISettingLaunchInfo.xml";

    }
}
