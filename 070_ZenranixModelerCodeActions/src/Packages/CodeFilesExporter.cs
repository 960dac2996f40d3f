/*
 * When the document is a code action, adds its source file to the package manifest under the entry
 * name "source" plus the action's file extension. Any other document is skipped. The importer
 * reuses GetSourceFileName, so both sides agree on the entry name.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions.Packages
{
	[Modeler.Utility.Service]
	internal class CodeFilesExporter : IPackageFilesExporter
	{
		internal static string GetSourceFileName(CodeAction codeAction)
		{
			return "source" + codeAction.GetFileExtension();
		}

		public void ExportFiles(PackageManifest packageManifest, INamedDocument document)
		{
			CodeAction codeAction = document as CodeAction;
			if (codeAction == null)
			{
				return;
			}
			Option<string> relativeFilePath = codeAction.GetRelativeFilePath();
			// A code action without a relative path stops the export with an ExportException, so
			// no manifest entry is added without a path.
			if (!relativeFilePath.HasValue)
			{
				throw new ExportException("Document relative path does not contain a value");
			}
			packageManifest.AddFile(GetSourceFileName(codeAction), relativeFilePath.Value);
		}
	}
}
