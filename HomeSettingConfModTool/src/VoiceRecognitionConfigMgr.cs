/*
 * Reads and writes the initial-talk reminder flag in an XML file under the home directory, and
 * reads a separate voice engine flag and the last-write times of both files. The singleton does no
 * work on creation; ReadConfig returns what the file load gives, and GetVoiceRecognitionInfo
 * stores that in confInfo. When the file is missing and isWriteDefault is true, it writes an
 * enabled default.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace HomeSettingConfModTool {
	public class VoiceRecognitionConfigMgr {
		private static readonly string confpath = System.IO.Path.Combine(CALTETIXConst.CALTETIX_HOME_DIR, CALTETIXConst.VOICE_INITIALTALK_SET_FILENAME);
		public static readonly string AIAgentConfPath = System.IO.Path.Combine(CALTETIXConst.CALTETIX_DIR, CALTETIXConst.AIAGENT_SET_FILENAME);

		private static VoiceRecognitionConfigMgr instance = null;

		private Config confInfo;

		public static VoiceRecognitionConfigMgr Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new VoiceRecognitionConfigMgr();
				}
				return instance;
			}
		}

		[Serializable]
		public class InitialTalk
		{
			/// <summary>
			/// 初期起動リマインダーの有無
			/// </summary>
			public bool InitialTalkEnable;
		}

		public class Config
		{
			/// <summary>
			/// 初期起動リマインダー
			/// </summary>
			public InitialTalk VoiceInitialTalk;
		}

		private VoiceRecognitionConfigMgr()
		{
		}

		/// <summary>
		/// 初期起動リマインダー設定を保存する
		/// </summary>
		/// <param name="conf"></param>
		public void WriteConfig(Config conf)
		{
			if (!System.IO.Directory.Exists(CALTETIXConst.CALTETIX_HOME_DIR))
			{
				System.IO.Directory.CreateDirectory(CALTETIXConst.CALTETIX_HOME_DIR);
			}

			LaunchUtilityConfigUtil.SaveToXml(confpath, conf, typeof(Config), "");
		}

		/// <summary>
		/// 初期起動リマインダー設定を読み込む
		/// </summary>
		/// <param name="conf"></param>
		public void ReadConfig(ref Config conf)
		{
			if (this.confInfo != null)
			{
				conf = this.confInfo;
			}
			conf = (Config)LaunchUtilityConfigUtil.LoadFromXml(confpath, typeof(Config));
		}

		/// <summary>
		/// リマインダです
		/// </summary>
		/// <returns></returns>
		public InitialTalk GetVoiceRecognitionInfo(bool isWriteDefault = false)
		{
			this.ReadConfig(ref this.confInfo);

			// A missing or unreadable file yields null here; the default is written only when the
			// caller asks for it.
			if (this.confInfo == null)
			{
				if (isWriteDefault)
				{
					this.confInfo = new Config
					{
						VoiceInitialTalk = new InitialTalk
						{
							InitialTalkEnable = true//初期値：有効
						}
					};
					this.WriteConfig(this.confInfo);
					return this.confInfo.VoiceInitialTalk;
				}
				return null;
			}
			return this.confInfo.VoiceInitialTalk;
		}

		/// <summary>
		/// リマインダを再書き込みする
		/// </summary>
		/// <returns></returns>
		public void WtireEnableConfig(bool enable)
		{
			//リマインダデータを保存する。ファイルが存在しない場合は初期値で保存する
			this.WriteConfig(new Config
			{
				VoiceInitialTalk = new InitialTalk
				{
					InitialTalkEnable = enable
				}
			});
		}

		public bool? ReadAIAgentVoiceEnine()
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external resources that the document refers to are not fetched
				// during Load.
				doc.XmlResolver = null;
				doc.Load(AIAgentConfPath);
				XmlNode voiceNode = doc.SelectSingleNode("/Config/VoiceEnine/enable");

				if (voiceNode != null)
				{
					// bool.Parse accepts only "true" or "false", ignoring case and surrounding
					// spaces; anything else throws, and the catch turns that into null, as it does
					// for a missing file or node.
					return bool.Parse(voiceNode.InnerText);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// 設定ファイルの最終更新日時を取得する
		/// </summary>
		/// <returns></returns>
		public DateTime? GetConfigLastTime()
		{
			try
			{
				var fileInfo = new System.IO.FileInfo(confpath);
				if (fileInfo != null)
				{
					// For a missing file, LastWriteTime does not throw but returns a fixed
					// placeholder time, so callers get a value rather than null.
					return fileInfo.LastWriteTime;
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// AIエージェント設定ファイルの最終更新日時を取得する
		/// </summary>
		/// <returns></returns>
		public DateTime? GetAIAgentConfigLastTime()
		{
			try
			{
				var fileInfo = new System.IO.FileInfo(AIAgentConfPath);
				if (fileInfo != null)
				{
					return fileInfo.LastWriteTime;
				}
			}
			catch (Exception)
			{
			}
			return null;
		}
	}
}
