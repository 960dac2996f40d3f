/*
 * Immutable value-equal record holding three file path strings: base, mine and theirs.
 */
namespace Zenranix.Modeler.VersionControl.Api;

public record MergeSpecificFilePaths(string BaseFilePath, string MineFilePath, string TheirsFilePath);
