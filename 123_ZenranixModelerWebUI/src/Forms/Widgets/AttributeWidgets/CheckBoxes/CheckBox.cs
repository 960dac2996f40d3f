/*
 * Defines the check box input widget for pages, which can be bound only to boolean attributes. Its
 * overrides supply the fixed strings the widget framework asks for: the prefix for generated
 * names, the help page name and the client-side widget type.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.CheckBoxes
{
  [ModelClass("Forms", "CheckBox")]
  public class CheckBox : InputWidget
  {
    /// <summary>
    /// A single list shared by every check box and returned unchanged from GetAllowedTypes.
    /// </summary>
    private readonly static List<Type> allowedTypes = new List<Type>
    {
      typeof(BooleanAttributeType)
    };

    public CheckBox(IWidgetContainer container)
      : base(container)
    {
    }

    public override string GetNamePrefix()
    {
      return "checkBox";
    }

    protected override IEnumerable<Type> GetAllowedTypes()
    {
      return allowedTypes;
    }

    public override string GetHelpPageName()
    {
      return "Check+Box";
    }

    protected override string GetClientWidgetType()
    {
      return @"mxui.widget.BoolSelect";
    }
  }
}
