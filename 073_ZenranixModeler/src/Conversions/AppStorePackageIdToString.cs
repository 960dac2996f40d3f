/*
 * One-time conversion that copies the integer OldAppStorePackageId of FromAppStore source modules
 * into their string AppStorePackageId, but only where that string is null or empty.
 */
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Conversions
{
    public class AppStorePackageIdToString : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "AppStorePackageIdToString";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (var module in project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).Where(m => m.FromAppStore
                && string.IsNullOrEmpty(m.AppStorePackageId)))
            {
                int oldPackageId = module.OldAppStorePackageId;
                // An old id of 0 counts as absent, so the string stays empty; otherwise 1234
                // becomes "1234".
                if (oldPackageId != 0)
                {
                    module.AppStorePackageId = oldPackageId.ToString();
                }
            }
        }
    }
}
