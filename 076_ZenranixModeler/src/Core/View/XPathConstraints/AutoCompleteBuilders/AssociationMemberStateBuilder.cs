/*
 * Builds auto-completion suggestions for the entity on the far side of an association, using the
 * context association and context entity carried by an AssociationMemberState. It returns an empty
 * list when either of them is missing, when the association is navigable parent-to-child only and
 * the context entity is its child, or when OtherSide yields null. Otherwise it offers the other
 * side and its specializations, in the order SortedSpecializationsIncludingSelf returns them, each
 * with an icon from a lazily resolved icon manager.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints.AutoCompleteBuilders
{
    internal class AssociationMemberStateBuilder : AutoCompleteBuilder
    {
        /// <summary>
        /// The icon manager is resolved on first use and then shared by every instance of this
        /// builder.
        /// </summary>
        private static readonly Lazy<IIconManager> iconManager = new Lazy<IIconManager>(ServiceLocator.ObsoleteResolve<IIconManager>);

        internal override List<AutoCompleteViewModel> GetAutoCompletionItems(AutoCompletionState state)
        {
            // Any other state type is a caller error, so the method throws instead of returning an
            // empty list.
            if (!(state is AssociationMemberState))
            {
                throw new InvalidOperationException();
            }

            var items = new List<AutoCompleteViewModel>();
            var association = (state as AssociationMemberState).ContextAssociation;
            var entity = (state as AssociationMemberState).ContextEntity;
            if (entity == null || association == null)
            {
                return items;
            }

            // Returns no items when the association is navigable one way only (parent to child) and
            // the context entity is its child.
            if (association.Capabilities.Navigability == Navigability.ParentToChild && entity.IsChildOf(association))
            {
                return items;
            }

            var otherSide = association.OtherSide(entity);
            if (otherSide == null)
            {
                return items;
            }

            foreach (var specialization in otherSide.SortedSpecializationsIncludingSelf())
            {
                // Each label joins the name of the container's container with the specialization's
                // name. For example, a specialization named Order whose container's container is
                // named Sales shows as "Sales.Order".
                var displayValue = specialization.Container.Container.Name + "." + specialization.Name;
                items.Add(new AutoCompleteViewModel(displayValue, iconManager.Value.GetIcon(specialization)));
            }

            return items;
        }
    }
}
