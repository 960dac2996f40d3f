/*
 * Provides a database data source for custom widgets and adds a sort-order editor after the
 * inherited controls, with a text box that shows the current sort bar and a button that edits it
 * in a transaction.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database
{
  [UIName("Database")]
  [ModelClass("CustomWidgets", "CustomWidgetDatabaseSource", SdkName = "CustomWidgets$CustomWidgetDatabaseSource")]
  public sealed class CustomWidgetDatabaseSource : DatabaseSourceBase
  {
    public CustomWidgetDatabaseSource(IDataSourceContainer container, EntityRef entityRef)
      : base(container, entityRef)
    {
    }

    [UsedImplicitly]
    private CustomWidgetDatabaseSource(IDataSourceContainer container)
      : this(container, null)
    {
    }

    public override void CollectControls(UIFramework.IGroup grp)
    {
      // The base controls are collected first, so the sort-order row appears after them.
      base.CollectControls(grp);
      grp.AddTextBoxAndButton("Sort order", "Edit...", delegate
      {
        // The text box gets its value from SortBar.ToString().
        FormSpecUtil.ShowDialogInTransaction(new WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars.GridSortBarForm(SortBar), this, "Edit sort order");
      }, true, false)
      .Get(() => SortBar.ToString());
    }
  }
}
