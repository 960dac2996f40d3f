/*
 * Shows an entity's associations in a grid with add, rename and delete tools. Init must follow
 * construction: it stores the entity and gives the grid CollectAssociations as its row source and
 * InitGrid as its column and tool setup. It also makes every grid change rebuild the hosting form.
 * Tool buttons and Type and Owner editing exist only while the entity is editable.
 * CommitEditOperation pushes any pending cell edit to the associations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.DomainModels
{
    public partial class AssociationsControl : UserControl
	{
		/// <summary>
		/// Set by Init; every grid callback reads it, so Init must run before the grid loads rows.
		/// </summary>
		private IEntity entity;

		public AssociationsControl()
		{
			InitializeComponent();
		}

		internal void Init(IEntity _entity, IUIFrameworkForm uiForm)
		{
			entity = _entity;
			grdAssociations.Init<IAssociation>(CollectAssociations, InitGrid);
			grdAssociations.SomethingChanged += uiForm.RebuildContents;
		}

		private void InitGrid(GridConfig<IAssociation> config)
		{
			// Checked once when the grid is configured, so the tool buttons follow the entity's
			// editability at that time.
			if (entity.Editable)
			{
				config.AddToolNewButton(AddAssociation);

				config.AddToolEditButton(RenameAssociation, "Edit", null)
					.Caption("Rename")
					.Image(Resources.rename);

				config.AddToolDeleteButton(a => a.Container.DeleteAssociation(a));
			}

			config.AddTextColumn("Name", 20, a => a.Name).Sort();
			// Edits write straight into the association, with no transaction or OK step in this
			// control.
			config.AddDropDownEnumColumn<AssociationType>("Type", 10, a => a.Type)
				.Set((a, v) => a.Type = v)
				.Editable(_ => entity.Editable);
			config.AddDropDownEnumColumn<AssociationOwner>("Owner", 10, a => a.Owner)
				.Set((a, v) => a.Owner = v)
				.Editable(_ => entity.Editable);
			config.AddTextColumn("Parent", 20, a => a.Parent.Identifier.ToString());
			config.AddTextColumn("Child", 20, a => a.ChildIdentifier.ToString());
		}

		private List<IAssociation> CollectAssociations()
		{
			var result = new List<IAssociation>();

			foreach (var association in entity.GetAssociations(direction: AssociationDirection.Both, type: AssociationType.All))
			{
				// Plain associations are always listed; any other kind is kept only when its
				// parent lives in this entity's container.
				if (association is Association || association.Parent.Container == entity.Container)
				{
					result.Add(association);
				}
			}

			return result;
		}

		private AbstractAssociation AddAssociation()
		{
			var selectedEntity = CommonSelectors.SelectEntity(entity.GetModule());

			if (selectedEntity.HasValue)
			{
				// Returns the new association to the grid, or null if no entity was chosen.
				AbstractAssociation newAssociation = entity.AddAssociation(selectedEntity.Value, false);
				CollectAssociations();

				return newAssociation;
			}

			return null;
		}

		private void RenameAssociation(IAssociation assoc)
		{
			if (!entity.Editable)
				return;

			using (var form = new NameEditorForm("Rename Association", assoc.Name))
			{
				// Each candidate name is checked by actually calling Rename on the association.
				form.CheckName(newName => assoc.Rename(Zenranix.Modeler.Common.ActionMode.Rename, newName)).ShowDialog();
			}
		}

		internal void CommitEditOperation()
		{
			grdAssociations.CommitEdit();
		}
	}
}
