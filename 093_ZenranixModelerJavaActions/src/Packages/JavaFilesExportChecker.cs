/*
 * Package export check for Java actions, labelled "Java" by SourceName. Both interface methods
 * forward directly to PackageExportCheckerBase, which works with the injected Java files manager.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Packages
{
	[Service]
	internal class JavaFilesExportChecker : PackageExportCheckerBase, IPackageExportChecker
	{
		public JavaFilesExportChecker(IJavaFilesManager javaFilesManager) : base(javaFilesManager)
		{
		}

		public string SourceName => "Java";

		IEnumerable<string> IPackageExportChecker.GetActionsWithMissingFiles(IProject project, IModule module)
		{
			return base.GetActionsWithMissingFiles(project, module);
		}

		bool IPackageExportChecker.HasMissingFiles(IProject project, IModule module)
		{
			return base.HasMissingFiles(project, module);
		}
	}
}
