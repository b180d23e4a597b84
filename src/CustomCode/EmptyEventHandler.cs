namespace CustomCode {

	/// <summary>
	/// Обработчик кастомного события без параметорв
	/// </summary>
	public delegate void EmptyEventHandler();
}
