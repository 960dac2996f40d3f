using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Core;
using System;

namespace Zenranix.Modeler.Settings.Conversions
{
	class DataStorageOptimisticLockingConversion: Projects.Conversions.OneTimeConversionBase
	{
		public override string Name
		{
			get { return "DataStorageOptimisticLockingConversion"; }
		}

		public override void Convert(IProject project)
		{
			// if the project is empty, the conversion does not need to be executed
			if (!project.ProjectDocuments.OfType<IProjectSettings>().Any())
			{
				return;
			}

			// Switches optimistic locking off for existing projects with a settings document;
			// empty projects keep their default.
			project.Settings.RuntimeSettings.EnableDataStorageOptimisticLocking = false;
		}
	}
}
