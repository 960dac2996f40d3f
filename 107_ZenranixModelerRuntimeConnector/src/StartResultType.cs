namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// ralmetix client start command reasons.
/// </summary>
public enum StartResultType
{
	// start succeeded
	Success = 0,

	/// <summary>
	/// Numeric values are codes returned by the ralmetix start command, so none may be renumbered.
	/// </summary>
	Unknown = 1,

	NoExistingDb = 2,

	InvalidDbStructure = 3,

	MissingMicroflowConstant = 4,

	Admin1 = 5,

	InvalidState = 6,

	MissingDTAP = 7,

	MissingBasePath = 8,

	MissingRuntimePath = 9,

	InvalidLicenseKeyFile = 10,

	SecurityDisabled = 11,

	StartupActionFailed = 12,

	NoMobileInLicenseKey = 13,
}
