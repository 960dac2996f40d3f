/*
 * Describes one module for protected export: the relative and optional absolute export paths, the
 * solution path, the module directories and any extra files.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages;

public interface IProtectedModuleExportItem
{
	IModule Module { get; }
	string RelativeExportPath { get; }
	string? AbsoluteExportPath { get; }
	string RelativeSolutionPath { get; }
	IEnumerable<string> ModuleDirectories { get; }
	IEnumerable<string> AdditionalFiles { get; }
}
