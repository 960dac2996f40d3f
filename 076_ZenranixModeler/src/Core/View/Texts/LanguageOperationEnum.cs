namespace Zenranix.Modeler.Core.View.Texts
{
	/// <summary>
	/// The operations that can be run on the translations of a language.
	/// </summary>
	public enum LanguageOperationEnum
	{
		/// <summary>
		/// Translations are moved from one language to another.
		/// </summary>
		Move,

		/// <summary>
		/// Translations are copied from one language to another.
		/// </summary>
		Copy,

		/// <summary>
		/// Translations are swapped between two languages.
		/// </summary>
		Swap,

		/// <summary>
		/// Translations are deleted from one language.
		/// </summary>
		Delete
	}
}
