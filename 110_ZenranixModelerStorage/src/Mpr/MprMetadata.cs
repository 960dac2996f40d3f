/*
 * Record grouping an MPR's format, product and build versions and schema hash.
 */
namespace Zenranix.Modeler.Storage.Mpr;

/// <summary>
/// DisableAutoMprV2Upgrade is false unless a caller passes it.
/// </summary>
public record MprMetadata(DatabaseFormat FormatVersion, string ProductVersion, string BuildVersion, string SchemaHash, bool DisableAutoMprV2Upgrade = false);
