/*
 * Creates a JavaScript files provider for a given project. The provider gets a new action
 * repository for that project, together with the file system, file info and code generator that
 * this factory holds.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaScriptActions.CodeGeneration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal class JavaScriptFilesProviderFactory : CodeFilesProviderFactory<IJavaScriptFilesProvider, JavaScriptFile>, IJavaScriptFilesProviderFactory
	{
		private readonly IFileSystem fileSystem;
		private readonly IJavaScriptActionFileInfo javaScriptActionFileInfo;
		private readonly IJavaScriptActionCodeGenerator javaScriptActionCodeGenerator;

		public JavaScriptFilesProviderFactory(IFileSystem fileSystem, IJavaScriptActionFileInfo javaScriptActionFileInfo, IJavaScriptActionCodeGenerator javaScriptActionCodeGenerator)
		{
			this.fileSystem = fileSystem;
			this.javaScriptActionFileInfo = javaScriptActionFileInfo;
			this.javaScriptActionCodeGenerator = javaScriptActionCodeGenerator;
		}

		public override IJavaScriptFilesProvider CreateCodeFilesProvider(IProject project)
		{
			// A new repository and a new provider are made on each call, so two calls for the same
			// project share only the injected services.
			return new JavaScriptFilesProvider(project, new JavaScriptActionRepository(project), fileSystem, javaScriptActionFileInfo, javaScriptActionCodeGenerator);
		}
	}
}
