/*
 * Implements a dialog that lists the module's entities in name order as a checked list box and
 * refuses OK while nothing is checked. Checked items are held as names, and Selection maps them
 * back to the entity objects.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View
{
    internal class EntitySelectorForm : DefaultFormSpec
    {
        private readonly IEnumerable<IEntity> availableEntities;
        /// <summary>
        /// Holds names because the checked list box is built from entity names. The setter replaces
        /// the list with a fresh copy of what the control reports.
        /// </summary>
        private IList<string> selectedEntities;
        public override string Title => "Select Entities";

        public override int Width => 400;

        public override bool LabelsAboveEditControls => true;

        /// <summary>
        /// Keeps the name-sorted order of availableEntities, not the order of checking, and returns
        /// a snapshot list.
        /// </summary>
        public IEnumerable<IEntity> Selection => availableEntities.Where(e => selectedEntities.Contains(e.Name)).ToList();

        public EntitySelectorForm(IModule module)
        {
            this.availableEntities = module.DomainModel.Entities.OrderBy(e => e.Name).ToList();
            this.selectedEntities = new List<string>();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var model = availableEntities.Select(e => e.Name);

            grp.AddCheckedListBox("Select more than one entity to create multiple access rules at once.", model)
                .Height(340)
                .Resizable()
                .Get(() => selectedEntities)
                .Set(v => selectedEntities = v.ToList());
        }

        /// <summary>
        /// Shows an error and returns false when no entity is checked.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (!selectedEntities.Any())
            {
                Dialogs.Error("Please select one or more entities.");

                return false;
            }

            return true;
        }
    }
}
