namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons
{
    /// <summary>
    /// The style classes the client gives a button for its button style: "btn-default",
    /// "btn-primary" and so on (the classes ControlBarButtonStyleConversion reads back into a style).
    /// </summary>
    public static class ButtonStyleUtil
    {
        public static string GetClass(ButtonStyle style)
        {
            return "btn-" + style.ToString().ToLowerInvariant();
        }
    }
}
