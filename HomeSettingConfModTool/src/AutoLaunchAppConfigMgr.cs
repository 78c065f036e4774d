/*
 * Stores the auto-launch settings as XML in the home directory and, on each save, copies the
 * Manual entry's action into a small text file. A lazily created singleton reads the XML in its
 * constructor and again in every list getter through ReadConfig, keeping the last result in
 * confInfo. GetAutoLaunchApp builds on GetAutoLaunchAppList, and GetLaunchAppInfo builds on
 * GetLaunchAppList. WriteConfig ends with Init, which drops the singleton and the cached config,
 * so the next Instance access builds a new manager that reads the file again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace HomeSettingConfModTool {
	public class AutoLaunchAppConfigMgr {
		private static readonly string confpath = System.IO.Path.Combine(CALTETIXConst.CALTETIX_HOME_DIR, CALTETIXConst.AUTO_LAUNCH_APP_SET_FILENAME);
		/// <summary>
		/// WriteConfig writes exactly one of the words "LaunchApp", "FaceRecognition" or "None"
		/// here, and overwrites the whole file.
		/// </summary>
		private static readonly string ManualStartActionPath = @"C:\ProgramData\CALTETIX\Home\ManualStartAction.dat";
		private static readonly string CommonStartActionPath = @"C:\ProgramData\CALTETIX\Home\CommonStartAction.dat";

		private static AutoLaunchAppConfigMgr instance = null;

		private Config confInfo;

		public static AutoLaunchAppConfigMgr Instance {
			get {
				if (instance == null) {
					instance = new AutoLaunchAppConfigMgr();
				}
				return instance;
			}
		}

		[System.Serializable]
		public class LaunchAppConfig {
			public LaunchType type;
			public LaunchAction action;
			public AppInfo appinfo;
		}

		[System.Serializable]
		public class UserAppConfig {
			public LaunchType type;
			public string user;
			public AppInfo appinfo;
		}

		/// <summary>
		/// Runtime view built by GetLaunchAppList: either userapps is filled, keyed by user, or the
		/// shared appinfo is, never both.
		/// </summary>
		public class LaunchAppInfo {
			public LaunchType type;
			public LaunchAction action;
			public AppInfo appinfo;
			public Dictionary<string, AppInfo> userapps;
		}

		/// <summary>
		/// Root object of the XML file; after a load, either list may be null when its element is
		/// absent.
		/// </summary>
		public class Config {
			public List<LaunchAppConfig> list_launchapp;
			public List<UserAppConfig> list_userapp;
		}

		private AutoLaunchAppConfigMgr() {
			// 初期値設定
			GetAutoLaunchAppList();
		}

		/// <summary>
		/// The object that calls this stays usable, but Instance will hand out a fresh manager from
		/// now on.
		/// </summary>
		public void Init() {
			instance = null;
			confInfo = null;
		}

		/// <summary>
		/// 自動起動アプリ設定を保存する
		/// </summary>
		/// <param name="conf"></param>
		public void WriteConfig(Config conf) {
			if (!System.IO.Directory.Exists(CALTETIXConst.CALTETIX_HOME_DIR)) {
				System.IO.Directory.CreateDirectory(CALTETIXConst.CALTETIX_HOME_DIR);
			}

			// Replaces the whole file with conf, so any entry missing from conf is lost on disk.
			LaunchUtilityConfigUtil.SaveToXml(confpath, conf, typeof(Config), "");

			//OEM版社ホームアプリ起動処理のための処理
			if (conf.list_launchapp != null) {
				// Only the first Manual entry counts; if there is none, or the list is null, the
				// text file is left untouched.
				LaunchAppConfig loclManualLaunchAppConfig = conf.list_launchapp.
					Where(s => s.type == LaunchType.Manual).FirstOrDefault();
				//手動起動アプリ設定指定
				if (loclManualLaunchAppConfig != null) {
					//指定がアプリ起動の場合
					if (loclManualLaunchAppConfig.action == LaunchAction.LaunchApp) {
						LaunchUtilityConfigUtil.WriteFileText(ManualStartActionPath, "LaunchApp");
					}
					//指定が顔認証の場合
					else if (loclManualLaunchAppConfig.action == LaunchAction.FaceRecognitionApp) {
						LaunchUtilityConfigUtil.WriteFileText(ManualStartActionPath, "FaceRecognition");
					}
					//指定が「なし」の場合
					else {
						LaunchUtilityConfigUtil.WriteFileText(ManualStartActionPath, "None");
					}
				}
			}

			Init();
		}

		/// <summary>
		/// 自動起動アプリ設定を読み込む
		/// </summary>
		/// <param name="conf"></param>
		public void ReadConfig(ref Config conf) {
			if (this.confInfo != null) {
				conf = this.confInfo;
			}
			// The result is whatever the file load returns: null when the file is missing or
			// cannot be parsed, because LoadFromXml swallows errors.
			conf = (Config)LaunchUtilityConfigUtil.LoadFromXml(confpath, typeof(Config));
		}

		/// <summary>
		/// 自動起動アプリ設定一覧を取得する
		/// </summary>
		/// <returns></returns>
		public List<LaunchAppConfig> GetAutoLaunchAppList() {
			// Reads the file on every call, so edits to the returned list reach disk only through
			// WriteConfig.
			this.ReadConfig(ref confInfo);
			if (confInfo == null) return null;
			return confInfo.list_launchapp;
		}

		/// <summary>
		/// ユーザーアプリ設定一覧を取得する
		/// </summary>
		/// <returns></returns>
		public List<UserAppConfig> GetUserAppInfoList() {
			this.ReadConfig(ref this.confInfo);
			if (confInfo == null) return null;
			return confInfo.list_userapp;
		}

		/// <summary>
		/// 自動起動アプリ設定を取得する
		/// </summary>
		/// <param name="launchType">起動分類</param>
		/// <returns></returns>
		public LaunchAppConfig GetAutoLaunchApp(LaunchType launchType) {
			List<LaunchAppConfig> launchApps = this.GetAutoLaunchAppList();
			if (launchApps == null || launchApps.Count == 0) {
				return null;
			}
			return launchApps.Where(s => s.type == launchType).FirstOrDefault();
		}

		/// <summary>
		/// 自動起動アプリ設定を取得する
		/// </summary>
		/// <returns></returns>
		public List<LaunchAppInfo> GetLaunchAppList() {
			this.ReadConfig(ref confInfo);
			if (confInfo == null || confInfo.list_launchapp == null) return null;
			List<LaunchAppInfo> launchAppList = new List<LaunchAppInfo>();
			foreach (var item in confInfo.list_launchapp) {
				LaunchAppInfo launchApp = new LaunchAppInfo();
				launchApp.type = item.type;
				launchApp.action = item.action;
				// Per-user apps are used only for FaceRecognitionApp when at least one user entry
				// has the same type; otherwise the shared appinfo is copied. Example: Timer with
				// FaceRecognitionApp and user entries "a" and "b" gives userapps {a, b} and a null
				// appinfo.
				if (item.action == LaunchAction.FaceRecognitionApp && confInfo.list_userapp != null && confInfo.list_userapp.Count > 0 && confInfo.list_userapp.Where(s => s.type == item.type).Count() > 0) {
					launchApp.userapps = new Dictionary<string, AppInfo>();
					foreach (var userapp in confInfo.list_userapp.Where(s => s.type == item.type).ToList()) {
						if (userapp.user != null) {
							// Entries with a null user are skipped; two entries for the same user
							// and type make Dictionary.Add throw ArgumentException.
							launchApp.userapps.Add(userapp.user, userapp.appinfo);
						}
					}
				} else {
					launchApp.appinfo = item.appinfo;
				}
				launchAppList.Add(launchApp);
			}
			return launchAppList;
		}

		/// <summary>
		/// 自動起動アプリ設定を取得する
		/// </summary>
		/// <param name="launchType">起動分類</param>
		/// <returns></returns>
		public LaunchAppInfo GetLaunchAppInfo(LaunchType launchType) {
			List<LaunchAppInfo> launchApps = this.GetLaunchAppList();
			if (launchApps == null || launchApps.Count == 0) {
				return null;
			}
			return launchApps.Where(s => s.type == launchType).FirstOrDefault();
		}

		/// <summary>
		/// 権限情報に合わせて、ユーザー情報を物理削除する。
		/// </summary>
		/// <param name="user"></param>
		public void DelUserConfig(string user) {
			//共通アプリ情報を取得する
			List<LaunchAppConfig> list_launchapp = GetAutoLaunchAppList();
			// With no launch entries the method returns without saving, even if user entries
			// exist.
			if (list_launchapp == null || list_launchapp.Count == 0) return;
			//ユーザーアプリ情報を取得する
			List<UserAppConfig> list_userapp = GetUserAppInfoList();
			if (list_userapp == null || list_userapp.Count == 0) return;
			//ユーザーカウントで該当ユーザーを削除する
			list_userapp.RemoveAll(s => !string.IsNullOrEmpty(s.user) && s.user.Equals(user));
			//アプリ情報を保存する
			this.WriteConfig(new Config { list_launchapp = list_launchapp, list_userapp = list_userapp });
		}

		/// <summary>
		/// isNotConfig is set to true only when there is no user list or no matching entry;
		/// otherwise it keeps the caller's value, and the result may be null if appinfo is null.
		/// </summary>
		public string GetAppName(LaunchType launchType, string user, ref bool isNotConfig) {
			var userList = GetUserAppInfoList();
			if (userList == null || userList.Count == 0) {
				isNotConfig = true;
				return string.Empty;
			}
			var user_app = userList.Where(s => s.type == launchType && s.user == user).FirstOrDefault();
			if (user_app == null) {
				isNotConfig = true;
				return string.Empty;
			}
			return user_app?.appinfo?.AppName;
		}
	}
}
