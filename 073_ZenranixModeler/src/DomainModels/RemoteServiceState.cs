namespace Zenranix.Modeler.DomainModels
{
	using System.ComponentModel;

	/// <summary>
	/// Enum RemoteServiceState
	/// </summary>
	public enum RemoteServiceState
	{
		/// <summary>
		/// The service is available
		/// </summary>
		Available,

		/// <summary>
		/// The service is not available
		/// </summary>
		[Description("Not available")]
		NotAvailable,

		/// <summary>
		/// The contract has changed
		/// </summary>
		[Description("Contract changed")]
		ContractChanged,

		/// <summary>
		/// The version has changed, the contract is the same
		/// </summary>
		[Description("Version changed, contract is the same")]
		VersionChanged,

		/// <summary>
		/// Both the contract and the version have changed
		/// </summary>
		[Description("Contract and version have changed")]
		VersionAndContractChanged,
	}
}
