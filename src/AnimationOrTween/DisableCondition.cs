namespace AnimationOrTween {

	/// <summary>
	/// What to do about inactive game objects when a tween finishes
	/// </summary>

	public enum DisableCondition{

		/// <summary>
		/// Values line up with Direction: -1 reverse, 0 none, 1 forward.
		/// </summary>
		DisableAfterReverse = -1, // after playing a "reverse" tween
		DoNotDisable,
		DisableAfterForward, // after playing a "forward" tween
	}
}
