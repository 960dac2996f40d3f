/*
 * Adds a Java action's source file to the package under the fixed entry name "source.java", the
 * name the importer looks up; other documents add nothing.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Packages
{
	[Service]
	class JavaFilesExporter : IPackageFilesExporter
	{
		internal const string JAVA_SOURCE_FILE_NAME = "source.java";

		public void ExportFiles(Packager packager, INamedDocument document)
		{
			var javaAction = document as JavaAction;
			if (javaAction != null)
				packager.AddFile(javaAction.GetRelativeFilePath(), JAVA_SOURCE_FILE_NAME);
		}
	}
}
