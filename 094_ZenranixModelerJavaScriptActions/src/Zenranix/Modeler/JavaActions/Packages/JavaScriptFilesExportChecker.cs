/*
 * Checks JavaScript action files before a module package is exported, using the JavaScript files
 * manager; the interface members forward to the base class methods of the same names.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Packages
{
	[Service]
	internal class JavaScriptFilesExportChecker : PackageExportCheckerBase, IPackageExportChecker
	{
		public JavaScriptFilesExportChecker(IJavaScriptFilesManager javaScriptFilesManager) : base(javaScriptFilesManager)
		{
		}

		public string SourceName
		{
			// The name given for the kind of source this checker covers.
			get { return "JavaScript"; }
		}

		IEnumerable<string> IPackageExportChecker.GetActionsWithMissingFiles(Core.IProject project, Core.IModule module)
		{
			return GetActionsWithMissingFiles(project, module);
		}

		bool IPackageExportChecker.HasMissingFiles(Core.IProject project, Core.IModule module)
		{
			return HasMissingFiles(project, module);
		}
	}
}
