using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	/// <summary>
	/// The data set access of one module as a tree: each data set, under it each module role with
	/// the access level it grants, under that each parameter, and under that the parameter's
	/// constraints with their Enabled check box. The bound value is not used; a checked box is
	/// written to its DataSetConstraintAccess at once, in an undo step of its own.
	/// </summary>
	public class DataSetAccessCollectionEditController : NormalEditController<bool>
	{
		private const int EnabledColumn = 2;

		private readonly ModuleSecurity document;
		private readonly List<DataSetAccess> dataSetAccesses;
		private readonly int height;
		private TreeGridView tree;

		public DataSetAccessCollectionEditController(bool showLabel, ModuleSecurity document, IEnumerable<DataSetAccess> dataSetAccesses, int height) : base(showLabel)
		{
			this.document = document;
			this.dataSetAccesses = dataSetAccesses.ToList();
			this.height = height;
		}

		public override PropertyKind Kind => PropertyKind.List;

		public override bool CanGrowVertically => true;

		protected override Control CreateEtoEditControl()
		{
			tree = new TreeGridView { Height = height, ShowHeader = true };
			tree.Columns.Add(new GridColumn { HeaderText = "Data set / module role / parameter / constraint", DataCell = new TextBoxCell(0), Width = 360 });
			tree.Columns.Add(new GridColumn { HeaderText = "Access", DataCell = new TextBoxCell(1), Width = 120 });
			tree.Columns.Add(new GridColumn { HeaderText = "Enabled", DataCell = new CheckBoxCell(EnabledColumn), Editable = Property.IsEditable });
			tree.CellEdited += OnCellEdited;
			tree.DataStore = CreateItems();
			return tree;
		}

		/// <summary>
		/// The rows stay (so does what is expanded); the access levels and check boxes are read
		/// from the model again, as an undo may have changed them.
		/// </summary>
		protected override void UpdateEtoEditControl()
		{
			foreach (TreeGridItem dataSetItem in (TreeGridItemCollection)tree.DataStore)
			{
				foreach (TreeGridItem roleItem in dataSetItem.Children)
				{
					roleItem.Values[1] = ((DataSetModuleRoleAccess)roleItem.Tag).GetAccessLevel().GetCaption();
					foreach (var constraintItem in roleItem.Children.Cast<TreeGridItem>().SelectMany(parameterItem => parameterItem.Children.Cast<TreeGridItem>()))
					{
						constraintItem.Values[EnabledColumn] = ((DataSetConstraintAccess)constraintItem.Tag).Enabled;
					}
				}
			}
			tree.Columns[EnabledColumn].Editable = Property.IsEditable;
			tree.ReloadData();
		}

		private TreeGridItemCollection CreateItems()
		{
			var items = new TreeGridItemCollection();
			foreach (var dataSetAccess in dataSetAccesses)
			{
				var dataSetItem = new TreeGridItem(dataSetAccess.Container.Name, "", null);
				foreach (var moduleRoleAccess in dataSetAccess.ModuleRoleAccessList)
				{
					var roleItem = new TreeGridItem(moduleRoleAccess.ModuleRoleId.Name, moduleRoleAccess.GetAccessLevel().GetCaption(), null) { Tag = moduleRoleAccess };
					foreach (var parameterAccess in moduleRoleAccess.ParameterAccessList)
					{
						var parameterItem = new TreeGridItem(parameterAccess.ParameterName, "", null);
						foreach (var constraintAccess in parameterAccess.ConstraintAccessList)
						{
							parameterItem.Children.Add(new TreeGridItem(constraintAccess.ConstraintText, "", (bool?)constraintAccess.Enabled) { Tag = constraintAccess });
						}
						roleItem.Children.Add(parameterItem);
					}
					dataSetItem.Children.Add(roleItem);
				}
				items.Add(dataSetItem);
			}
			return items;
		}

		private void OnCellEdited(object sender, GridViewCellEventArgs e)
		{
			if (!(e.Item is TreeGridItem item) || !(item.Tag is DataSetConstraintAccess constraintAccess) || !(item.Values[EnabledColumn] is bool enabled))
			{
				return;
			}

			UndoManager.Do(constraintAccess, "change data set access", () => constraintAccess.Enabled = enabled);

			// The role row above the parameter shows the access level the change gives.
			var roleItem = (TreeGridItem)item.Parent.Parent;
			roleItem.Values[1] = ((DataSetModuleRoleAccess)roleItem.Tag).GetAccessLevel().GetCaption();
			tree.ReloadItem(roleItem, false);
		}

		public override bool Equals(object obj)
		{
			return base.Equals(obj) && obj is DataSetAccessCollectionEditController other && Equals(other.document, document) && other.height == height;
		}

		public override int GetHashCode() => (((base.GetHashCode() * 397) ^ (document != null ? document.GetHashCode() : 0)) * 397) ^ height;
	}
}
