/*
 * Builds the property form for an import mapping: the base named-document controls come first,
 * then a "Behavior" group. In that group the parameter entity is chosen with an entity selector,
 * and two yes/no options control subtransactions for microflows and schema validation. Each
 * control reads and writes its value directly on the mapping.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration.View
{
    internal class ImportMappingPropertyGridSpec : NamedDocumentPropertyGridForm<ImportMapping>
    {
        private readonly ImportMapping mapping;

        public ImportMappingPropertyGridSpec(ImportMapping mapping) : base(mapping)
        {
            this.mapping = mapping;
        }

        public override void CollectControls(IGroup grp, Utility.UIFramework.Forms.IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);

            var behaviorGroup = grp.AddGroupBox("Behavior");

            // The selected entity's identifier is stored as the mapping's parameter id.
            behaviorGroup.AddIdentifierSelector<EntityIdentifier, IEntity>(mapping, "Parameter", entity => CommonSelectors.SelectEntity(mapping, entity, true))
                .Get(() => mapping.ParameterId)
                .Set(v => mapping.ParameterId = v);

            // Both yes/no options default to No.
            behaviorGroup.AddRadioButtonsBool("Use subtransactions for microflows", "Yes", "No", defaultValue: false)
                .Get(() => mapping.UseSubtransactionsForMicroflows)
                .Set(v => mapping.UseSubtransactionsForMicroflows = v)
                .DefaultValue(false);

            behaviorGroup.AddRadioButtonsBool("Validate against schema", "Yes", "No", defaultValue: false)
                .Get(() => mapping.ValidateAgainstSchema)
                .Set(v => mapping.ValidateAgainstSchema = v)
                .DefaultValue(false);
        }
    }
}
