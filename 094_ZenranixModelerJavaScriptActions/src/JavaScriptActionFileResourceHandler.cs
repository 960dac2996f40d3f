/*
 * Registers the code-action file resource handler for JavaScript actions, passing the file system,
 * the JavaScript code generator and the versioned file system updater to the base class unchanged.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaScriptActions.CodeGeneration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal class JavaScriptActionFileResourceHandler : CodeActionFileResourceHandler<IJavaScriptAction>
	{
		public JavaScriptActionFileResourceHandler(IFileSystem fileSystem, IJavaScriptActionCodeGenerator actionCodeGenerator, IVersionedFileSystemUpdater versionedFileSystemUpdater)
			: base(fileSystem, actionCodeGenerator, versionedFileSystemUpdater)
		{
		}
	}
}
