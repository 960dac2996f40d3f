/*
 * Declares collecting code files, either by module type or paired with action names, plus creating
 * directories and writing files. Only the writing can be cancelled.
 */
using System.Collections.Generic;
using System.Threading;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.CodeActions
{
	public interface ICodeFilesProvider<TFile>
		where TFile : CodeFile
	{
		IEnumerable<TFile> CollectFiles(ModuleTypeFilter moduleTypeFilter);

		IEnumerable<FileAndActionName<TFile>> CollectFilesByActionName();

		void CreateDirectories(ModuleTypeFilter moduleTypeFilter);

		void WriteFiles(CancellationToken cancellationToken);
	}
}
