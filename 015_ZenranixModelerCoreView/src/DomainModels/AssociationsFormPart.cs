/*
 * Shows and edits one entity's associations in a grid on the entity's form. The row list is built
 * once from the entity's associations, then kept in step by the add, delete and edit handlers.
 * After the entity is renamed, UpdateAssociationNames rewrites the name of each row that was not
 * renamed by hand and follows a parent/child naming pattern, and later local additions repeat that
 * rewrite. Rows confirmed in the edit dialog are marked as manual, and their identifiers are
 * collected in ManuallyRenamedAssociations for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    partial class AssociationsFormPart
    {
        private readonly IEntity entity;
        private readonly int gridHeight;
        private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
        private readonly List<AssociationViewModel> associationViewModels;
        /// <summary>
        /// Stays null until the first rename notice, and while it is null no automatic renaming
        /// happens.
        /// </summary>
        private string updatedEntityName;

        public List<AssociationIdentifier> ManuallyRenamedAssociations { get; }

        public AssociationsFormPart(IEntity entity, int gridHeight, IRemoteAssociationsCreator remoteAssociationsCreator)
        {
            this.entity = entity;
            this.gridHeight = gridHeight;
            this.remoteAssociationsCreator = remoteAssociationsCreator;
            ManuallyRenamedAssociations = new List<AssociationIdentifier>();
            // Keeps associations of the local Association type, and keeps other associations only
            // when their parent entity is in the same container as this entity.
            associationViewModels = entity.GetAssociations()
                .Where(a => a is Zenranix.Modeler.DomainModels.Association || a.Parent.Container == entity.Container)
                .Select(a => new AssociationViewModel(a)).ToList();
        }

        public void CollectControls(IGroup grp) => 
            grp.AddGrid<AssociationViewModel>("Associations", () => associationViewModels, InitGrid, gridHeight).Resizable().Target(Target.Studio);

        private void InitGrid(IEtoGridConfig<AssociationViewModel> config)
        {
            // Tool buttons appear only with edit rights. Remote entities get Add and Remove
            // buttons, local ones get New and Delete.
            if (entity.Capabilities.CanEdit)
            {
                if (entity.IsRemote)
                    config.AddToolAddButton(AddRemoteAssociation);
                else
                    config.AddToolNewButton(AddAssociation);
                config.AddToolEditButton(EditAssociation);
                if (entity.IsRemote)
                    config.AddToolRemoveButton(DeleteAssociation);
                else
                    config.AddToolDeleteButton(DeleteAssociation);
            }

            config.AddTextColumn("Name", 20, a => a.Name).Sort();
            // Type and Owner are written straight to the association, not to the row, and only
            // where the association's capabilities allow it.
            config.AddDropDownEnumColumn("Type", 10, a => a.OriginalAssociation.Type)
                .Set((a, v) => a.OriginalAssociation.Type = v)
                .Editable(a => a.OriginalAssociation.Capabilities.CanEditOwnerAndType);
            config.AddDropDownEnumColumn("Owner", 10, a => a.OriginalAssociation.Owner)
                .Set((a, v) => a.OriginalAssociation.Owner = v)
                .Editable(a => a.OriginalAssociation.Capabilities.CanEditOwnerAndType);
            config.AddTextColumn("Parent", 20, a => a.OriginalAssociation.Parent.Identifier.ToString());
            config.AddTextColumn("Child", 20, a => a.OriginalAssociation.ChildIdentifier.ToString());
        }

        private void DeleteAssociation(AssociationViewModel model)
        {
            // The association is deleted from its container first, and then its row is dropped.
            model.OriginalAssociation.Container.DeleteAssociation(model.OriginalAssociation);
            associationViewModels.Remove(model);
        }

        // called when coming out of renamed a Entity
        public void UpdateAssociationNames(string newEntityName)
        {
            updatedEntityName = newEntityName;
            UpdateAssociationNames();
        }

        private void UpdateAssociationNames()
        {
            if (updatedEntityName == null)
                return;

            // Rows edited by hand keep their names. For the rest, only the row's Name is changed
            // here, not the association itself.
            foreach (var model in associationViewModels.Where(m => !m.ManuallyRenamed))
            {
                // if was parent and there was no manual rename renew the association name
                var entityIsParent = entity == model.OriginalAssociation.Parent;
                var entityIsChild = entity == model.OriginalAssociation.ChildEntity;
                var associationName = model.OriginalAssociation.Name;
                // check if the original association has a pattern like 'OriginalParent_OriginalChild'
                var namePattern = entityIsParent
                    ? NamePatternDetector.GetPattern(associationName, entity.Name, model.OriginalAssociation.ChildEntity.Identifier.Name) //Only parent name changed
                    : NamePatternDetector.GetPattern(associationName, model.OriginalAssociation.Parent.Name, entity.Name); //Only child name changed
                // For example, if the detector yields a pattern such as {0}_{1} for the current
                // name, renaming the parent to Invoice with child Line gives Invoice_Line. If no
                // pattern is found, the name is left alone.
                if (!string.IsNullOrEmpty(namePattern))
                {
                    // If yes create a new personalized name
                    var parent = entityIsParent ? updatedEntityName : model.OriginalAssociation.Parent.Name;
                    var child = entityIsChild ? updatedEntityName : model.OriginalAssociation.ChildIdentifier.Name;
                    var newName = string.Format(namePattern, parent, child);
                    model.Name = newName;
                }
            }
        }

        private AssociationViewModel AddAssociation()
        {
            // The selector offers only entities this entity can be associated with. Cancelling
            // returns null and adds no row.
            var selectorResult = Zenranix.Modeler.Common.CommonSelectors.SelectEntity(entity.GetModule(), null, false, other => entity.Capabilities.CanAddAssociation(other));
            if (!selectorResult.HasValue)
                return null;

            var association = entity.AddAssociation(selectorResult.Value);
            var newAssoc = new AssociationViewModel(association);
            associationViewModels.Add(newAssoc);
            // Reapplies any pending entity rename, so the new row's name follows the same pattern.
            UpdateAssociationNames();
            return newAssoc;
        }

        private AssociationViewModel AddRemoteAssociation()
        {
            // The creator factory is resolved from the service locator on each call, and every
            // association it creates becomes a new row.
            var newAssocs = remoteAssociationsCreator.SelectAndAddRemoteAssociations(entity, Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IExternalEntityCreatorFactory>().Create(entity)).ToList().Select(a => new AssociationViewModel(a)).ToList();
            associationViewModels.AddRange(newAssocs);
            // Returns the first new row, or null if nothing was added.
            return newAssocs.FirstOrDefault();
        }

        private void EditAssociation(AssociationViewModel associationViewModel)
        {
            if (!entity.Capabilities.CanEdit)
                return;

            // The row's name, which may already hold an automatic rename, is passed to the dialog.
            var dialogResult = AbstractAssociationView.EditAssociation(associationViewModel.OriginalAssociation, associationViewModel.Name);
            if (dialogResult)
            {
                // After a confirmed edit the row counts as manual and its name is reset from the
                // association, so later entity renames leave it unchanged.
                associationViewModel.ManuallyRenamed = true;
                ManuallyRenamedAssociations.Add(associationViewModel.OriginalAssociation.Identifier);
                associationViewModel.Name = associationViewModel.OriginalAssociation.Name;
            }
        }
    }
}
