/*
 * Reads a named document from an opened zip package into a target folder.
 */
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Packages;

public interface IDocumentPackageImporter
{
#pragma warning disable ADV002 // Annotation [NotNull] can not be used on this type
	/// <summary>
	/// Null is a valid result, so callers must check for it.
	/// </summary>
	[CanBeNull]
#pragma warning restore ADV002 // Annotation [NotNull] can not be used on this type
	INamedDocument ImportDocument(ZipFile zipFile, IFolder target);
}
