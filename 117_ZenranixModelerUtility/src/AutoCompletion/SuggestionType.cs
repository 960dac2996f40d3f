namespace Zenranix.Modeler.Utility.AutoCompletion
{
	/// <summary>
	/// Describes used identifier type for suggestion items
	/// </summary>
	public enum SuggestionType
	{
		/// <summary>
		/// Function type
		/// </summary>
		Function = 0,
		/// <summary>
		/// Runtime token type
		/// </summary>
		RuntimeToken = 1,
		/// <summary>
		/// Variable type
		/// </summary>
		Variable = 2,
		/// <summary>
		/// Enumeration type
		/// </summary>
		Enumeration = 3,
		/// <summary>
		/// Enumeration value type
		/// </summary>
		EnumerationValue = 4,
		/// <summary>
		/// Unknown type, may be used for initialization
		/// </summary>
		Unknown = 5
	}
}
