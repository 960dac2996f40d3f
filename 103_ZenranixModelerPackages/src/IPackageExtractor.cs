using System;
using System.Collections.Generic;
using Ionic.Zip;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages;

public interface IPackageExtractor
{
	/// <summary>
	/// Extracts to the specified <paramref name="destinationPath"/>, relative paths are kept intact.
	/// </summary>
	/// <param name="zipFile">Source zip file</param>
	/// <param name="files">A list of relative paths of files to exclude from the extraction</param>
	/// <param name="destinationPath">Location where the extraction operation will produce files</param>
	/// <param name="info">To be used to cancel the export and report progress</param>
	Result Extract(ZipFile zipFile, IEnumerable<string> files, string destinationPath, IProgressInfo info = default);

	/// <summary>
	/// getUpdatedFilePath maps each entry path to where it is written under baseDirectory.
	/// </summary>
	Result Extract(ZipFile zipFile, IEnumerable<string> files, string baseDirectory, Func<string, string> getUpdatedFilePath,
		IProgressInfo info = default);

	/// <summary>
	/// Extracts a single project file from the archive to an explicit destination path.
	/// </summary>
	Result ExtractProjectFile(ZipFile zipFile, string filePath, string destinationFilePath);
}
