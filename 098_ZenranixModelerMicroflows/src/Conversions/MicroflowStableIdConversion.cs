/*
 * Runs once and sets each microflow's StableId to the value that GuidUtil.Create returns for the
 * microflow's ID and the fixed text stableId.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Conversions
{
    [Service]
    public class MicroflowStableIdConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "MicroflowStableIdConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (var microflow in project.GetAllStorageObjects<Microflow>())
            {
                microflow.StableId = GuidUtil.Create(microflow.ID, "stableId");
            }
        }
    }
}
