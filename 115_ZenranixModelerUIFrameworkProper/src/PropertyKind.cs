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
    }
}
