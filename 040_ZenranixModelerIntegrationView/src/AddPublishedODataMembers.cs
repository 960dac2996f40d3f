using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Dialog that lists the attributes and associations of a published OData resource's entity
    /// that are not published yet; the checked ones join the resource's data entity on OK and are
    /// handed back to the members grid through Selection.
    /// </summary>
    public class AddPublishedODataMembers : DefaultFormSpec
    {
        private readonly PublishedODataResource resource;
        private readonly IList<DataMember> membersToAdd;
        private readonly HashSet<DataMember> checkedMembers = new HashSet<DataMember>();

        public AddPublishedODataMembers(PublishedODataResource resource)
        {
            this.resource = resource;
            membersToAdd = resource.DataEntity.GetDataMembersToAdd().ToList();
        }

        public override string Title => "Add attributes/associations of entity '" + resource.ExposedName + "'";

        /// <summary>
        /// The members added by the dialog; empty until OK is pressed.
        /// </summary>
        public IEnumerable<DataMember> Selection { get; private set; } = Enumerable.Empty<DataMember>();

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            if (!membersToAdd.Any())
            {
                grp.AddLabel("All attributes and associations of this entity are published already.");
                return;
            }

            grp.AddGrid("Members", () => membersToAdd, InitGrid, 300)
                .Resizable();
        }

        private void InitGrid(IEtoGridConfig<DataMember> config)
        {
            config.FullRowSelect = true;
            config.MultiSelect = false;
            config.RowHeadersVisible = false;

            config.AddCheckBoxColumn("", 24, d => checkedMembers.Contains(d))
                .Set((d, v) =>
                {
                    if (v)
                        checkedMembers.Add(d);
                    else
                        checkedMembers.Remove(d);
                })
                .FixedWidth(true);
            config.AddIconColumn(d => d.EtoImage);
            config.AddTextColumn("Attribute/Association", 200, d => d.DisplayName);
            config.AddTextColumn("Type", 200, d => d.DisplayType);
        }

        public override bool OnOKPressed()
        {
            // The members keep the order in which the entity lists them, whatever order they were
            // checked in.
            var selection = membersToAdd.Where(checkedMembers.Contains).ToList();
            foreach (var member in selection)
                resource.DataEntity.ChildMembers.Add(member);
            Selection = selection;
            return base.OnOKPressed();
        }
    }
}
