namespace Zenranix.Modeler.DataHub.Catalog
{
	/// <summary>
	/// Order matters: Full is the default value, zero.
	/// </summary>
	public enum SupportLevel
	{
		/// <summary>No problem during handling of remote entity source.</summary>
		Full,

		/// <summary>Due to the type of parameter we cannot load the remote entity source.</summary>
		/// <remarks>This is a transient state, it is possible that support can change.</remarks>
		Partial,

		/// <summary>Remote entity source cannot be handled.</summary>
		/// <remarks>This is a permanent and fatal state.</remarks>
		None,
	}
}
