/*
 * Grid data source for a reference set selector, whose rows come from a single reference-set
 * association owned by the data view's entity. It offers Add and Remove buttons ahead of the base
 * grid buttons. It hands path validation to ReferenceSetPathConfig, which adds a strict
 * persistability check on top of the base rules for paths with steps. When an association is
 * offered, the config accepts it only as the first step, and only if it is a reference set owned
 * by the entity at the path's end point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using System.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.DataGeneration;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    [ModelClass("Forms", "ReferenceSetSource")]
    internal class ReferenceSetSource : GridBaseSource
    {
        public ReferenceSetSource(EntityWidget container)
            : base(container)
        {
        }

        public ReferenceSetSource(IGridBaseSourceContainer container, EntityPath entityPath)
           : base(container, entityPath)
        {
        }

        /// <summary>
        /// Loaded once, shared by the static button types below.
        /// </summary>
        private static readonly Image imgAdd = Properties.Resources.link_add;
        private static readonly Image imgRemove = Properties.Resources.link_break;

        public static readonly IList<ItemType> ReferenceSetSelectorButtonTypes = ListUtil.New(
            ItemType.Create<DataGridAddButton, DataGridAddButtonView, GridControlBar, GridControlBarView>("Add", imgAdd, c => new DataGridAddButton(c, true), (c, b) => new DataGridAddButtonView(c, b)),
            ItemType.Create<DataGridRemoveButton, DataGridRemoveButtonView, GridControlBar, GridControlBarView>("Remove", imgRemove, c => new DataGridRemoveButton(c, true), (c, b) => new DataGridRemoveButtonView(c, b)));

        public override IEnumerable<ItemType> GetButtonTypes()
        {
            // Add and Remove come first, followed by whatever buttons the base grid source offers.
            return ReferenceSetSelectorButtonTypes.Concat(base.GetButtonTypes());
        }

        public override IEntityPathConfig GetEntityPathConfig()
        {
            return new ReferenceSetPathConfig();
        }

        protected override string GetDescriptionDetails()
        {
            // Names the first step's association; with no path or no steps, nothing is added to
            // the description.
            if (EntityPath != null && EntityPath.HasSteps)
                return String.Format(", over reference set '{0}'", EntityPath.Steps[0].AssociationId.Name);

            return "";
        }
    }

    internal class ReferenceSetPathConfig : RequiresStepsConfig
    {
        /// <summary>
        /// Both the base rules and the strict persistability check must pass; a failure in either
        /// fails the path.
        /// </summary>
        public override Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
        {
            return base.IsValidPath(
                    context,
                    enclosingEntity,
                    entityPath)
                .And(EntityPathConfigUtil.CheckPersistability(
                    context,
                    enclosingEntity,
                    entityPath,
                    strict: true));
        }

        public override Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
        {
            // Once one step exists any further association is rejected, which keeps the path
            // exactly one step long.
            if (path.HasSteps)
            {
                // No path steps allowed for reference set selector
                return Result.Failure("");
            }

            // The entity where the path currently ends must own the association being added.
            var entity = path.EndPointId.ApplyResolve(context);

            // We require the association to be a reference set
            var result = association.Type == AssociationType.ReferenceSet && entity.IsOwnerOf(association);
            
            // For example, a plain reference association, or a reference set owned by another
            // entity, fails with this message.
            return Result.Conditional(result, "The reference set selector expects an association of type reference set that starts in the data view entity.");
        }
    }
}
