namespace HomeSettingConfModTool {
	/// <summary>
	/// 起動動作
	/// </summary>
	public enum LaunchAction {
		/// <summary>
		/// The XML stores each action by its member name, so renaming a member breaks existing
		/// settings files.
		/// </summary>
		Nothing = 0,
		FaceRecognitionApp = 1,
		LaunchApp = 2,
	}

	/// <summary>
	/// 起動分類
	/// </summary>
	public enum LaunchType {
		/// <summary>
		/// UnKnown is -1, so an unset LaunchType field, which defaults to 0, reads as Manual.
		/// </summary>
		UnKnown = -1,
		Manual = 0,
		Timer = 1,
		WoV = 2,
		Common = 3,
	}
}
