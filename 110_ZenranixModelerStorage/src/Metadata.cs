namespace Zenranix.Modeler.Storage;

#nullable enable

/// <summary>
/// Summary of a project file's format and versions, compared with the running application.
/// </summary>
public class Metadata
{
	/// <summary>
	/// The version number of the mpr format.
	/// </summary>
	public DatabaseFormat DatabaseFormat { get; init; }

	/// <summary>
	/// Indicates whether the database format uses the same schema as the application.
	/// </summary>
	/// <remarks>
	/// For mpr v1, schema should be identical or upgradeable (work dir only), for mpr v2 this should be identical.
	/// The schema version changes when the studio application has ids, indexes, type names etc. added, changed or removed that are already used in mpr.
	/// </remarks>
	public bool IsSchemaIdentical { get; init; }

	public string? BuildVersion { get; init; }

	public string? ProductVersion { get; init; }

	/// <summary>
	/// Indicates whether the mpr is allowed to be automatically upgraded to v2.
	/// </summary>
	public bool DisableAutoMprV2Upgrade { get; init; }
}
