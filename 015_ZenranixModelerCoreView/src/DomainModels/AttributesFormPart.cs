/*
 * Shows an entity's attributes in a resizable grid with toolbar actions for adding, editing and
 * removing them. New local attributes get a unique name and open in AttributeView.Edit, and they
 * are added to the entity only when that dialog reports success. Remote entities open
 * AddRemoteAttributeForm instead, and their attributes are removed only when the model allows it.
 * Deletions are confirmed through a Deleter before the entity drops the attribute.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using DialogUtils = Zenranix.Modeler.UIFramework.DialogUtils;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal partial class AttributesFormPart
    {
        private readonly IEntity entity;
        /// <summary>
        /// Height passed through to the grid control.
        /// </summary>
        private readonly int gridHeight;
        /// <summary>
        /// Only handed on to AddRemoteAttributeForm.
        /// </summary>
        private readonly IModelerVersionProvider modelerVersionProvider;
        private Zenranix.Modeler.Utility.Grids.Grid grid;

        public AttributesFormPart(IEntity entity, int gridHeight, IModelerVersionProvider modelerVersionProvider)
        {
            this.entity = entity;
            this.gridHeight = gridHeight;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public void CollectControls(IGroup grp)
        {
            grp.AddGrid<Attr>(
                    "Associations",
                    () => entity.Attributes.Cast<Attr>(),
                    InitGrid,
                    this.gridHeight
                ).Resizable()
                .Target(Target.ActiveWindow);
        }

        /// <summary>
        /// Editable entities get New, Edit and either Remove (remote) or Delete (local). Read-only
        /// entities get only the edit action, labelled View.
        /// </summary>
        private void InitGrid(IEtoGridConfig<Attr> config)
        {
            if (entity.Capabilities.CanEdit)
            {
                // Remote entities remove attributes (with an explanation where that is not
                // allowed); local entities delete them.
                config.AddToolNewButton(AddAttribute);
                config.AddToolEditButton(EditAttribute);
                if (entity.IsRemote)
                    config.AddToolRemoveButton(RemoveRemoteAttribute);
                else
                    config.AddToolDeleteButton(DeleteAttribute);
            }
            else
            {
                config.AddToolEditButton(EditAttribute, "View");
            }

            config.AddTextColumn("Name", 25, a => a.Name);
            config.AddTextColumn("Type", 20, a => a.Type.ToString());
            config.AddTextColumn("Default value", 20, a => a.GetDefaultValue() ?? "");
            config.AddTextColumn("Restrictions", 35, DescribeCapabilities);
        }

        /// <summary>
        /// When the model forbids removal, an info message naming the attribute is shown and
        /// nothing changes. Otherwise it follows the normal delete path.
        /// </summary>
        private void RemoveRemoteAttribute(Attr attribute)
        {
            if (!attribute.Capabilities.CanDeleteFromModel)
            {
                Zenranix.Modeler.Utility.Dialogs.Info(Zenranix.Modeler.Common.ProblemDescriptions.CE9432__ATTRIBUTE_CANNOT_BE_REMOVED(attribute.Name).Message);
                return;
            }

            DeleteAttribute(attribute);
        }

        private void DeleteAttribute(Attr attribute)
        {
            // Asks for confirmation of the single attribute first, and the entity deletes it only
            // on a positive answer.
            var deleter = new Deleter(entity, null, null);
            if (deleter.ConfirmDelete(new[] { attribute }))
            {
                this.entity.DeleteAttribute(attribute);
            }
        }

        /// <summary>
        /// Lists the failed capability checks. For example, both failing gives "Non-filterable,
        /// non-sortable". When neither fails, the joined text is empty.
        /// </summary>
        internal static string DescribeCapabilities(Attr attr)
        {
            var extra = new List<string>();
            if (!attr.Capabilities.IsFilterable.Successful)
            {
                extra.Add("non-filterable");
            }

            if (!attr.Capabilities.IsSortable.Successful)
            {
                extra.Add("non-sortable");
            }

            return StringUtil.UpperCaseFirst(string.Join(", ", extra));
        }

        /// <summary>
        /// Remote entities add through their own dialog and return null, so no row comes back from
        /// this call. Local attributes are returned only when the edit dialog succeeded.
        /// </summary>
        private Attr AddAttribute()
        {
            if (entity.IsRemote)
            {
                DialogUtils.ShowEtoDialog(new AddRemoteAttributeForm(entity, this.modelerVersionProvider));
                return null;
            }

            var attr = new Attr(
                entity,
                entity.GetUniqueAttributeName("Attribute")
            );
            var result = AttributeView.Edit(attr, true);
            if (result)
            {
                entity.AddAttribute(attr);
                return attr;
            }

            return null;
        }

        /// <summary>
        /// Uses the position of the selected attribute when exactly one is selected, and otherwise
        /// passes -1. After the attribute is added, the grid is rebuilt and the new attribute
        /// selected.
        /// </summary>
        private void AddAttributeBeforeSelection(List<Attr> selection)
        {
            int index = selection.Count == 1
                ? entity.Attributes.IndexOf(selection[0])
                : -1;

            var attr = new Attr(
                entity,
                entity.GetUniqueAttributeName("Attribute")
            );
            var result = AttributeView.Edit(attr, true);
            if (result)
            {
                entity.AddAttribute(attr, index);
                grid.Rebuild();
                grid.SelectObject(attr);
            }
        }

        /// <summary>
        /// The result is ignored, because the edit dialog changes the attribute itself.
        /// </summary>
        private static void EditAttribute(Attr attribute)
        {
            AttributeView.Edit(attribute, false);
        }
    }
}
