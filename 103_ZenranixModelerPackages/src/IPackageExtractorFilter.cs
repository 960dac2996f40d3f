using System.Collections.Generic;
using Ionic.Zip;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Maintains a collection of extractor filters to excludes a certain set of files from extraction.
/// </summary>
public interface IPackageExtractorFilter
{
	/// <summary>
	/// Returns a filtered collection of entries, or an error result.
	/// </summary>
	Result<ICollection<ZipEntry>> Filter(ICollection<ZipEntry> zipEntries);
}
