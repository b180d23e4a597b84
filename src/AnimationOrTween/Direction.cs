namespace AnimationOrTween {

	/// <summary>
	/// Available directions
	/// </summary>

	public enum Direction{
		/// <summary>
		/// Reverse is -1 so that Forward is 1 and Toggle is 0, letting the value serve as a sign.
		/// </summary>
		Reverse = -1,
		Toggle,
		Forward,
	}
}
