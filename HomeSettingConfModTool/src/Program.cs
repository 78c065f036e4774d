/*
 * Console entry point that first kills every "homesetting" process and waits for each to exit,
 * then sets every auto-launch entry's action to Nothing, then turns the initial-talk reminder off.
 * Each write happens only if its settings file could be read.
 */
using System;
using System.Diagnostics;

namespace HomeSettingConfModTool {
    class Program {

        private static bool IsProcessRunning(string processName) {
            foreach (var process in Process.GetProcesses()) {
                try {
                    if (process.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase)) {
                        // プロセス名が一致した場合
                        return true;
                    }
                } catch (Exception) {
                    // プロセスへのアクセス権限がない場合や、プロセスがすでに終了している場合に発生する例外を無視する
                }
            }
            return false;
        }

        /// <summary>
        /// The name is matched without the ".exe" extension; a process that cannot be killed is
        /// skipped silently.
        /// </summary>
        private static void KillProcessByName(string processName) {
            var procs = System.Diagnostics.Process.GetProcessesByName(processName);

            foreach (var proc in procs) {
                try {
                    proc.Kill();
                    proc.WaitForExit();
                } catch (Exception) {

                }
            }
        }

        static void Main(string[] args) {
            //homesetting.exeプロセスの終了

            KillProcessByName("homesetting");

            //アプリ起動動作
            var data = new AutoLaunchAppConfigMgr.Config();
            var confs = AutoLaunchAppConfigMgr.Instance.GetAutoLaunchAppList();

            if (confs != null) {
                foreach (var conf in confs) {
                    conf.action = LaunchAction.Nothing;
                }
                // Only list_launchapp is set, so the file written has no user entries, and
                // WriteConfig records "None" for the Manual action.
                data.list_launchapp = confs;
                AutoLaunchAppConfigMgr.Instance.WriteConfig(data);
            }

            //初期起動リマインダータイマー停止
            VoiceRecognitionConfigMgr.Config voiceData = null;
            VoiceRecognitionConfigMgr.Instance.ReadConfig(ref voiceData);
            if (voiceData != null) {
                // Writes a new Config holding just the flag instead of editing voiceData.
                VoiceRecognitionConfigMgr.Instance.WtireEnableConfig(false);
            }
        }
    }
}
