using System;
using System.Xml.Serialization;

namespace HomeSettingConfModTool
{
    /// <summary>
    /// アプリ情報クラス
    /// </summary>
    public class AppInfo
    {
        /// <summary>
        /// アプリ種別
        /// </summary>
        public AppType Type { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so AppName reads as empty until a value is
        /// set.
        /// </summary>
        private string appName = string.Empty;
        /// <summary>
        /// アプリ名
        /// </summary>
        public string AppName
        {
            get
            {
                return appName;
            }

            // The setter stores the value as given, so null can still be assigned here.
            set
            {
                appName = value;
            }
        }

        /// <summary>
        /// AUMID
        /// </summary>
        public string AUMID { get; set; }

        /// <summary>
        /// 起動プロトコル
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// パラメータ
        /// </summary>
        public string Parameter { get; set; }

        /// <summary>
        /// ショートカットパス
        /// </summary>
        public string AppShortcutPath { get; set; }

        /// <summary>
        ///  アプリ分類Tag
        /// </summary>
        public AppTag Tag { get; set; }

        /// <summary>
        /// 分類Tag
        /// </summary>
        public enum AppTag
        {
            /// <summary>
            /// 個人・科目アプリ
            /// </summary>
            HomeMode,

            /// <summary>
            /// SV
            /// </summary>
            SV,

            /// <summary>
            /// HMP
            /// </summary>
            HMP,

            /// <summary>
            /// Edge
            /// </summary>
            Edge,

            /// <summary>
            /// その他
            /// </summary>
            Others

        };

        /// <summary>
        /// アプリ種別
        /// </summary>
        public enum AppType
        {
            /// <summary>
            /// UWP
            /// </summary>
            UWP,

            /// <summary>
            /// デスクトップアプリ
            /// </summary>
            Desktop
        };
    }

}
