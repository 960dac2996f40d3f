/*
 * Shared base for the two regions of a MasterDetail. Each region holds one undo-aware widget slot
 * plus class, style and an owned Appearance. Any path that assigns Widget, whether removal,
 * replacement or the designer, goes through the same setter, which stores the widget, links its
 * container and then calls the PostSetWidget hook. Subclasses decide through HasValidWidget which
 * widgets they accept. The base Check only checks the widget itself when one is present.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Newtonsoft.Json;
using System;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  [ModelClass("Forms", "MasterDetailRegion")]
  public abstract class MasterDetailRegion : DocumentObject<MasterDetail>, IWidgetContainer, IFormsElementContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IFormsElement, IThemable
  {
    public const string DEFAULT_CLASS = "";
    public const string DEFAULT_STYLE = "";
    private readonly UndoAware<Widget> _widget;
    private readonly UndoAware<string> _class;
    private readonly UndoAware<string> _style;
    private readonly UndoAware<Appearance> _appearance;

    /// <summary>
    /// The setter passes the value through MaybeWidget.SetWidget into WidgetStorage and then calls
    /// PostSetWidget. That hook is how the detail region wires a newly placed data view to the
    /// master.
    /// </summary>
    public Widget Widget
    {
      get
      {
        return this.WidgetStorage;
      }
      set
      {
        MaybeWidget.SetWidget(value, w => this.WidgetStorage = w);
        this.PostSetWidget();
      }
    }

    /// <summary>
    /// MasterDetail.Check compares the two regions' widgets only when both regions report true
    /// here.
    /// </summary>
    public abstract bool HasValidWidget { get; }

    IFormsElementContainer IFormsElement.Container
    {
      get
      {
        return this.Container;
      }
      set
      {
        // The cast throws if the container assigned through this interface is not a MasterDetail.
        this.Container = (MasterDetail) value;
      }
    }

    public virtual void Check(IProblems problems)
    {
      // An empty region is not an error at this level; each subclass reports it through
      // HasValidWidget.
      if (this.Widget == null)
        return;
      this.Widget.Check(problems);
    }

    public void RemoveChild(IFormsElement child)
    {
      // Because a region holds only one widget, removal simply clears the slot through the Widget
      // setter.
      this.Widget = null;
    }

    /// <summary>
    /// The container's form of the call: one widget takes the child's place.
    /// </summary>
    public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
    {
        // Enumerable.Single throws unless replacements holds exactly one widget.
        ReplaceChild(child, replacements.Single());
    }

    public void ReplaceChild(IWidget child, IWidget replacement)
    {
      // The cast throws for an IWidget that is not a Widget. Going through Widget runs
      // PostSetWidget like any other change.
      this.Widget = (Widget) replacement;
    }

    /// <summary>
    /// Stored under the model name Widget. The public Widget property reads and writes through this
    /// one.
    /// </summary>
    [ModelProperty("Widget", RetentionType.IncludeInCopy)]
    private Widget WidgetStorage
    {
      get
      {
        return this._widget.Value;
      }
      set
      {
        this._widget.Value = value;
        Widget widget = value;
        // Assigning null clears the slot without setting any container link.
        if (widget == null)
          return;
        widget.Container = this;
      }
    }

    [ModelProperty("Class", RetentionType.IncludeInCopy)]
    public string Class
    {
      get
      {
        return this._class.Value;
      }
      set
      {
        this._class.Value = value;
      }
    }

    [ModelProperty("Style", RetentionType.IncludeInCopy)]
    public string Style
    {
      get
      {
        return this._style.Value;
      }
      set
      {
        this._style.Value = value;
      }
    }

    protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
    {
      base.WriteSdkProperties(typeCache, writer, onlyPublic);
      if (onlyPublic)
        return;
      writer.WritePropertyName("widget");
      // An empty region is written as JSON null.
      if (this.WidgetStorage == null)
        writer.WriteNull();
      else
        this.WidgetStorage.WriteSdkObject(typeCache, writer, onlyPublic);
      writer.WritePropertyName("class");
      writer.WriteValue(this.Class);
      writer.WritePropertyName("style");
      writer.WriteValue(this.Style);
    }

    protected MasterDetailRegion(MasterDetail container)
      : base(container)
    {
      this._widget = new UndoAware<Widget>(this, null);
      this._class = new UndoAware<string>(this, "");
      this._style = new UndoAware<string>(this, "");
      // The appearance slot starts as null and is then filled through the property, so that the
      // new Appearance gets this region as its Container.
      this._appearance = new UndoAware<Appearance>(this, null);
      this.Appearance = new Appearance(this);
    }

    [ModelProperty("Appearance", RetentionType.Owned)]
    public Appearance Appearance
    {
      get
      {
        return this._appearance.Value;
      }
      set
      {
        this._appearance.Value = value;
        if (value != null)
          value.Container = this;
      }
    }

    /// <summary>
    /// Hook called after every widget change; it does nothing at this level.
    /// </summary>
    protected virtual void PostSetWidget()
    {
    }
  }
}
