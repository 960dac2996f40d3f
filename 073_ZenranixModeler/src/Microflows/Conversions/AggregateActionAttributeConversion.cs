using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Conversions
{
    ///<summary>
    ///    Converts the attributeid property of <see cref="AggregateAction" /> to make sure that the referenced attribute has a valid numeric type
    ///    The issue is that in older versions, it was possible to set it to the wrong attribute, as it doesn't look up the corresponding attribute by name.
    ///</summary>
    public class AggregateActionAttributeConversion : OneTimeConversionBase
    {
        public override string Name => nameof(AggregateActionAttributeConversion);

        public override void Convert(IProject project)
        {
            // Repairs aggregate actions whose attribute reference points at the wrong attribute.
            // Any lookup that fails leaves the action unchanged.
            foreach (var action in project.GetAllStorageObjects<AggregateAction>())
            {
                AttributeIdentifier actionAttributeId = action.AttributeId;
                // An action with no attribute set has nothing to repair.
                if (actionAttributeId == null)
                {
                    continue;
                }
                var microflow = action.GetMicroflow();
                // The microflow is postprocessed before the scope variables are read, since the
                // input list variable is looked up in them.
                microflow.Postprocess();

                // Only a list variable with the input name can supply the entity whose attributes
                // are valid here.
                var inputListVariable = action.ScopeVariables.FirstOrDefault(v => v.Name == action.InputVariableName && v.DataType.IsList);
                if (inputListVariable == null)
                {
                    continue;
                }
               
                var entity = inputListVariable.DataType.EntityId.Resolve<IEntity>(action);
                if (entity == null)
                {
                    continue;
                } 

                // if the old attribute is valid (typed and in the list), don't change anything.
                var oldAttribute = actionAttributeId.Resolve<IAttr>(action);
                // A reference that resolves to one of the entity's attributes is kept as is.
                if (oldAttribute != null && entity.GetAttributes(true, true, false).Contains(oldAttribute))
                {
                    continue;
                }

                // get the new attribute by string name
                var newAttribute = entity.GetAttributes(true, true, false).FirstOrDefault(x => x.Name == actionAttributeId.Name);

                if (newAttribute == null)
                {
                    continue;
                }

                // if the new attributes is of a numeric type, use it
                if (newAttribute.Type is NumericAttributeTypeBase)
                {
                    action.AttributeId = newAttribute.Identifier;
                }
            }
        }
    }
}
