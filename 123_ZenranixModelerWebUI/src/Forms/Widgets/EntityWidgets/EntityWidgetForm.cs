/*
 * Base properties dialog for entity widgets that lets the user choose the widget's data source
 * and, where the context allows, its editability. The constructor records the element's entity id
 * and current data source and builds one candidate source per allowed type. Choosing a type only
 * changes the form's own field, carrying settings over between matching database and XPath
 * sources. Only OnOKPressed writes the choice back to the element, then queues regeneration of the
 * view on the GUI thread.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	public abstract class EntityWidgetForm<TWidget, TWidgetView> : ConditionallyVisibleWidgetForm<TWidget, TWidgetView> where TWidget : EntityWidget where TWidgetView : EntityWidgetView<TWidget>
	{
		protected EntityWidgetForm(TWidgetView view) : base(view)
		{
			this.dataSourceCopier = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IDataSourceCopier>();
			// Entity id at the time the dialog opened, compared in OnOKPressed to detect an entity
			// change.
			this.oldEntityId = base.Element.EntityId;
			this.dataSource = base.Element.DataSource;
			// Follows the order of GetAllowedDataSources: the element's current source is reused
			// for its own type, other types get fresh instances from DataSource.FromType. Built
			// once, so a source edited, left and picked again keeps its edits while the dialog is
			// open.
			this.dataSources = (from type in base.Element.GetAllowedDataSources()
			select (!(this.dataSource.GetType() == type)) ? Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource.FromType(base.Element, type) : this.dataSource).ToArray<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource>();
		}

		protected override void CollectDataSourceControls(IGroup grp)
		{
			// With a single candidate there is nothing to choose, so the type buttons are skipped
			// and only that source's controls appear.
			if (this.dataSources.Length > 1)
			{
				GroupUtil.AddRadioButtons<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource>(grp, "Type", this.dataSources, (Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource ds) => Description.Type(ds, false), false, null, 0).Get(() => this.dataSource).Set(new Action<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource>(this.SetDataSource));
			}
			this.dataSource.CollectControls(grp);
		}

		/// <summary>
		/// Four symmetric checks for grids and list views: when the newly picked XPath or database
		/// source has no entity yet and the candidate of the other kind already has one, its
		/// settings are copied in. Example: grid on a database source with an entity, user picks
		/// XPath whose EntityId is null, so CopyGridDatabaseToXPath fills it; once that XPath
		/// source has an entity, later switches copy nothing into it.
		/// </summary>
		private void SetDataSource(Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource newDataSource)
		{
			Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.GridDatabaseSource gridDatabaseSource = (from ds in this.dataSources
			where ds is Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.GridDatabaseSource
			select ds).Cast<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.GridDatabaseSource>().FirstOrDefault<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.GridDatabaseSource>();
			GridXPathSource gridXPathSource = newDataSource as GridXPathSource;
			if (gridDatabaseSource != null && gridDatabaseSource.EntityId != null && gridXPathSource != null && newDataSource.EntityId == null)
			{
				this.dataSourceCopier.CopyGridDatabaseToXPath(gridDatabaseSource, gridXPathSource);
			}
			Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.ListViewDatabaseSource listViewDatabaseSource = (from ds in this.dataSources
			where ds is Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.ListViewDatabaseSource
			select ds).Cast<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.ListViewDatabaseSource>().FirstOrDefault<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.ListViewDatabaseSource>();
			ListViewXPathSource listViewXPathSource = newDataSource as ListViewXPathSource;
			if (listViewDatabaseSource != null && listViewDatabaseSource.EntityId != null && listViewXPathSource != null && newDataSource.EntityId == null)
			{
				this.dataSourceCopier.CopyListViewDatabaseToXPath(listViewDatabaseSource, listViewXPathSource);
			}
			GridXPathSource gridXPathSource2 = (from ds in this.dataSources
			where ds is GridXPathSource
			select ds).Cast<GridXPathSource>().FirstOrDefault<GridXPathSource>();
			Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.GridDatabaseSource gridDatabaseSource2 = newDataSource as Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.GridDatabaseSource;
			if (gridXPathSource2 != null && gridXPathSource2.EntityId != null && gridDatabaseSource2 != null && newDataSource.EntityId == null)
			{
				this.dataSourceCopier.CopyGridXPathToDatabase(gridXPathSource2, gridDatabaseSource2);
			}
			ListViewXPathSource listViewXPathSource2 = (from ds in this.dataSources
			where ds is ListViewXPathSource
			select ds).Cast<ListViewXPathSource>().FirstOrDefault<ListViewXPathSource>();
			Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.ListViewDatabaseSource listViewDatabaseSource2 = newDataSource as Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.ListViewDatabaseSource;
			if (listViewXPathSource2 != null && listViewXPathSource2.EntityId != null && listViewDatabaseSource2 != null && newDataSource.EntityId == null)
			{
				this.dataSourceCopier.CopyListViewXPathToDatabase(listViewXPathSource2, listViewDatabaseSource2);
			}
			// Only the form's field changes; the element keeps its old source until OK is pressed.
			this.dataSource = newDataSource;
		}

		protected void CollectEditableControls(IEntityContext entityContext, IGroup grp, bool defaultValue)
		{
			if (entityContext.IsInEditableContext())
			{
				GroupUtil.AddRadioButtonsBool(grp, "Editable", "Yes", "No", false, null, 0).Get(() => entityContext.Editable).Set(new Action<bool>(delegate(bool v)
				{
					entityContext.Editable = v;
				})).DefaultValue(defaultValue);
				return;
			}
			// Enumerable.Range(0, 1) yields one item, so the group offers just "No (inherited)",
			// reads as false and has no setter.
			GroupUtil.AddRadioButtons<bool>(grp, "Editable", from _ in Enumerable.Range(0, 1)
			select false, (bool _) => "No (inherited)", false, null, 0).Get(() => false).DefaultValue(false);
		}

		public override bool OnOKPressed()
		{
			if (!base.OnOKPressed())
			{
				return false;
			}
			// Assigned before the queued regeneration so the view sees the new source.
			base.Element.DataSource = this.dataSource;
			ModelerGui.Instance.GuiThreadExecutor.ExecuteAsync(delegate()
			{
				Zenranix.Modeler.DomainModels.EntityIdentifier entityIdentifier = this.dataSource.EntityId;
				Zenranix.Modeler.DomainModels.IEntity entity = entityIdentifier.Resolve(base.Element);
				// Null when the entity id differs from the one at opening and resolves to an
				// entity; false when it is unchanged or does not resolve.
				bool? hasColumnChanges = ((this.oldEntityId != entityIdentifier) && (entity != null)) ? null : new bool?(false);
				view.GenerateContents(hasColumnChanges);
			});
			return true;
		}

		private readonly Identifier<Zenranix.Modeler.DomainModels.IEntity> oldEntityId;

		private readonly Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource[] dataSources;

		private readonly IDataSourceCopier dataSourceCopier;

		private Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource dataSource;
	}
}
