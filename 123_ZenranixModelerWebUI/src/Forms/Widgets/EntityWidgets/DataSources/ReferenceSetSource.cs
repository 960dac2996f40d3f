/*
 * Supplies a grid's data by following one reference-set association from the object around the
 * widget, with the entity path kept by the GridBaseSource base class. The nested path config
 * allows only a single step, and only over a reference set. The description and the export both
 * read that first step for the association and the entity, and the export also writes the source
 * variable's id.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Internationalization;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	[ModelClass("Forms", "ReferenceSetSource", SdkName = "Pages$ReferenceSetSource")]
	public sealed class ReferenceSetSource : GridBaseSource
	{
		/// <summary>
		/// A null path gives a null entity reference.
		/// </summary>
		public ReferenceSetSource(EntityWidget container, EntityPath entityPath) : this(container, entityPath?.ToRef())
		{
		}

		private ReferenceSetSource(IDataSourceContainer container, EntityRef entityRef) : base(container, entityRef)
		{
		}

		/// <summary>
		/// Starts without a path, so the description is empty.
		/// </summary>
		[UsedImplicitly]
		private ReferenceSetSource(IDataSourceContainer container) : this(container, null)
		{
		}

		public override IEnumerable<ControlBars.ItemType> GetAllowedButtonTypes()
		{
			return AvailableButtonTypes.GetAllowedButtonTypesFor<ReferenceSetSource>();
		}

		public override IEntityPathConfig GetEntityPathConfig()
		{
			return new ReferenceSetPathConfig();
		}

		protected override LocalizableString GetDescriptionDetails()
		{
			// Uses the association name of the first step, for example ", over reference set
			// 'Order_Tags'".
			if (EntityPath != null && EntityPath.HasSteps)
			{
				return Localizations.I18n(", over reference set '{0}'", EntityPath.Steps[0].AssociationId.Name);
			}

			return LocalizableString.Empty;
		}

		/// <summary>
		/// Expects a path with at least one step, since First throws InvalidOperationException when
		/// Steps is empty.
		/// </summary>
		public  override void WriteProperties(IExportContext context,  JsonWriter writer)
		{
			writer.WriteProperty("type", "referenceSet");
			writer.WriteProperty("entity", EntityPath.Steps.First().EntityId.ToString());
			writer.WriteProperty("reference", EntityPath.Steps.First().AssociationId.ToString());
			// Identifies the object whose reference set is read, by its export id.
			writer.WriteProperty("sourceVariable", this.SourceVariable.GetExportId(context));
		}

		public override string GetHelpPageName()
		{
			return "data-sources";
		}

		/// <summary>
		/// Paths of a reference set source: one step, over a reference set of the object around
		/// the widget.
		/// </summary>
		private class ReferenceSetPathConfig : RequiresStepsConfig
		{
			/// <summary>
			/// Any association is refused once the path already has a step; on an empty path, a
			/// reference set is accepted and any other association type fails with the
			/// reference-set message.
			/// </summary>
			public override Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				if (path.HasSteps)
				{
					return Result.Failure("Following multiple associations is not allowed for this data source.");
				}
				return Result.Conditional(association.Type == AssociationType.ReferenceSet, "The association of this data source must be a reference set.");
			}
		}
	}
}
