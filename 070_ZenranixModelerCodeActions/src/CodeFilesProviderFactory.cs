/*
 * Base for factories that build a typed provider of CodeFile subclasses for a given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.CodeActions
{
	public abstract class CodeFilesProviderFactory<TProvider, TFile> : ICodeFilesProviderFactory
		where TProvider : ICodeFilesProvider<TFile>
		where TFile : CodeFile
	{
		public abstract TProvider CreateCodeFilesProvider(IProject project);
	}
}
