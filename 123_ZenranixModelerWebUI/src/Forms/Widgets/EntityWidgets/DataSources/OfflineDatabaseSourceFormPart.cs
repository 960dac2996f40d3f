/*
 * Builds the "Filter" grid in the offline database source's form, with add, edit and delete
 * buttons and columns for attribute, operator and value. Adding creates an option and opens its
 * FilterOptionForm inside one undo transaction. Editing opens the same form for the selected
 * option, and deleting calls the source's RemoveFilterOption.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline;
using System;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	internal class OfflineDatabaseSourceFormPart
	{
		/// <summary>
		/// The source whose FilterOptions the grid lists and whose add and remove methods the
		/// buttons call.
		/// </summary>
		private readonly OfflineDatabaseSource databaseSource;

		public OfflineDatabaseSourceFormPart(OfflineDatabaseSource databaseSource)
		{
			this.databaseSource = databaseSource;
		}

		public void CollectControls(IGroup group)
		{
			// The grid reads the options through a delegate. It is editable only when the source
			// has an entity, since without one there are no attributes to choose from.
			GroupUtil.AddGrid<OfflineFilterOption>(group, "Filter", () => this.databaseSource.FilterOptions, new Action<Controls.Grids.IEtoGridConfig<OfflineFilterOption>>(this.InitGrid), 250).Editable(this.databaseSource.Entity != null).InitLambdaTarget(this.databaseSource.EntityPath).ShowLabel(true);
		}

		private void InitGrid(Controls.Grids.IEtoGridConfig<OfflineFilterOption> config)
		{
			config.AddToolAddButton(new Func<OfflineFilterOption>(this.CreateToolbarAddButton));
			config.AddToolEditButton(delegate(OfflineFilterOption option)
			{
				FormEditor.ShowEditForm(new FilterOptionForm(option));
			}, "Edit", null);
			config.AddToolDeleteButton(new Action<OfflineFilterOption>(this.databaseSource.RemoveFilterOption));
			config.AddTextColumn("Attribute", 80, new Func<OfflineFilterOption, string>(this.GetAttributeDescription));
			config.AddTextColumn("Operator", 40, (OfflineFilterOption filterOption) => filterOption.Operator.GetCaption());
			config.AddTextColumn("Value", 120, (OfflineFilterOption filterOption) => filterOption.Value);
		}

		/// <summary>
		/// Returns an empty string when no attribute is set. Otherwise it shows the resolved
		/// attribute's NameAndType, with the identifier's own Name passed to Apply as the
		/// alternative.
		/// </summary>
		private string GetAttributeDescription(OfflineFilterOption filterOption)
		{
			if (!(filterOption.AttributeId != null))
			{
				return "";
			}
			return Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(filterOption.AttributeId, this.databaseSource).Apply((IAttr a) => a.NameAndType, filterOption.AttributeId.Name);
		}

		private OfflineFilterOption CreateToolbarAddButton()
		{
			OfflineFilterOption option = null;
			// Creating the option and showing its edit form share one transaction named "add
			// filter option". The form's result is returned to TransactionDo, and the created
			// option is captured through the closure and returned to the grid.
			UndoManager.TransactionDo(this.databaseSource, "add filter option", delegate
			{
				option = this.databaseSource.AddFilterOption();
				return FormEditor.ShowEditForm(new FilterOptionForm(option));
			});
			return option;
		}
	}
}
