namespace AnimationOrTween {

	/// <summary>
	/// Available triggers
	/// </summary>

	public enum Trigger {

		/// <summary>
		/// Paired triggers (Hover, Press, Activate, Select) fire on both states; the True and False
		/// variants fire on one state only.
		/// </summary>
		OnClick, // Only when clicking the button
		OnHover, // Include: OnHoverTrue, OnHoverFalse
		OnPress, // Include: OnPressTrue, OnPressFalse
		OnHoverTrue, // Hover state = true
		OnHoverFalse, // Hover state = false
		OnPressTrue, // Press state = true
		OnPressFalse, // Press state = false
		OnActivate, // Include: OnActivateTrue, OnActivateFalse
		OnActivateTrue, // Active state in this object = true
		OnActivateFalse, // Active state in this object = false
		OnDoubleClick, // Only when double clicking the button
		OnSelect, // Include: OnSelectTrue, OnSelectFalse
		OnSelectTrue, // Selection state in the selected object = true
		OnSelectFalse // Selection state in the selected object = false
	}
}
