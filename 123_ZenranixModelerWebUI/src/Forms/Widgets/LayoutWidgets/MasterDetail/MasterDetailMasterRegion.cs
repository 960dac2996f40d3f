/*
 * Master side of a master/detail widget. It keeps undo-aware responsive and tablet weights, both
 * defaulting to 3, and accepts a data grid, list view or template grid as its widget. Check
 * reports a missing widget or any other kind. The weights are written into the parent widget's
 * JSON as responsiveMasterWeight and tabletMasterWeight, and into the SDK object under shorter
 * names.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  [ModelClass("Forms", "MasterDetailMasterRegion")]
  public sealed class MasterDetailMasterRegion : MasterDetailRegion
  {
    /// <summary>
    /// With the detail region's 9, these make up the 12 that MasterDetail.Check expects.
    /// </summary>
    public const int DEFAULT_RESPONSIVE_WEIGHT = 3;
    public const int DEFAULT_TABLET_WEIGHT = 3;
    private readonly UndoAware<int> _responsiveWeight;
    private readonly UndoAware<int> _tabletWeight;

    public override void Check(IProblems problems)
    {
      base.Check(problems);
      if (this.HasValidWidget)
        return;
      problems.LegacyAddError("Master view must contain a data grid, list view or template grid.", new object[0]).At(this);
    }

    public override bool HasValidWidget
    {
      get
      {
        // Returns true for a DataGrid or ListView. Otherwise the result is whether the widget is a
        // TemplateGrid, so an empty region gives false.
        if (!(this.Widget is DataGrid) && !(this.Widget is ListView))
          return this.Widget is TemplateGrid;
        return true;
      }
    }

    public void WriteWidgetProperties(JsonWriter writer, IExportContext context)
    {
      JsonWriterUtil.WriteProperty(writer, "responsiveMasterWeight", this.ResponsiveWeight);
      // These names differ from the detail weight names because both regions write into the same
      // JSON object.
      JsonWriterUtil.WriteProperty(writer, "tabletMasterWeight", this.TabletWeight);
    }

    public MasterDetailMasterRegion(MasterDetail container)
      : base(container)
    {
      // Both weights start at 3, matching the DEFAULT constants.
      this._responsiveWeight = new UndoAware<int>(this, 3);
      this._tabletWeight = new UndoAware<int>(this, 3);
    }

    [ModelProperty("ResponsiveWeight", RetentionType.IncludeInCopy)]
    public int ResponsiveWeight
    {
      get
      {
        return this._responsiveWeight.Value;
      }
      set
      {
        this._responsiveWeight.Value = value;
      }
    }

    [ModelProperty("TabletWeight", RetentionType.IncludeInCopy)]
    public int TabletWeight
    {
      get
      {
        return this._tabletWeight.Value;
      }
      set
      {
        this._tabletWeight.Value = value;
      }
    }

    protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
    {
      base.WriteSdkProperties(typeCache, writer, onlyPublic);
      if (onlyPublic)
        return;
      writer.WritePropertyName("responsiveWeight");
      writer.WriteValue(this.ResponsiveWeight);
      writer.WritePropertyName("tabletWeight");
      writer.WriteValue(this.TabletWeight);
    }

    protected override string GetSdkTypeName()
    {
      return "Pages$MasterDetailMasterRegion";
    }
  }
}
