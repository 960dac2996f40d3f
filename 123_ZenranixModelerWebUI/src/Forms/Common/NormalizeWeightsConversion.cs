/*
 * One-time conversion that calls Normalize on every IColumnContainer storage object in the
 * project. What normalizing means is left to each container.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    internal class NormalizeWeightsConversion: OneTimeConversionBase
    {
        public override string Name
        {
            get { return "NormalizeWeightsConversion"; }
        }

        public override void Convert(IProject project)
        {
            foreach (var container in project.GetAllStorageObjects<IColumnContainer>())
            {
                container.Normalize();
            }
        }
    }
}
