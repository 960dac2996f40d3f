/*
 * One-time conversion that copies the old data type of each create-variable action, microflow
 * parameter and microflow into its current type property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Conversions
{
    class MicroflowsDataTypeStorageConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "MicroflowsDataTypeStorageConversion"; }
        }

        public override void Convert(Modeler.Core.IProject project)
        {
            foreach (var item in project.GetAllStorageObjects<CreateVariableAction>())
                item.VariableDataType = item.OldType;

            foreach (var item in project.GetAllStorageObjects<MicroflowParameter>())
                item.Type = item.OldType;

            foreach (var item in project.GetAllStorageObjects<MicroflowBase>())
            {
                item.ReturnType = item.OldReturnType;
                // Only microflows pass through FixIDs; actions and parameters only get their type
                // copied.
                FixIDs(item);
            }
        }
    }
}
