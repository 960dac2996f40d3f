/*
 * Fluent extension methods that fill an IGroup with form element specs. Each Add method builds a
 * spec, often a property spec paired with an edit controller, appends it to the group's Elements
 * list and returns it, or a TypedControlSpec around it, so the caller can chain getters, setters,
 * targets, widths or validation. Most of them first check their string and delegate arguments
 * through Validate. Elements keep the order of the Add calls. A private type converter turns check
 * box values into Yes or No.
 */
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Specs;
using Zenranix.Modeler.Utility.UIFramework.Specs.ControlSpecs.EditControllers;
using Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.Forms
{
  public static class GroupBaseUtil
  {
    public static IGroup SetChildrenEditable(this IGroup groupBase, bool editable)
    {
      // Every focusable child reached under Target.Both gets the same flag; the group is returned
      // so further calls can chain.
      groupBase.ForEach<IHasFocusControl>(Target.Both, (Action<IHasFocusControl>) (cs => cs.Editable = editable));
      return groupBase;
    }

    private static EditControllerPropertySpec<T> NewPropertySpec<T>(string name, EditController<T> controller)
    {
      return new EditControllerPropertySpec<T>(name, controller);
    }

    private static ChoicePropertySpec<T> NewChoicePropertySpec<T>(string name, ChoiceEditController<T> editController, IEnumerable<T> allowedValues, Func<T, string> getCaption, bool allowTyping)
    {
      return new ChoicePropertySpec<T>(name, editController, allowedValues, getCaption, allowTyping);
    }

    public static GroupBoxSpec AddGroupBox(this IGroup groupBase, string caption)
    {
      Validate.ArgumentNotNull((object) caption, "caption");
      GroupBoxSpec groupBoxSpec = new GroupBoxSpec(caption);
      groupBase.Elements.Add((FormElement) groupBoxSpec);
      return groupBoxSpec;
    }

    public static SplitContainerSpec AddSplitContainer(this IGroup groupBase)
    {
      SplitContainerSpec splitContainerSpec = new SplitContainerSpec();
      groupBase.Elements.Add((FormElement) splitContainerSpec);
      return splitContainerSpec;
    }

    /// <summary>
    /// Used by the text box helpers: appends the spec and returns it with its own type instead of
    /// wrapping it in a TypedControlSpec.
    /// </summary>
    private static T AddSpec<T>(this IGroup groupBase, T control) where T : FormElement
    {
      groupBase.Elements.Add((FormElement) control);
      return control;
    }

    public static TypedControlSpec<T> AddControlSpec<T>(this IGroup groupBase, PropertySpec<T> control)
    {
      // The raw property spec is what joins the group; the TypedControlSpec returned is a fresh
      // wrapper around it, used for chained configuration.
      groupBase.Elements.Add((FormElement) control);
      return new TypedControlSpec<T>(control);
    }

    public static TypedControlSpec<string> AddTextBoxAndButton(this IGroup groupBase, string name, string buttonCaption, Action buttonAction, bool isButtonEnabled = true)
    {
      Validate.StringArgument(name, "name");
      Validate.StringArgument(buttonCaption, "buttonCaption");
      Validate.ArgumentNotNull((object) buttonAction, "buttonAction");
      return groupBase.AddControlSpec<string>((PropertySpec<string>) new TextBoxAndButtonSpec(name, buttonCaption, buttonAction, isButtonEnabled));
    }

    public static TypedControlSpec<T> AddPropertyGridControl<T>(this IGroup groupBase, string name)
    {
      Validate.StringArgument(name, "name");
      // No edit controller is passed, and the spec is targeted at the property grid rather than
      // the form.
      return groupBase.AddControlSpec<T>((PropertySpec<T>) GroupBaseUtil.NewPropertySpec<T>(name, (EditController<T>) null)).Target(Target.PropertyGrid);
    }

    public static TypedControlSpec<T> AddFormControl<T>(this IGroup groupBase, string name, NormalEditController<T> editController)
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) editController, "editController");
      // The same construction as AddPropertyGridControl, but with a real controller and targeted
      // at the form.
      return groupBase.AddControlSpec<T>((PropertySpec<T>) GroupBaseUtil.NewPropertySpec<T>(name, (EditController<T>) editController)).Target(Target.Form);
    }

    public static TypedControlSpec<string> AddTextBoxAndButtonSelector(this IGroup groupBase, string name, Action buttonAction)
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) buttonAction, "buttonAction");
      // Built on AddSelector: selecting runs buttonAction and returns a constant Option, and the
      // empty setter discards whatever value is assigned back.
      return groupBase.AddSelector<string>(name, (Func<string, Option<string>>) (str =>
      {
        buttonAction();
        return new Option<string>("");
      })).Set((Action<string>) (v => {}));
    }

    public static TypedControlSpec<T> AddChoiceControl<T>(this IGroup groupBase, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption, ChoiceEditController<T> editController)
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) allowedValues, "allowedValues");
      Validate.ArgumentNotNull((object) getCaption, "getCaption");
      Validate.ArgumentNotNull((object) editController, "editController");
      // Like AddComboBox, except the caller supplies the choice edit controller; typing is
      // disabled.
      return groupBase.AddControlSpec<T>((PropertySpec<T>) GroupBaseUtil.NewChoicePropertySpec<T>(name, editController, allowedValues, getCaption, false));
    }

    /// <summary>
    /// Height defaults to 23 and the icon to none.
    /// </summary>
    public static ButtonSpec AddButton(this IGroup groupBase, string name, Action onClick, int height = 23, Image icon = null)
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) onClick, "onClick");
      ButtonSpec buttonSpec = new ButtonSpec(name, onClick, height, icon);
      groupBase.Elements.Add((FormElement) buttonSpec);
      return buttonSpec;
    }

    /// <summary>
    /// A minimum height of 0 is the default.
    /// </summary>
    public static TableSpec AddTable(this IGroup groupBase, int minimumHeight = 0)
    {
      TableSpec tableSpec = new TableSpec(minimumHeight);
      groupBase.Elements.Add((FormElement) tableSpec);
      return tableSpec;
    }

    [NotNull]
    public static TabControlSpec AddTabControl(this IGroup groupBase)
    {
      TabControlSpec tabControlSpec = new TabControlSpec();
      groupBase.Elements.Add((FormElement) tabControlSpec);
      return tabControlSpec;
    }

    public static TypedControlSpec<TEnum> AddComboBoxEnum<TEnum>(this IGroup groupBase, string name)
    {
      Validate.StringArgument(name, "name");
      // Every value of TEnum becomes a choice, captioned by EnumUtil.GetCaption; typing is
      // disabled.
      return groupBase.AddControlSpec<TEnum>((PropertySpec<TEnum>) new ChoicePropertySpec<TEnum>(name, (ChoiceEditController<TEnum>) new ComboBoxEditController<TEnum>(), EnumUtil.GetValues<TEnum>(), new Func<TEnum, string>(EnumUtil.GetCaption<TEnum>), false));
    }

    public static TypedControlSpec<string> AddComboBoxString(this IGroup groupBase, string name, IEnumerable<string> allowedValues, bool allowTyping = false)
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) allowedValues, "allowedValues");
      // Each string is its own caption, and allowTyping is forwarded, whereas the other choice
      // helpers pass false.
      return groupBase.AddControlSpec<string>(GroupBaseUtil.NewChoicePropertySpec<string>(name, (ChoiceEditController<string>) new ComboBoxEditController<string>(), allowedValues, (Func<string, string>) (o => o), allowTyping));
    }

    public static TypedControlSpec<T> AddComboBoxOrRadioButtons<T>(this IGroup groupBase, bool comboNotRadio, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption)
    {
      // comboNotRadio true gives a combo box and false gives radio buttons; either path checks the
      // name, values and caption function.
      if (!comboNotRadio)
        return groupBase.AddRadioButtons<T>(name, allowedValues, getCaption);
      return groupBase.AddComboBox<T>(name, allowedValues, getCaption);
    }

    public static TypedControlSpec<T> AddComboBox<T>(this IGroup groupBase, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption)
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) allowedValues, "allowedValues");
      Validate.ArgumentNotNull((object) getCaption, "getCaption");
      return groupBase.AddControlSpec<T>(GroupBaseUtil.NewChoicePropertySpec<T>(name, (ChoiceEditController<T>) new ComboBoxEditController<T>(), allowedValues, getCaption, false));
    }

    public static TypedControlSpec<string> AddDirectoryPicker(this IGroup groupBase, string name, string descriptionInPicker)
    {
      Validate.StringArgument(name, "name");
      Validate.StringArgument(descriptionInPicker, "descriptionInPicker");
      return groupBase.AddControlSpec<string>(GroupBaseUtil.NewPropertySpec<string>(name, (EditController<string>) new DirectoryPickerEditController(descriptionInPicker, "", true)));
    }

    public static GridSpec<T> AddGrid<T>(this IGroup groupBase, string name, Func<IEnumerable<T>> getObjects, Action<GridConfig<T>> initGrid, int height) where T : class
    {
      // initGrid is the single argument checked here; the name, getter and height go straight to
      // GridSpec.
      Validate.ArgumentNotNull((object) initGrid, "initGrid");
      GridSpec<T> gridSpec = new GridSpec<T>(name, getObjects, initGrid, height);
      groupBase.Elements.Add((FormElement) gridSpec);
      return gridSpec;
    }

    public static TypedControlSpec<string> AddLinkLabel(this IGroup groupBase, string text, Action onClick)
    {
      Validate.StringArgument(text, "text");
      Validate.ArgumentNotNull((object) onClick, "onClick");
      // The getter returns the creation text, so the link shows that text; the separate label is
      // hidden and the spec is targeted at the form.
      return groupBase.AddControlSpec<string>(GroupBaseUtil.NewPropertySpec<string>(text, (EditController<string>) new LinkLabelEditController(onClick))).Get((Func<string>) (() => text)).ShowLabel(false).Target(Target.Form);
    }

    public static LabelSpec AddLabel(this IGroup groupBase, string text, int topPadding = 0, FontStyle fontStyle = FontStyle.Regular)
    {
      Validate.StringArgument(text, "text");
      LabelSpec labelSpec = new LabelSpec(text, topPadding, fontStyle);
      groupBase.Elements.Add((FormElement) labelSpec);
      return labelSpec;
    }

    public static TypedControlSpec<int> AddNumericUpDown(this IGroup groupBase, string name, int minimum = 1, int maximum = int.MaxValue, int increment = 1)
    {
      Validate.StringArgument(name, "name");
      // The controller gets the same minimum, maximum and increment as the check below, and
      // Width(120) is applied to the spec.
      TypedControlSpec<int> controlSpec = groupBase.AddControlSpec<int>(GroupBaseUtil.NewPropertySpec<int>(name, (EditController<int>) new NumericUpDownInt32EditController(minimum, maximum, increment, true))).Width(120);
      // The lambda reads controlSpec, which is already assigned when Validate is called, and
      // fetches the current value through the property getter. With the defaults 1 and
      // int.MaxValue, 0 gives a blocking error naming the property and both bounds, while 5 gives
      // null, meaning valid.
      return controlSpec.Validate((Func<Validation>) (() =>
      {
        int num = controlSpec.Property.Getter();
        if (num >= minimum && num <= maximum)
          return (Validation) null;
        string message = string.Format("Property '{0}' should be greater than or equal to {1} and smaller than or equal to {2}.", (object) name, (object) minimum, (object) maximum);
        return Validation.BlockingError(message);
      }));
    }

    public static TextBoxSpec AddTextBox(this IGroup groupBase, string name, int? maxLength = null)
    {
      Validate.StringArgument(name, "name");
      // Same constructor shape as AddMultilineTextBox, with false where it passes true, 10 where
      // it passes the row count, and no monospace font.
      return groupBase.AddSpec<TextBoxSpec>(new TextBoxSpec(name, false, false, 10, maxLength, false));
    }

    public static TextBoxSpec AddPasswordTextBox(this IGroup groupBase, string name)
    {
      Validate.StringArgument(name, "name");
      // Differs from AddTextBox in the third flag being true and in passing no maximum length.
      return groupBase.AddSpec<TextBoxSpec>(new TextBoxSpec(name, false, true, 10, new int?(), false));
    }

    public static TextBoxSpec AddNonHashedPasswordTextBox(this IGroup groupBase, string name)
    {
      Validate.StringArgument(name, "name");
      return groupBase.AddSpec<TextBoxSpec>(new TextBoxSpec(name, false, true, 10, new int?(), false));
    }

    public static TextBoxSpec AddMultilineTextBox(this IGroup groupBase, string name, int numberOfRows, int? maxLength = null, bool monospaceFont = false)
    {
      Validate.StringArgument(name, "name");
      // True in the second flag, plus the caller's row count, maximum length and font choice.
      return groupBase.AddSpec<TextBoxSpec>(new TextBoxSpec(name, true, false, numberOfRows, maxLength, monospaceFont));
    }

    public static TypedControlSpec<int> AddProgressBar(this IGroup groupBase, string name, bool useMarqueeStyle)
    {
      Validate.StringArgument(name, "name");
      // The label is hidden; the marquee choice goes to the controller.
      return groupBase.AddControlSpec<int>(GroupBaseUtil.NewPropertySpec<int>(name, (EditController<int>) new ProgressBarEditController(useMarqueeStyle))).ShowLabel(false);
    }

    public static TypedControlSpec<bool> AddRadioButtonsBool(this IGroup groupBase, string name, string trueCaption = "Yes", string falseCaption = "No", bool renderVertically = false, int extraVerticalSpace = 0)
    {
      Validate.StringArgument(name, "name");
      // Offers true before false; captions map true to trueCaption and false to falseCaption, so
      // with defaults false shows as No. An empty list is passed as the disabled values.
      return groupBase.AddControlSpec<bool>(GroupBaseUtil.NewChoicePropertySpec<bool>(name, new RadioButtonsEditController<bool>(renderVertically, true, (IEnumerable<bool>) new List<bool>(), extraVerticalSpace), ListUtil.New<bool>(true, false), (Func<bool, string>) (o => !o ? falseCaption : trueCaption), false));
    }

    public static TypedControlSpec<TEnum> AddRadioButtonsEnum<TEnum>(this IGroup groupBase, string name, bool renderVertically = false, IEnumerable<TEnum> disabledValues = null)
    {
      Validate.StringArgument(name, "name");
      // disabledValues may stay null and is handed to the controller as given.
      return groupBase.AddControlSpec<TEnum>((PropertySpec<TEnum>) GroupBaseUtil.NewChoicePropertySpec<TEnum>(name, (ChoiceEditController<TEnum>) new RadioButtonsEditController<TEnum>(renderVertically, true, disabledValues, 0), EnumUtil.GetValues<TEnum>(), new Func<TEnum, string>(EnumUtil.GetCaption<TEnum>), false));
    }

    public static TypedControlSpec<T> AddRadioButtons<T>(this IGroup groupBase, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption, bool renderVertically = false, IEnumerable<T> disabledValues = null)
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) allowedValues, "allowedValues");
      Validate.ArgumentNotNull((object) getCaption, "getCaption");
      return groupBase.AddControlSpec<T>(GroupBaseUtil.NewChoicePropertySpec<T>(name, (ChoiceEditController<T>) new RadioButtonsEditController<T>(renderVertically, true, disabledValues, 0), allowedValues, getCaption, false));
    }

    public static TypedControlSpec<T> AddSelector<T>(this IGroup groupBase, string name, Func<T, Option<T>> selectElement, Action<T> showElement = null) where T : class
    {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull((object) selectElement, "selectElement");
      return groupBase.AddControlSpec<T>((PropertySpec<T>) new SelectorSpec<T>(name, selectElement, showElement));
    }

    public static CustomControlSpec<TControl> AddUserControl<TControl>(this IGroup groupBase, Func<TControl> createControl, Action<TControl> updateControl = null, Action<TControl> commitEdit = null, int? height = null) where TControl : System.Windows.Forms.Control
    {
      Validate.ArgumentNotNull((object) createControl, "createControl");
      CustomControlSpec<TControl> customControlSpec = new CustomControlSpec<TControl>(createControl, updateControl, commitEdit);
      // The height is set only when supplied; otherwise the created control keeps its own height.
      if (height.HasValue)
        customControlSpec.Height(height.Value);
      groupBase.Elements.Add((FormElement) customControlSpec);
      return customControlSpec;
    }

    public static TypedControlSpec<bool> AddCheckBox(this IGroup groupBase, string name)
    {
      Validate.StringArgument(name, "name");
      // The separate label is hidden, and BoolToYesNoConverter is attached for converting the bool
      // value to and from text.
      return groupBase.AddControlSpec<bool>(GroupBaseUtil.NewPropertySpec<bool>(name, (EditController<bool>) new CheckBoxEditController())).ShowLabel(false).TypeConverter<GroupBaseUtil.BoolToYesNoConverter>();
    }

    [UsedImplicitly]
    private class BoolToYesNoConverter : TypeConverter
    {
      private const string YES = "Yes";
      private const string NO = "No";

      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
      {
        // Destinations other than string fall back to the base converter.
        if (destinationType != typeof (string))
          return base.ConvertTo(context, culture, value, destinationType);
        // false becomes No and true becomes Yes.
        if (!(bool) value)
          return (object) "No";
        else
          return (object) "Yes";
      }

      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
        if (!(destinationType == typeof (string)))
          return base.CanConvertTo(context, destinationType);
        return true;
      }

      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
      {
        return (sourceType == typeof (string)) || base.CanConvertTo(context, sourceType);
      }

      public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
      {
        // Non-string input is passed to the base converter.
        if (!(value is string))
          return base.ConvertFrom(context, culture, value);
        // The match is exact and case-sensitive: "Yes" gives true, while "yes", "No" or any other
        // string gives false.
        return (string) value == "Yes";
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        // Standard values list false before true; GetStandardValuesExclusive returning true marks
        // them as the only choices.
        return new TypeConverter.StandardValuesCollection((System.Collections.ICollection) ListUtil.New<bool>(false, true));
      }

      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }
    }
  }
}
