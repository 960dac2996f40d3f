/*
 * A layout widget that holds one master region and one detail region, each with a single child
 * widget. Check runs each region's own check and requires both the responsive and the tablet
 * weights to add up to 12. When both regions hold valid widgets, it also requires the detail data
 * view to listen to the master widget by name. Export writes both regions' weights, plus the
 * detail title, into the client widget's JSON, and renders each region's widget inside a div
 * template named master or detail. SDK output includes the two regions only when onlyPublic is
 * false.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Newtonsoft.Json;
using System;
using System.Xml;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  [ModelClass("Forms", "MasterDetail")]
  public sealed class MasterDetail : Widget, IFormsElementContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IWriteTemplates
  {
    /// <summary>
    /// The constructor fills both fields and the property setters refuse null, so the rest of this
    /// class reads the regions without null checks.
    /// </summary>
    private MasterDetailMasterRegion master;
    private MasterDetailDetailRegion detail;

    public override void Check(IProblems problems)
    {
      base.Check(problems);
      this.Master.Check(problems);
      this.Detail.Check(problems);
      // The defaults 3 and 9 sum to 12. Changing one side alone, for example to master 4 and
      // detail 9, gives a sum of 13 and reports this error.
      if (this.Master.ResponsiveWeight + this.Detail.ResponsiveWeight != 12)
        problems.LegacyAddError("Master responsive weight and detail responsive weight must add up to 12.", new object[0]).At(this);
      if (this.Master.TabletWeight + this.Detail.TabletWeight != 12)
        problems.LegacyAddError("Master tablet weight and detail tablet weight must add up to 12.", new object[0]).At(this);
      // The listening check needs a DataView in the detail region and a grid or list view in the
      // master. If either is missing, the region checks above have already reported it.
      if (!this.Master.HasValidWidget || !this.Detail.HasValidWidget)
        return;
      // The cast holds because Detail.HasValidWidget means the widget is a DataView. The as-cast
      // yields null for any data source that is not a ListenTargetSource, which the next line
      // reports.
      ListenTargetSource listenTargetSource = ((DataView) this.Detail.Widget).DataSource as ListenTargetSource;
      // The link is matched by widget name, so renaming the master widget without updating the
      // listen target raises this error on the detail widget.
      if (listenTargetSource == null || listenTargetSource.ListenTarget != this.Master.Widget.Name)
        problems.LegacyAddError("{0} must listen to {1}.", new object[2]{ Description.TypeAndName(this.Detail.Widget, false, true), Description.TypeAndName(this.Master.Widget, false, true) }).At(this.Detail.Widget);
    }

    public override bool IsLayoutWidget
    {
      get
      {
        return true;
      }
    }

    protected override string GetClientWidgetType()
    {
      return "mxui.widget.MasterDetail";
    }

    public override bool HasTabIndex
    {
      get
      {
        return false;
      }
    }

    protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
    {
      // The master weights go first, then the detail weights and title, all into the same JSON
      // object of the client widget.
      this.Master.WriteWidgetProperties(writer, context);
      this.Detail.WriteWidgetProperties(writer, context);
    }

    [ModelProperty("Master", RetentionType.IncludeInCopy)]
    public MasterDetailMasterRegion Master
    {
      get
      {
        return this.master;
      }
      set
      {
        // Null is refused here, and the new region's Container is pointed back at this widget so
        // that it belongs to this MasterDetail.
        if (value == null)
          throw new ArgumentNullException(nameof (value));
        this.master = value;
        value.Container = this;
      }
    }

    [ModelProperty("Detail", RetentionType.IncludeInCopy)]
    public MasterDetailDetailRegion Detail
    {
      get
      {
        return this.detail;
      }
      set
      {
        if (value == null)
          throw new ArgumentNullException(nameof (value));
        this.detail = value;
        value.Container = this;
      }
    }

    public void WriteTemplates(FormWriter formWriter, IWebExportContext context)
    {
      // Each region is rendered through a callback into a template named master or detail.
      formWriter.WriteTemplate(context, this, "master", () => MasterDetail.ExportMasterDetailRegion(formWriter, context, this.Master));
      formWriter.WriteTemplate(context, this, "detail", () => MasterDetail.ExportMasterDetailRegion(formWriter, context, this.Detail));
    }

    public void RemoveChild(IFormsElement child)
    {
      this.Master.RemoveChild(child);
      this.Detail.RemoveChild(child);
    }

    private static void ExportMasterDetailRegion(FormWriter formWriter, IExportContext context, MasterDetailRegion region)
    {
      XmlTextWriter writer = formWriter.Writer;
      writer.WriteStartElement("div");
      // Class and style pass through StringUtil.Minify before being written as div attributes, and
      // style is also trimmed.
      XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "class", StringUtil.Minify(region.Class));
      XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "style", StringUtil.Minify(region.Style).Trim());
      region.Widget.WriteWidget(formWriter, context);
      writer.WriteEndElement();
    }

    public MasterDetail(IWidgetContainer container)
      : base(container)
    {
      // Both regions are created with this widget as their container, so a new MasterDetail starts
      // with weights 3 and 9 and no child widgets.
      this.master = new MasterDetailMasterRegion(this);
      this.detail = new MasterDetailDetailRegion(this);
    }

    protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
    {
      base.WriteSdkProperties(typeCache, writer, onlyPublic);
      // The public SDK view stops after the base properties. Only the full view nests both regions
      // as objects.
      if (onlyPublic)
        return;
      writer.WritePropertyName("master");
      this.Master.WriteSdkObject(typeCache, writer, onlyPublic);
      writer.WritePropertyName("detail");
      this.Detail.WriteSdkObject(typeCache, writer, onlyPublic);
    }

    protected override string GetSdkTypeName()
    {
      return "Pages$MasterDetail";
    }
  }
}
