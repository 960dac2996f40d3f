namespace Zenranix.Modeler.UIFramework.Properties
{
    /// <summary>
    /// Selects which control the properties view uses to edit the property.
    /// </summary>
    public enum PropertyKind
    {
        Unsupported,
        ActionButton,
        ComboBox,
        TextBox,
        MultiLineTextBox,
        NumericStepper,
        RadioButton,
        Toggle,
        ImageActionButton,
        // The kinds the UIFramework specs and edit controllers (114) give their properties and the
        // properties view factories switch on.
        Normal,
        Other,
        Editable,
        Text,
        PlainText,
        TranslatableText,
        MultilineText,
        Password,
        Expression,
        SingleLineExpression,
        Choice,
        ComboBoxItemTemplate,
        DropDownItemTemplate,
        RadioButtonList,
        RadioButtonGroup,
        Boolean,
        Numeric,
        Image,
        ImageSelector,
        ProgressBar,
        List,
        Action,
        Calculated,
        HorizontalLabelVerticalControl,
    }
}
