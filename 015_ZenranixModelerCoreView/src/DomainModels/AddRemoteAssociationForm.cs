/*
 * Shows a dialog that lists remote associations in a checkbox grid so the user can pick which ones
 * to add to an entity. Each RemoteAssociationInfo is wrapped in a view model whose IsSelected flag
 * the grid edits. After the dialog closes, the caller reads Selected for the checked items and
 * Canceled to tell whether the user backed out.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using GC = Zenranix.Modeler.UIFramework.GroupUtil;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public class AddRemoteAssociationForm : DefaultFormSpec
    {
        public AddRemoteAssociationForm(IEnumerable<RemoteAssociationInfo> remoteAssociationInfos)
        {
            // The list is built once, so the checkbox state set in the grid persists in these same
            // view models when Selected is read.
            SchemaAssociationViewModels =  remoteAssociationInfos.Select(model => new SchemaAssociationViewModel(model)).ToList();
        }

        public override string Title => "Add Associations";
        public override string HelpPageName => "external-entities#associations";
        /// <summary>
        /// Set to true only by OnCancelPressed; it is never reset.
        /// </summary>
        public bool Canceled { get; private set; }
        /// <summary>
        /// Evaluated again on every access, so it reflects the current checkbox state.
        /// </summary>
        public IList<RemoteAssociationInfo> Selected => SchemaAssociationViewModels.Where(vm => vm.IsSelected).Select(model => model.RemoteAssociationInfo).ToList();
        private IEnumerable<SchemaAssociationViewModel> SchemaAssociationViewModels { get; }

        public override void OnCancelPressed()
        {
            Canceled = true;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var gbSelection = GC.AddGroupBox(grp, "Selection");
            GC.AddLabel(gbSelection, "Select the associations to add to this entity.", 0, false);
            GC.AddGrid(gbSelection, "Remote Associations", () => SchemaAssociationViewModels, InitGrid, 200);
        }

        private void InitGrid(IEtoGridConfig<SchemaAssociationViewModel> config)
        {
            // The setter writes grid edits back into the view model, which is where Selected reads
            // them from.
            config.AddCheckBoxColumn("", 30, vm => vm.IsSelected).Set((vm, val) => vm.IsSelected = val).FixedWidth();
            config.AddTextColumn("Name", 150, vm => vm.Name).FixedWidth();
            config.AddTextColumn("Multiplicity", 70, vm => vm.Multiplicity).FixedWidth();
            config.AddTextColumn("To entity", 100, vm => vm.OtherEntityText).FixedWidth();
            // Rows that would also add an entity get an icon; all other rows show none.
            config.AddIconColumn(vm => vm.WillAddEntity ? EtoIcons.EntityRemoteAdd : null);
            config.AddTextColumn("Summary", 280, vm => vm.Summary);
            // Read-only rows keep their state when all rows are checked or unchecked.
            config.AddToolCheckAllButton(item => { if (!item.IsReadOnly) item.IsSelected = true; });
            config.AddToolUncheckAllButton(item => { if (!item.IsReadOnly) item.IsSelected = false; });
        }
    }
}
