/*
 * Module security plugin that offers the data set access tab and reports whether data set access
 * is configured. Show hides the tab unless the level is CheckEverything and the module has at
 * least one data set.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	[Service]
	internal class DataSetAccessPlugin : IModuleSecurityPlugin
	{
		public string Name
		{
			get
			{
				return "Data set access";
			}
		}

		public float Weight
		{
			get
			{
				return 3f;
			}
		}

		public bool Show(IModule module, SecurityLevel securityLevel)
		{
			return securityLevel == SecurityLevel.CheckEverything && module.GetDocuments<DataSet>(false).Any<DataSet>();
		}

		public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
		{
			return new DataSetAccessFormPart(moduleSecurity);
		}

		public bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds)
		{
			// All returns true for a module with no data sets; otherwise each data set needs at
			// least one role entry.
			return module.GetDocuments<DataSet>(false).All((DataSet d) => d.DataSetAccess.ModuleRoleAccessList.Count > 0);
		}
	}
}
