/*
 * Exports a single named document to a package.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Packages;

public interface IDocumentPackageExporter
{
	void Export(INamedDocument document);
}
