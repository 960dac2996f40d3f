using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Settings.Conversions
{
	class DataStorageUniquenessConversion : Projects.Conversions.OneTimeConversionBase
	{
		public override string Name
		{
			get { return "DatastorageUniquenessConversion"; }
		}

		public override void Convert(IProject project)
		{
			// if the project is empty, the conversion does not need to be executed
			if (!project.ProjectDocuments.OfType<IProjectSettings>().Any())
			{
				return;
			}

			// Switches uniqueness enforcement off for existing projects with a settings document;
			// empty projects keep their default.
			project.Settings.RuntimeSettings.EnforceDataStorageUniqueness = false;
		}
	}
}
