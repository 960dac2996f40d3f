/*
 * A persisted layout widget that stacks child widgets vertically in an undo-aware list and checks,
 * writes and exports each child in list order. When removing or replacing a child leaves exactly
 * one widget, the flow replaces itself in its container with that widget. SDK output lists the
 * children under "widgets" only when the output is not limited to public properties.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows
{
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.Storage;
  using Zenranix.Modeler.Utility;
  using System;
  using System.Collections.Generic;
  using Zenranix.Modeler.WebUI.Forms.Elements;
  using Zenranix.Modeler.WebUI.Forms.Exporter;
  using Zenranix.Modeler.Utility.Collections;
  using Zenranix.Modeler.WebUI.Forms.Common;
  using System.Linq;
  using Zenranix.Modeler.WebUI.PluginWidgets;
  using Zenranix.Modeler.WebUI.PluginWidgets.Export;
  using Newtonsoft.Json;
  using System.Diagnostics.CodeAnalysis;
  using Zenranix.Modeler.Storage.Caches;


  [ModelClass("Forms", "VerticalFlow")]
  public sealed class VerticalFlow : Widget, IWidgetContainer, IExportAsNativeWidget
  {
    #region Persistent properties
    /// <summary>
    /// The list is created with this flow as its owner, and the Widgets property exposes this same
    /// list rather than a copy.
    /// </summary>
    readonly UndoAwareList<Widget> widgets;

    public VerticalFlow(IWidgetContainer container)
      : base(container)
    {
      widgets = new UndoAwareList<Widget>(this);
    }

    [ModelProperty("Widgets", RetentionType.Embedded)]
		public IList<Widget> Widgets => widgets;
		#endregion

    protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
    {
      base.WriteSdkProperties(typeCache, writer, onlyPublic);
      // When only public properties are written, the child list is left out entirely and only the
      // base properties appear.
      if (onlyPublic)
      {
        return;
      }
      writer.WritePropertyName("widgets");
      writer.WriteStartArray();
      foreach (var item in this.Widgets)
      {
        item.WriteSdkObject(typeCache, writer, onlyPublic);
      }
      writer.WriteEndArray();
    }

    protected override string GetSdkTypeName()
    {
      return "Pages$VerticalFlow";
    }

    #region Overrides

    public override bool HasTabIndex
    {
      get { return false; }
    }

    public override string GetHelpPageName()
    {
      return "Vertical+Flow";
    }

    public override bool IsLayoutWidget
    {
      get { return true; }
    }

    public override void Check(IProblems problems)
    {
      base.Check(problems);

      // Problems are collected from the flow itself first, then from each child in order.
      foreach (var widget in widgets)
      {
        widget.Check(problems);
      }
    }

    #endregion

    #region IWidgetContainer Members

    public void InsertWidget(int index, Widget widget, bool fix = true)
    {
      ElementUtil.InsertChild(this, widgets, index, widget, fix);
    }

    public void RemoveChild(IFormsElement child)
    {
      // Collapsing is tried only when the child was actually in the list; an unknown child leaves
      // the flow unchanged.
      if (widgets.Remove((Widget)child))
      {
        EliminateMeIfPossible();
      }
    }

    void EliminateMeIfPossible()
    {
      // With exactly one widget left, the flow is replaced by that widget. With zero, two or more
      // it stays: removing one of three children leaves a flow of two.
      if (widgets.Count == 1)
      {
        //Simplify this stuff: a VerticalFlow with <2 widgets is not needed. 
        ElementUtil.ReplaceBy(this, widgets[0]);
      }
    }

    /// <summary>
    /// The container's form of the call: one widget takes the child's place.
    /// </summary>
    public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
    {
        // Single throws unless replacements holds exactly one widget, and the fix argument is not
        // passed on.
        ReplaceChild(child, replacements.Single());
    }

    public void ReplaceChild(IWidget child, IWidget replacement)
    {
      // A child that is not in this flow is ignored. Otherwise the replacement goes in at the same
      // index, so the order is kept, and the flow may then collapse.
      var index = widgets.IndexOf((Widget)child);
      if (index < 0)
      {
        return;
      }
      widgets.Remove((Widget)child);
      ElementUtil.InsertChild(this, widgets, index, (Widget)replacement);

      EliminateMeIfPossible();
    }
    #endregion

    #region IFormsElement Members

    /// <summary>
    /// No markup is written for the flow itself; its children are written one after another.
    /// </summary>
    public override void WriteWidget(IFormWriter formWriter, IExportContext context)
    {
      foreach (var widget in widgets)
      {
        widget.WriteWidget(formWriter, context);
      }
    }

    #endregion

    public void AddWidget(Widget widget, bool fix = true)
    {
      // Appending is an insert at the current count, so the new widget goes last.
      InsertWidget(this.Widgets.Count, widget, fix);
    }

    /// <summary>
    /// Every child must implement IExportAsNativeWidget, or the cast throws; the results are
    /// flattened in child order. The children are exported with this flow as their container.
    /// </summary>
    public IEnumerable<PluginWidget> CreateNativeWidget(IExportContext context, IWidgetContainer container)
    {
      return this.Widgets.Cast<IExportAsNativeWidget>().SelectMany(w => w.CreateNativeWidget(context, this));
    }
  }
}
