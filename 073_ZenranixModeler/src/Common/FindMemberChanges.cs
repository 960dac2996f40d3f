/*
 * Lists every ChangeItemsAction in the project's MicroflowBase documents that changes a chosen
 * attribute or association. Each row shows the action's description and the compacted value it
 * assigns. The user picks an entity and then one of its members through the form built in
 * CollectControls, and SetMember can preset both fields. PerformQuery calls Equals on the member,
 * so it relies on the member being set, which ValidateSearch checks.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using System;

namespace Zenranix.Modeler.Common
{
    public class FindMemberChanges : FindQueryBase
    {
        private readonly IProject project;
        /// <summary>
        /// The member is meant to be one of this entity's attributes or associations, or null when
        /// none is chosen.
        /// </summary>
        private IEntity entity;
        private IIdentifiable memberId;

        public FindMemberChanges([NotNull] IProject project)
        {
            this.project = project;
        }

        public override string SearchText => "changes to " + Utility.Description.TypeAndName(memberId, true, true);

        public void SetMember(IAttr attribute)
        {
            entity = attribute.Container;
            memberId = attribute;
        }

        public void SetMember(IAssociation association)
        {
            entity = association.Parent;
            memberId = association;
        }

        public override void CollectControls(IGroup form)
        {
            // Changing the entity resets the member to the first entry of the new entity's list,
            // or to null if that entity has no members. Attributes come before associations in
            // that list, so a member of the old entity never stays selected.
            form.AddSelector<IEntity>("Entity", e => CommonSelectors.SelectEntity(project, e)).Get(() => entity).Set(v =>
            {
                entity = v;
                var d = GetMembers();
                memberId = d.Count == 0 ? null : d.Values[0];
            });

            // The member list is built from the entity selected at the moment the form is
            // collected, and the combo box is filled from its values.
            var l = GetMembers();

            form.AddComboBox<IIdentifiable>("Member", l.Values, l.FindKey).Get(() => memberId).Set(v => memberId = v);
        }

        /// <summary>
        /// Builds label-to-member pairs: attributes keyed by NameAndType, then associations keyed
        /// by NameAndType as seen from this entity. Returns an empty list when no entity is chosen.
        /// </summary>
        private KeyValueList<IIdentifiable> GetMembers()
        {
            var l = new KeyValueList<IIdentifiable>();
            if (entity != null)
            {
                foreach (var a in entity.GetAttributes())
                {
                    l.Add(a.NameAndType, a);
                }

                foreach (var a in entity.GetAssociations())
                {
                    l.Add(a.NameAndType(entity), a);
                }
            }

            return l;
        }

        public override Result ValidateSearch()
        {
            // The entity is checked first, so an empty form reports the entity message rather than
            // the member one.
            return entity == null ? Result.Failure("Please select a valid entity.")
                : memberId == null ? Result.Failure("Please select a member.")
                : Result.Success();
        }

        public override FindResultSet PerformQuery()
        {
            var results = new FindResultSet("Element", "Value");
            void processAction(MicroflowBase microflow, ActionActivity action)
            {
                if (!(action.Action is ChangeItemsAction change))
                {
                    return;
                }

                foreach (var item in change.Items)
                {
                    // An item may target an attribute or an association, and comparing against
                    // both lets one loop serve either kind of member. One row is added per
                    // matching item, so an action that changes the member in two items yields two
                    // rows.
                    if (memberId.Equals(item.Attribute) || memberId.Equals(item.Association))
                    {
                        // A null value is shown as an empty string before compacting.
                        results.Add(microflow, action).WithText(Utility.Description.TypeAndName(action))
                            .WithText(StringUtil.Compactify(item.Value?.ToString() ?? ""));
                    }
                }
            }
            foreach (var module in project.GetModules())
            {
                foreach (var mf in module.GetDocuments<MicroflowBase>())
                {
                    var microflow = mf;
                    mf.ForeachObjectDo(null, obj =>
                    {
                        if (obj is ActionActivity action)
                        {
                            processAction(microflow, action);
                        }
                    });
                }
            }
            return results;
        }
    }
}
