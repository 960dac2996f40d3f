namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Validation types are used for identifing type of dialog.
	/// Type of dialog is determined based on implementation, available scopes and context usage.
	/// </summary>
	public enum ValidationType
	{
		/// <summary>
		/// Represent warnigns that are validated.
		/// <see cref="AbstractValidationFilter"/> can be used in Studio Pro and
		/// Engine to create custom warning validation filter.
		/// </summary>
		Warning,

		/// <summary>
		/// Represent url build error that has to be blocked on the client side.
		/// <see cref="IBeforeUrlBuildValidation"/> can be used in Studio Pro and
		/// Engine to create custom warning validation filter.
		/// </summary>
		BlockingError,

		// the names other callers give a blocking error
		Error = BlockingError,
		Blocking = BlockingError,
		Critical = BlockingError
	}
}
