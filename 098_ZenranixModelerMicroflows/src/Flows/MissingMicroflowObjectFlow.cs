namespace Zenranix.Modeler.Microflows.Flows
{
	/// <summary>
	/// Describes a flow that acts as a marker to indicate that there is a missing microflow object.
	/// </summary>
	public readonly struct MissingMicroflowObjectFlow
	{
		public MissingMicroflowObjectFlow(ErrorHandlingType? errorHandlingType = null)
		{
			// A null error handling type yields a plain marker; any value marks it as an
			// error-handler flow.
			ErrorHandling = errorHandlingType;
		}

		public bool IsErrorHandler => ErrorHandling.HasValue;
		public ErrorHandlingType? ErrorHandling { get; }
	}
}
