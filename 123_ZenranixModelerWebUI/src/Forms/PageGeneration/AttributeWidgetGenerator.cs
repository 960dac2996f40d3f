/*
 * Chooses and creates the widget for one attribute path during page generation. GenerateFor sends
 * paths that step through an association to GenerateSelector, which picks a reference or
 * reference-set selector, and plain paths to GenerateInput, which picks by attribute type and by
 * the project's modern-UI setting. AllowedAttributesConfig describes which attributes and
 * associations a member tree may offer. Both generators return null when no widget fits, so
 * callers must check the result.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.CheckBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DatePickers;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextAreas;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
  internal static class AttributeWidgetGenerator
  {
    /// <summary>
    /// A new config is built on each get, so a caller may change it without affecting others. The
    /// top level allows Reference and ReferenceSet associations plus Boolean attributes; the config
    /// for associated members lists the same types without BooleanAttributeType.
    /// </summary>
    public static MemberTreeConfig AllowedAttributesConfig
    {
      get
      {
        var config = new MemberTreeConfig
                       {
                         IncludeAttributes = true,
                         AllowedAssociationTypes = AllowedAssociationType.Reference | AllowedAssociationType.ReferenceSet,
                         AllowedAttributeTypes = new[] {
                           typeof (AutoNumberAttributeType),
                           typeof (CurrencyAttributeType),
                           typeof (DateTimeAttributeType),
                           typeof (EnumerationAttributeType),
                           typeof (FloatAttributeType),
                           typeof (IntegerAttributeType),
                           typeof (LongAttributeType),
                           typeof (StringAttributeType),
                           typeof (DecimalAttributeType)
                         }.Append(typeof (BooleanAttributeType)),
                       };
        config.AssociatedConfig = new MemberTreeConfig
                                    {
                                      IncludeAttributes = true,
                                      AllowedAttributeTypes = new[] {
                           typeof (AutoNumberAttributeType),
                           typeof (CurrencyAttributeType),
                           typeof (DateTimeAttributeType),
                           typeof (EnumerationAttributeType),
                           typeof (FloatAttributeType),
                           typeof (IntegerAttributeType),
                           typeof (LongAttributeType),
                           typeof (StringAttributeType),
                           typeof (DecimalAttributeType)
                         },
                                    };
        return config;
      }
    }

    public static AttributeWidget GenerateFor(AttributePath attributePath, IWidgetContainer container)
    {
      return attributePath.HasSteps ? GenerateSelector(attributePath, container) : GenerateInput(attributePath, container);
    }

    private static AttributeWidget GenerateInput(AttributePath attributePath, IWidgetContainer container)
    {
      // Read once per call; it decides both the enumeration branch and the boolean branch below.
      bool useModernUI = container.GetProject().Settings.GetWebUIPart().UseModernUI;
      var attribute = attributePath.AttributeId.ApplyResolve(container);
      if (attribute.Type is EnumerationAttributeType)
      {
        // Under the modern UI an enumeration with fewer than six values gets a radio button group:
        // five values give radio buttons, six give a drop-down; without the modern UI it is always
        // a drop-down.
        if (useModernUI && ((EnumerationAttributeType) attribute.Type).GetEnumerationValues().Count() < 6)
          return new RadioButtonGroup(container, true) {AttributePath = attributePath};
        return new DropDown(container) {AttributePath = attributePath};
      }
      if (attribute.Type is BooleanAttributeType)
      {
        // Booleans become a check box in the older UI and a radio button group in the modern one.
        if (!useModernUI)
          return new CheckBox(container) {AttributePath = attributePath};
        else
          return new RadioButtonGroup(container, true) {AttributePath = attributePath};
      }
      // Auto-number attributes are tested before the general numeric case and get a text box whose
      // Editable is set to Never.
      if (attribute.Type is AutoNumberAttributeType)
      {
        return new TextBox(container) {AttributePath = attributePath, Editable = Forms.ConditionSettings.EditableEnum.Never};
      }
      if (attribute.Type is NumericAttributeTypeBase)
      {
        return new TextBox(container) {AttributePath = attributePath};
      }
      if (attribute.Type is StringAttributeType)
      {
        if (((StringAttributeType) attribute.Type).HasUnlimitedLength)
        {
          // use text area for string attribute with unlimited length
          return new TextArea(container) { AttributePath = attributePath };
        }
        else
        {
          // Strings with a limited length use a single-line text box.
          return new TextBox(container) { AttributePath = attributePath };
        }
      }
      if (attribute.Type is DateTimeAttributeType)
      {
        return new DatePicker(container) {AttributePath = attributePath};
      }
      // Types matched by none of the checks above yield null.
      return null;
    }

    private static SelectorBase GenerateSelector(AttributePath attributePath, IWidgetContainer container)
    {
       // The association comes from the path's steps via SingleOrDefaultSafe and is resolved
       // against the container; if that yields null, or the association is neither Reference nor
       // ReferenceSet, no selector is made and null is returned.
       var association = EnumerableUtil.SingleOrDefaultSafe(attributePath.Steps)
                                             .Apply(step => step.AssociationId.Resolve(container));
      if (association != null)
      {
        if (association.Type == AssociationType.Reference)
        {
          return new ReferenceSelector(container) { AttributePath = attributePath };
        }
        if (association.Type == AssociationType.ReferenceSet)
        {
          return new InputReferenceSetSelector(container) { AttributePath = attributePath };
        }
      }
      return null;
    }
  }
}
