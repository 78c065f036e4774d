using System;
using System.IO;
using System.Xml.Serialization;

namespace HomeSettingConfModTool {
	/// <summary>
	/// A failed read shows up only as null or a missing file; a failed write throws to the
	/// caller.
	/// </summary>
	public class LaunchUtilityConfigUtil {
		/// <summary>
		/// XMLファイルに保存する
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="sourceObj"></param>
		/// <param name="type"></param>
		/// <param name="xmlRootName"></param>
		public static void SaveToXml(string filePath, object sourceObj, Type type, string xmlRootName) {
			try {
				if (!string.IsNullOrWhiteSpace(filePath)) {
					if (type == null) {
						type = sourceObj.GetType();
					}
					// StreamWriter overwrites an existing file rather than appending to it.
					using (StreamWriter streamWriter = new StreamWriter(filePath)) {
						XmlSerializer xmlSerializer = string.IsNullOrWhiteSpace(xmlRootName) ? new XmlSerializer(type) : new XmlSerializer(type, new XmlRootAttribute(xmlRootName));
						xmlSerializer.Serialize(streamWriter, sourceObj);
					}
				}
			} catch (Exception) {
				throw;
			}
		}

		/// <summary>
		/// XMLファイルを読み込む
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static object LoadFromXml(string filePath, Type type) {
			object ret = null;
			try {
				// Returns null both when the file is missing and when it fails to deserialize, and
				// callers cannot tell the two apart.
				if (File.Exists(filePath)) {
					using (StreamReader sr = new StreamReader(filePath)) {
						var serializer = new XmlSerializer(type);
						ret = serializer.Deserialize(sr);
					}
				}
			} catch (Exception) {
			}
			return ret;
		}

		/// <summary>
		/// ファイル書込み
		/// </summary>
		/// <param name="path"></param>
		/// <param name="contents"></param>
		public static void WriteFileText(string path, string contents) {
			try {
				// Overwrites the file and does not create its folder, so writing throws if the
				// directory is missing.
				using (StreamWriter streamWriter = new StreamWriter(path)) {
					streamWriter.Write(contents);
				}
			} catch (Exception) {
				throw;
			}
		}
	}
}
