/*
 * Builds the property grid for an import mapping. The base class adds the named-document controls
 * first. A Behavior group then binds the mapping's parameter entity and its subtransaction flag
 * through getter/setter pairs that read and write the mapping object directly.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration.View
{
	internal class ImportMappingProperties : NamedDocumentPropertyGridForm<ImportMapping>
	{
		private readonly ImportMapping mapping;

		public ImportMappingProperties(ImportMapping mapping)
			: base(mapping)
		{
			this.mapping = mapping;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			base.CollectControls(grp, uiForm);

			var behaviorGroup = GroupUtil.AddGroupBox(grp, "Behavior");
			// Selection is delegated to CommonSelectors.SelectEntity with the mapping as context,
			// and the chosen identifier is stored in ParameterEntityId.
			behaviorGroup.AddIdentifierSelector<EntityIdentifier, IEntity>(mapping, "Entity parameter",
						entity => CommonSelectors.SelectEntity(mapping, entity, true))
						.Get(() => mapping.ParameterEntityId)
						.Set(v => mapping.ParameterEntityId = v);

			// DefaultValue(false) declares false as this option's default.
			behaviorGroup.AddRadioButtonsBool("Use subtransactions for microflows").Get(() => mapping.UseSubtransactionsForMicroflows).Set(v => mapping.UseSubtransactionsForMicroflows = v)
						 .DefaultValue(false);
		}
	}
}
