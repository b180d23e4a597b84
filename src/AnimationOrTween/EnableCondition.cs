namespace AnimationOrTween {

	/// <summary>
	/// Action to perform if the target game object is disabled
	/// </summary>

	public enum EnableCondition{
		/// <summary>
		/// Chooses whether a disabled target is skipped, turned on first, or played anyway.
		/// </summary>
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
