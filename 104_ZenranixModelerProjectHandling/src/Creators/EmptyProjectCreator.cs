/*
 * Creates a blank project by reading a project package embedded in the application's resources and
 * importing it as a new project titled "Create New App". The embedded bytes are opened as a zip,
 * and its package description is read as PackageType.Project before the import starts. Sprintr
 * connector failures that come out of the progress process are rethrown as
 * ProjectCreationException with the connector's message.
 */
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.ProjectHandling.Packages;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
	[Service]
	internal class EmptyProjectCreator : IEmptyProjectCreator
	{
		private readonly IModelerPackageImporter modelerPackageImporter;

		private readonly IProjectPackageImporter projectPackageImporter;

		private readonly IPackageImporter packageImporter;

		public EmptyProjectCreator(IModelerPackageImporter modelerPackageImporter, IProjectPackageImporter projectPackageImporter, IPackageImporter packageImporter)
		{
			this.modelerPackageImporter = modelerPackageImporter;
			this.projectPackageImporter = projectPackageImporter;
			this.packageImporter = packageImporter;
		}

		public IProject CreateEmptyProject(CreateProjectConfig config)
		{
			using MemoryStream stream = new MemoryStream(MainResources.NewProject);
			using var zipFile = packageImporter.ReadZipFile(stream);
			ModelerPackage package = modelerPackageImporter.ReadPackageXml(zipFile, PackageType.Project);
			try
			{
				return projectPackageImporter.Import(config, zipFile, package, "Create New App", isNewProject: true);
			}
			catch (ProgressException ex) when (ex.InnerException is SprintrConnectorException)
			{
				throw new ProjectCreationException(ex.InnerException.Message, ex.InnerException);
			}
		}
	}
}
