/*
 * Brings files on disk in line with storage units. Each unit is looked up by ID in a dictionary
 * built from the current project, so the project's present state is what gets written.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Files
{
	[Service]
	internal class FileSystemRestorer : IFileSystemRestorer
	{
		private readonly IFileSystemUpdater fileSystemUpdater;

		public FileSystemRestorer(IFileSystemUpdater fileSystemUpdater)
		{
			this.fileSystemUpdater = fileSystemUpdater;
		}

		public void MoveUnitFileSystem(IProject project, IStorageUnit oldUnit)
		{
			// The unit's present version comes from the project, so the move goes from oldUnit's
			// module and name to the current module and name.
			IStorageUnit storageUnit = ProjectUtil.BuildUnitDictionary(project)[oldUnit.ID];
			INamedObject namedObject = oldUnit as INamedObject;
			INamedObject namedObject2 = storageUnit as INamedObject;
			// Units that are not named objects have no name to move from or to, so nothing is done
			// for them.
			if (namedObject != null && namedObject2 != null)
			{
				fileSystemUpdater.UpdateForMove(oldUnit, ActionMode.CheckAndDo, ModuleUtil.GetModule(oldUnit), namedObject.Name, ModuleUtil.GetModule(storageUnit), namedObject2.Name);
			}
		}

		public void RestoreUnitFileSystem(IProject project, Guid unitID)
		{
			IStorageUnit unit = ProjectUtil.BuildUnitDictionary(project)[unitID];
			fileSystemUpdater.UpdateForRestore(unit);
		}
	}
}
