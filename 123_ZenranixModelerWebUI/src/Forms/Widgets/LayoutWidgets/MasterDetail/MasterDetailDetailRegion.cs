/*
 * Detail side of a master/detail widget. It holds undo-aware responsive and tablet weights, both
 * defaulting to 9, and a translatable title. Only a data view counts as a valid widget. When a
 * data view without an entity is placed here and the master is valid, the data view is set to
 * listen to the master widget. If the master also has an entity, content and a footer are
 * generated for that entity. The weights and the title in the export language go into the parent
 * widget's JSON, and the full values go into the SDK object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Newtonsoft.Json;
using System;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  [ModelClass("Forms", "MasterDetailDetailRegion")]
  public sealed class MasterDetailDetailRegion : MasterDetailRegion, IHasTexts
  {
    /// <summary>
    /// Paired with the master's 3, these defaults make up the 12 that MasterDetail.Check requires.
    /// </summary>
    public const int DEFAULT_RESPONSIVE_WEIGHT = 9;
    public const int DEFAULT_TABLET_WEIGHT = 9;
    private readonly UndoAware<int> _responsiveWeight;
    private readonly UndoAware<int> _tabletWeight;
    private readonly UndoAware<Text> _titleText;

    /// <summary>
    /// Reads and writes TitleText.CurrentText; this is what the title box in DetailForm edits.
    /// </summary>
    public string DetailTitle
    {
      get
      {
        return this.TitleText.CurrentText;
      }
      set
      {
        this.TitleText.CurrentText = value;
      }
    }

    /// <summary>
    /// Runs after every Widget assignment, including clearing it, because the base Widget setter
    /// always calls this hook.
    /// </summary>
    protected override void PostSetWidget()
    {
      base.PostSetWidget();
      DataView dataView = this.Widget as DataView;
      // The widget is left alone unless it is a DataView whose data source has no entity and the
      // master holds a data grid, list view or template grid. A data view that already has an
      // entity keeps its source.
      if (dataView == null || !(dataView.DataSource.Entity == null) || !this.Container.Master.HasValidWidget)
        return;
      EntityWidget entityWidget = (EntityWidget) this.Container.Master.Widget;
      // Recorded as its own undo step. The new source listens to the master widget by its current
      // name, which is the link MasterDetail.Check verifies.
      UndoManager.Do(this, "set data source", () => dataView.DataSource = new ListenTargetSource(entityWidget, entityWidget.Name));
      // Without a master entity, the data view is left listening but without generated content.
      if (entityWidget.Entity == null)
        return;
      // Content and footer are generated together in one undo step, separate from the data source
      // change.
      UndoManager.Do(this, "generate content", () =>
      {
        DataViewGenerator.GenerateContentOf(dataView, entityWidget.Entity);
        DataViewGenerator.GenerateFooter(dataView);
      });
    }

    public override void Check(IProblems problems)
    {
      base.Check(problems);
      if (this.HasValidWidget)
        return;
      // Covers both an empty detail region and one holding any widget other than a data view.
      problems.LegacyAddError("Detail view must contain a listening data view.", new object[0]).At(this);
    }

    public override bool HasValidWidget
    {
      get
      {
        return this.Widget is DataView;
      }
    }

    public void WriteWidgetProperties(JsonWriter writer, IExportContext context)
    {
      JsonWriterUtil.WriteProperty(writer, "responsiveDetailWeight", this.ResponsiveWeight);
      JsonWriterUtil.WriteProperty(writer, "tabletDetailWeight", this.TabletWeight);
      // The title is exported in the export context's language, while the SDK output writes the
      // whole Text object.
      JsonWriterUtil.WriteProperty(writer, "detailTitle", this.TitleText.Get(context.LanguageCode));
    }

    public MasterDetailDetailRegion(MasterDetail container)
      : base(container)
    {
      // Both weights start at 9, matching the DEFAULT constants.
      this._responsiveWeight = new UndoAware<int>(this, 9);
      this._tabletWeight = new UndoAware<int>(this, 9);
      // The initial Text is created with this region as its owner.
      this._titleText = new UndoAware<Text>(this, new Text(this));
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

    [ModelProperty("Title", RetentionType.IncludeInCopy)]
    public Text TitleText
    {
      get
      {
        return this._titleText.Value;
      }
      set
      {
        if (value == null)
          throw new ArgumentNullException(nameof (value));
        // Setting Container makes the new Text belong to this region.
        this._titleText.Value = value;
        value.Container = this;
      }
    }

    public void CollectTexts(TextOccurrences occurrences)
    {
      if (this.TitleText == null)
        return;
      occurrences.AddOccurrence(this, this.TitleText);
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
      writer.WritePropertyName("title");
      this.TitleText.WriteSdkObject(typeCache, writer, onlyPublic);
    }

    protected override string GetSdkTypeName()
    {
      return "Pages$MasterDetailDetailRegion";
    }
  }
}
