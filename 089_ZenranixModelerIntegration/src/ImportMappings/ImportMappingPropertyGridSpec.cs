/*
 * Builds the property grid for an import mapping. The base named-document controls come first,
 * then a Behavior group whose controls read and write the mapping's parameter entity,
 * subtransaction flag and schema validation flag through getter and setter lambdas.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    class ImportMappingPropertyGridSpec : NamedDocumentPropertyGridForm<ImportMapping>
    {
        private readonly ImportMapping mapping;

        public ImportMappingPropertyGridSpec(ImportMapping mapping)
            : base(mapping)
        {
            this.mapping = mapping;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);

            var behaviorGroup = grp.AddGroupBox("Behavior");

            // The selector shows and stores an entity identifier in ParameterId, and the choice
            // dialog is delegated to CommonSelectors.SelectEntity with the mapping as context.
            behaviorGroup.AddIdentifierSelector<EntityIdentifier, Entity>(mapping, "Parameter", entity => CommonSelectors.SelectEntity(mapping, entity, true))
                     .Get(() => mapping.ParameterId)
                     .Set(v => mapping.ParameterId = v);

            // Both radio groups offer Yes and No and fall back to false through DefaultValue when
            // no value applies.
            behaviorGroup.AddRadioButtonsBool("Use subtransactions for microflows", "Yes", "No", false)
                .Get(() => mapping.UseSubtransactionsForMicroflows).Set(v => mapping.UseSubtransactionsForMicroflows = v).DefaultValue(false);

            behaviorGroup.AddRadioButtonsBool("Validate against schema", "Yes", "No", false)
                 .Get(() => mapping.ValidateAgainstSchema).Set(v => mapping.ValidateAgainstSchema = v).DefaultValue(false);
        }
    }
}
