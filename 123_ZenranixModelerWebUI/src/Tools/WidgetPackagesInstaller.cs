/*
 * Installs the mobile widgets bundled as MobileWidgets.zip in the install directory's "modeler"
 * folder into a target directory, and records which zip was installed. Install replaces the target
 * directory with the zip's contents and then writes an MD5 checksum of the zip into a "checksum"
 * file there. GetCurrentCheckSum reads that file back, so a caller can compare it with
 * CalculateChecksum to tell whether the installed copy matches the bundled zip. A missing or empty
 * zip makes Install do nothing and makes CalculateChecksum return an empty string.
 */
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Util;
using SharpCompress.Archives.Zip;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Zenranix.Modeler.WebUI.Tools;

[Service]
public class WidgetPackagesInstaller : IWidgetPackagesInstaller
{
	private const string CHECKSUM_FILE_NAME = "checksum";

	private readonly IFileSystem fileSystem;
	private readonly IArchiveManager archiveManager;
	private readonly ILogger logger;

	private static string MobileWidgetsZip => Path.Combine(Locations.ZenranixInstallDir, "modeler", "MobileWidgets.zip");

	public WidgetPackagesInstaller(IFileSystem fileSystem, IArchiveManager archiveManager, ILogManager logManager)
	{
		this.fileSystem = fileSystem;
		this.archiveManager = archiveManager;
		logger = logManager.GetCurrentClassLogger();
	}

	public bool HasMobileWidgets()
	{
		if (!fileSystem.FileExists(MobileWidgetsZip))
		{
			return false;
		}

		using ZipArchive zip = ZipArchive.Open(MobileWidgetsZip);
		return zip.Entries.Count > 0;
	}

	public void Install(string mobileWidgetsDirectory)
	{
		logger.Debug("Installing widgets into directory: " + mobileWidgetsDirectory);

		if (!HasMobileWidgets())
		{
			return;
		}

		// The directory is deleted first, so files from an earlier package cannot remain beside
		// the newly unzipped ones.
		fileSystem.DeleteDirectory(mobileWidgetsDirectory);
		archiveManager.Unzip(MobileWidgetsZip, mobileWidgetsDirectory);
		fileSystem.WriteAllText(Path.Combine(mobileWidgetsDirectory, CHECKSUM_FILE_NAME), CalculateChecksum());

		logger.Debug("Installed widgets into directory: " + mobileWidgetsDirectory);
	}

	public string CalculateChecksum()
	{
		if (!HasMobileWidgets())
		{
			return "";
		}

		using MD5 md5 = MD5.Create();
		using Stream stream = fileSystem.OpenFileForReading(MobileWidgetsZip);
		// The hash is rendered as uppercase hex with the dashes removed: "A1-B2" becomes "A1B2",
		// which gives 32 characters for MD5's 16 bytes.
		return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
	}

	public string GetCurrentCheckSum(string mobileWidgetsDirectory)
	{
		string checksumFile = Path.Combine(mobileWidgetsDirectory, CHECKSUM_FILE_NAME);
		// A missing checksum file gives "", the same value CalculateChecksum returns when there is
		// no zip.
		if (!fileSystem.FileExists(checksumFile))
		{
			return "";
		}

		return fileSystem.ReadAllText(checksumFile);
	}
}
