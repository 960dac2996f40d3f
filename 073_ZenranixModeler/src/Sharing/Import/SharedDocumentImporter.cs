/*
 * Imports a document from a model share in three steps. The downloader fetches the package bytes,
 * the package importer opens them as a ZIP archive, and the document package importer places the
 * document in the target folder. Download, ZIP and import failures are each logged with the full
 * exception and rethrown as ImportException with a shorter message, so callers see one exception
 * type for these cases. Any other exception passes through unchanged.
 */
using System.IO;
using System.Net;
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Packages.Exceptions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Import
{
	[Service]
	internal class SharedDocumentImporter : ISharedDocumentImporter
	{
		public SharedDocumentImporter(IModelShareDownloader modelShareDownloader, IDocumentPackageImporter documentPackageImporter, IPackageImporter packageImporter)
		{
			this.modelShareDownloader = modelShareDownloader;
			this.documentPackageImporter = documentPackageImporter;
			this.packageImporter = packageImporter;
		}

		/// <summary>
		/// The result is whatever ImportDocument returns, which may be null.
		/// </summary>
		[CanBeNull]
		public INamedDocument Import(string url, IFolder target)
		{
			try
			{
				byte[] input = this.modelShareDownloader.DownloadPackage(url);
				// The bytes are wrapped in a memory stream for the ZIP reader. The stream and the
				// ZIP file are both disposed once ImportDocument returns.
				using (MemoryStream inputStream = new MemoryStream(input))
				{
					using (ZipFile package = this.packageImporter.ReadZipFile(inputStream))
					{
						return this.documentPackageImporter.ImportDocument(package, target);
					}
				}
			}
			catch (WebException ex)
			{
				// The log entry records the URL and the full exception; the thrown message keeps
				// only the WebException's message text.
				LoggerUtil.ErrorException(SharedDocumentImporter.logger, string.Format("Downloading the model share from {0} failed.", url), ex);
				throw new ImportException(string.Format("Downloading the model share failed. {0}", ex.Message));
			}
			catch (BadZipFileException ex2)
			{
				// Details of the invalid ZIP go only to the log; the thrown message is fixed.
				LoggerUtil.ErrorException(SharedDocumentImporter.logger, "The model share package is not a valid ZIP file.", ex2);
				throw new ImportException("The model share package is not a valid ZIP file.");
			}
			catch (ImportDocumentException ex3)
			{
				LoggerUtil.ErrorException(SharedDocumentImporter.logger, "Importing the model share failed.", ex3);
				// The importer's own message is appended so the reason for the failure reaches the
				// caller.
				throw new ImportException(string.Format("Importing the model share failed. {0}", ex3.Message));
			}
		}

		/// <summary>
		/// A single logger for the class, shared by all instances.
		/// </summary>
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private readonly IModelShareDownloader modelShareDownloader;

		private readonly IDocumentPackageImporter documentPackageImporter;

		private readonly IPackageImporter packageImporter;
	}
}
