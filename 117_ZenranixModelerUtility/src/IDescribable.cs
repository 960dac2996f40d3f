using Zenranix.Modeler.Internationalization;


namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Determines how the output of <see cref="IDescribable.GetCustomDescription"/> is used.
	/// </summary>
	public enum DescriptionType
	{
		/// <summary>
		/// Used where an exact description is required for a type; the result is also used for grouping by type
		/// </summary>
		Type,
		/// <summary>
		/// Used for both headers and details, when possible in all lowercase (where relevant)
		/// </summary>
		Instance,
		/// <summary>
		/// Used in places where more details on the element are allowed, like the progress window
		/// </summary>
		Detailed,

		// the name the model diff's property values give a detailed description
		WithDocumentation = Detailed
	}


	/// <summary>
	/// Allows an element to provide a custom description, which overrides per-type fallback descriptions.
	/// </summary>
	public interface IDescribable
	{

		/// <summary>
		/// Returns a custom description (or message) of this element that is more descriptive than the generic type description.
		/// If it's not possible or useful to return a custom description, or when in a different language is better returns null.
		/// </summary>
		LocalizableString GetCustomDescription(DescriptionType descriptionType);
	}

}
