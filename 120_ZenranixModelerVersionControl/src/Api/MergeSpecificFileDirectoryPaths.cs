/*
 * Immutable value-equal record holding three directory path strings: base, mine and theirs.
 */
namespace Zenranix.Modeler.VersionControl.Api;

public record MergeSpecificFileDirectoryPaths(string BaseDirectoryPath, string MineDirectoryPath, string TheirsDirectoryPath);
