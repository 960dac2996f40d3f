/*
 * One-time conversion that replaces the Float data type with Decimal in every value mapping
 * element. It does the same for the return types and parameter types of the actions of each
 * consumed app service. FixIDs runs for each app service after its actions are converted; value
 * mapping elements are changed without it.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    public class ConvertMappingDoubleFloatToDecimal : OneTimeConversionBase
    {
        public override string Name => "ConvertMappingDoubleFloatToDecimal";

        public override void Convert(IProject project)
        {
            foreach (var valueMapping in project.GetAllStorageObjects<ValueMappingElement>())
            {
                if (valueMapping.DataType == Common.DataType.Float)
                {
                    valueMapping.DataType = Common.DataType.Decimal;
                }
            }
            foreach (var appService in project.GetDocuments<IConsumedAppService>(false, false))
            {
                foreach (var action in appService.Actions)
                {
                    if (action.ReturnType == Common.DataType.Float)
                    {
                        action.ReturnType = Common.DataType.Decimal;
                    }
                    // Only parameters typed Float are changed; parameters of other types stay as
                    // they are.
                    foreach (var parameter in action.Parameters.Where(p => p.Type == Common.DataType.Float))
                    {
                        parameter.Type = Common.DataType.Decimal;
                    }
                }
                FixIDs(appService);
            }
        }
    }
}
