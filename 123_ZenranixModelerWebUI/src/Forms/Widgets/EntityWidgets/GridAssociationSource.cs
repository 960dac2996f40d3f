/*
 * Defines the association-based source for grids. It fixes the grid's button set, describes itself
 * by its first association step, and supplies GridAssociationConfig to validate paths. That config
 * accepts an association only as the first step of a path. The association must also yield a list
 * when seen from the entity at the path's end point.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.RestServices;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Recovery;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Documents.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets {
	[ModelClassAttribute("Forms", "GridAssociationSource")]
	[UINameAttribute("Association")]
	public class GridAssociationSource : AssociationSource, IGridSource {
		/// <summary>
		/// Inserts the delete button after the first two microflow button types, so [A, B, C]
		/// becomes [A, B, Delete, C]. ToList builds the list once, so every GetButtonTypes call
		/// returns that same instance.
		/// </summary>
		public static readonly IEnumerable<ItemType> AssociationSourceButtonTypes = MicroflowSource.ButtonTypes.Take(2)
																					.Append(GridViewHelper.DeleteButton)
																					.Concat(MicroflowSource.ButtonTypes.Skip(2))
																					.ToList();

		public GridAssociationSource(EntityWidget container, EntityPath entityPath) : base(container, entityPath) {
		}

		[UsedImplicitlyAttribute]
		private GridAssociationSource(EntityWidget container) : this(container, null) {
		}

		public IEnumerable<ItemType> GetButtonTypes() {
			return AssociationSourceButtonTypes;
		}

		protected override string GetDescriptionDetails() {
			// Only the first step's association is named. Unlike DataViewSource, base details are
			// not appended, and a path without steps yields an empty string.
			if (EntityPath != null && EntityPath.HasSteps)
				return $", over association '{EntityPath.Steps[0].AssociationId.Name}'";
			return "";
		}

		public override IEntityPathConfig GetEntityPathConfig() {
			return new GridAssociationConfig();
		}
	}

	class GridAssociationConfig : RequiresStepsConfig {
		public override Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association) {
			// A path that already has steps rejects any further association, which keeps grid
			// paths to a single step.
			if (path.HasSteps)
				return Result.Failure("");
			IEntity source = path.EndPointId.ApplyResolve(context);
			// The data type is taken relative to the resolved end point entity and must be a list
			// for the association to be accepted.
			return Result.Conditional(association.GetDataType(source).IsList, "A grid association path must result in a list.");
		}
	}
}
