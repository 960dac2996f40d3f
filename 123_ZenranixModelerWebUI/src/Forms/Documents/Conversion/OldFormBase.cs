/*
 * Keeps the stored shape of older form documents readable. Each class is registered under a
 * "Forms" model name with Java model class generation turned off, and each property carries the
 * ModelProperty key its saved value is read under. OldFormBase holds what both kinds of form
 * share: top-level widgets, allowed module roles, canvas width, title and a class string.
 * OldDesktopForm adds popup size and resizability. OldMobileForm adds a heading with left and
 * right buttons, and a footer with a type and one widget. The heading and footer are document
 * objects owned by their mobile form, and they implement IWidgetContainer just as the base form
 * does.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Conversion
{
  /// <summary>
  /// This class is here to make it possible to read old form documents.
  /// It shouldn't be used anywhere else.
  /// </summary>
  [ModelClass("Forms", "OldFormBase", DoNotGenerateJavaModelClass = true)]
  public abstract class OldFormBase : NamedDocument, IWidgetContainer
  {
    /// <summary>
    /// The lists start empty and Class starts as an empty string, so a new form never exposes null
    /// for them.
    /// </summary>
    protected OldFormBase(FolderBase container, string name)
      : base(container, name)
    {
      Toplevels = new List<Widget>();
      AllowedModuleRoleIds = new List<ModuleRoleIdentifier>();
      Class = "";
    }

    /// <summary>
    /// Widgets at the top level of the form. The setter is private, so callers change the list's
    /// contents rather than replacing the list. This is the only property in the class marked
    /// Mergeable.
    /// </summary>
    [ModelProperty("Toplevels", RetentionType.AlwaysSave, Mergeable = true)]
    public List<Widget> Toplevels { get; private set; }

    /// <summary>
    /// Identifiers of module roles, stored under the key "AllowedModuleRoles" rather than under the
    /// property's own name.
    /// </summary>
    [ModelProperty("AllowedModuleRoles", RetentionType.AlwaysSave)]
    public List<ModuleRoleIdentifier> AllowedModuleRoleIds { get; private set; }

    /// <summary>
    /// Saves the width of the canvas.
    /// </summary>
    [ModelProperty("CanvasWidth", RetentionType.AlwaysSave)]
    public int CanvasWidth { get; set; }

    /// <summary>
    /// Saved under the key "Title", so the stored name and the C# name differ.
    /// </summary>
    [ModelProperty("Title", RetentionType.AlwaysSave)]
    public Text TitleText { get; set; }

    [ModelProperty("Class", RetentionType.AlwaysSave)]
    public string Class { get; set; }

    #region IWidgetContainer Members

    public void RemoveChild(IFormsElement child)
    {
    }

    /// <summary>
    /// Passes the one replacement to the two-argument overload. Enumerable.Single throws unless the
    /// sequence holds exactly one widget, so passing none or several fails here.
    /// </summary>
    public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
    {
        ReplaceChild(child, replacements.Single());
    }

    public void ReplaceChild(IWidget child, IWidget replacement)
    {
    }

    #endregion
  }

  /// <summary>
  /// Registered under the model name "Form", so stored desktop forms map to this class. The
  /// constructor passes an empty name to the base.
  /// </summary>
  [ModelClass("Forms", "Form", DoNotGenerateJavaModelClass = true)]
  class OldDesktopForm : OldFormBase
  {
    [UsedImplicitly]
    protected OldDesktopForm(FolderBase container)
      : base(container, "")
    {
    }

    /// <summary>
    /// Saves the width defined for a popup.
    /// </summary>
    [ModelProperty("PopupWidth", RetentionType.AlwaysSave)]
    public int PopupWidth { get; set; }

    /// <summary>
    /// Saves the height defined for a popup.
    /// </summary>
    [ModelProperty("PopupHeight", RetentionType.AlwaysSave)]
    public int PopupHeight { get; set; }

    /// <summary>
    /// Saves if the popup is resizable.
    /// </summary>
    [ModelProperty("PopupResizable", RetentionType.AlwaysSave)]
    public bool PopupResizable { get; set; }
  }

  /// <summary>
  /// Mobile variant registered as "MobileForm". Its heading is stored under the key
  /// "MobileMenuBar".
  /// </summary>
  [ModelClass("Forms", "MobileForm", DoNotGenerateJavaModelClass = true)]
  public class OldMobileForm : OldFormBase
  {
    [UsedImplicitly]
    protected OldMobileForm(FolderBase container)
      : base(container, "")
    {
    }

    [ModelProperty("MobileMenuBar", RetentionType.AlwaysSave)]
    public OldMobileHeading Heading { get; set; }

    [ModelProperty("Footer", RetentionType.AlwaysSave)]
    public OldMobileFooter Footer { get; set; }
  }

  /// <summary>
  /// Footer of a mobile form, owned by its OldMobileForm, holding the footer type and a single
  /// widget.
  /// </summary>
  [ModelClass("Forms", "MobileFooter")]
  public class OldMobileFooter : DocumentObject<OldMobileForm>, IWidgetContainer
  {
    [UsedImplicitly]
    public OldMobileFooter(OldMobileForm container)
      : base(container)
    {
    }

    [ModelProperty("Type", RetentionType.AlwaysSave)]
    public MobileFooterType Type { get; set; }

    [ModelProperty("Widget", RetentionType.AlwaysSave)]
    public Widget Widget { get; set; }

    #region IWidgetContainer Members

    public void RemoveChild(IFormsElement child)
    {
    }

    public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
    {
        // Same rule as the base form: exactly one replacement is accepted, and anything else makes
        // Single throw.
        ReplaceChild(child, replacements.Single());
    }

    public void ReplaceChild(IWidget child, IWidget replacement)
    {
    }

    #endregion
  }

  /// <summary>
  /// Registered as "MobileMenuBar", the same key OldMobileForm uses for its Heading property. Holds
  /// the left and right buttons.
  /// </summary>
  [ModelClass("Forms", "MobileMenuBar")]
  public class OldMobileHeading : DocumentObject<OldMobileForm>, IWidgetContainer
  {
    [UsedImplicitly]
    public OldMobileHeading(OldMobileForm container)
      : base(container)
    {
    }

    [ModelProperty("LeftButton", RetentionType.AlwaysSave)]
    public Button LeftButton { get; set; }

    [ModelProperty("RightButton", RetentionType.AlwaysSave)]
    public Button RightButton { get; set; }

    #region IWidgetContainer Members

    public void RemoveChild(IFormsElement child)
    {
    }

    public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
    {
        // Exactly one replacement is expected here, as in the other containers in this file.
        ReplaceChild(child, replacements.Single());
    }

    public void ReplaceChild(IWidget child, IWidget replacement)
    {
    }

    #endregion
  }
}
