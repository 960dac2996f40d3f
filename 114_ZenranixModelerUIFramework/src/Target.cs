using System;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Flag values, so they can be combined. Both equals 3.
    /// </summary>
    [Flags]
    public enum Target
    {
        None = 0,
        Form = 1,
        ToolWindow = 2,
        Both = Form | ToolWindow,
        // The names the page editor's and entity dialog's forms use: the dialog (Studio, Name), the
        // properties tool window (ModelAssistant, ChangeableName) and both (All).
        Studio = Form,
        Name = Form,
        ModelAssistant = ToolWindow,
        ChangeableName = ToolWindow,
        All = Both,
        Modeler = Form, // the name 012's version-control preferences part uses
        // The names 015's and 076's dialogs use: the entity dialog's attributes grid, the notification demo dialog and
        // the suppression rules list.
        ActiveWindow = Form,
        ViewModel = Form,
        PerspectiveEditor = Form,
        // The names 008's workflow forms use: the dialog in the middle (Center) and the properties
        // pane on the right (Right).
        Center = Form,
        Right = ToolWindow
    }
}
