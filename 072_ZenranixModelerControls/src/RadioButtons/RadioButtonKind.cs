namespace Zenranix.Modeler.Controls.RadioButtons
{
    /// <summary>
    /// Ways a radio button can be drawn.
    /// </summary>
    public enum RadioButtonKind
    {
        Text,
        Icon,
        // Having multiple ways to render a radio button exist only for compatibility reasons, glyph-based
        // icon rendering should be used whenever possible.
        Legacy
    }
}
