namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Represents a type of DTAP environment.
	/// </summary>
	public enum DtapEnvironment
	{
		/// <summary>
		/// Represents Production environment.
		/// </summary>
		[System.ComponentModel.Description("Production")] P,

		/// <summary>
		/// Represents Acceptance environment.
		/// </summary>
		[System.ComponentModel.Description("Acceptance")] A,

		/// <summary>
		/// Represents Test environment.
		/// </summary>
		[System.ComponentModel.Description("Test")] T,

		/// <summary>
		/// Represents Development environment.
		/// </summary>
		[System.ComponentModel.Description("Development")] D
	}


	/// <summary>
	/// Provides access to the current DTAP environment.
	/// </summary>
	public interface IEnvironmentProvider
	{
		/// <summary>
		/// The current environment.
		/// </summary>
		DtapEnvironment DtapEnvironment { get; }

	}
}
