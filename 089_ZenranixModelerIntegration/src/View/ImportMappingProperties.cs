/*
 * Property form for an import mapping. It keeps the base named-document controls and adds a
 * Behavior group with an entity-parameter selector and two yes/no choices. Each control reads and
 * writes the mapping field it names through its Get and Set lambdas.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Forms;
using Zenranix.Modeler.Documents;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Utility.Property;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.View
{
	class ImportMappingProperties : NamedDocumentPropertyGridForm<ImportMapping>
	{
		private readonly ImportMapping mapping;

		public ImportMappingProperties(ImportMapping mapping) : base(mapping)
		{
			this.mapping = mapping;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			base.CollectControls(grp, uiForm);
			GroupBoxSpec behaviorGB = grp.AddGroupBox("Behavior");
			// The selector reads and writes ParameterEntityId, and CommonSelectors.SelectEntity
			// decides which entities can be picked for this mapping.
			behaviorGB.AddIdentifierSelector<EntityIdentifier, IEntity>(mapping, "Entity parameter",
				(IEntity entity) => CommonSelectors.SelectEntity(mapping, entity, true))
				.Get(() => mapping.ParameterEntityId).Set(v => mapping.ParameterEntityId = v);

			// Both yes/no settings default to No (false).
			behaviorGB.AddRadioButtonsBool("Use subtransactions for microflows", "Yes", "No", false, 0).Get(()=>mapping.UseSubtransactionsForMicroflows).Set(v=>mapping.UseSubtransactionsForMicroflows=v).DefaultValue(false);
			behaviorGB.AddRadioButtonsBool("Validate against schema", "Yes", "No", false, 0).Get(() => mapping.ValidateAgainstSchema).Set(v => mapping.ValidateAgainstSchema = v).DefaultValue(false);
		}
	}
}
