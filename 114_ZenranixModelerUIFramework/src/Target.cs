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
        Both = Form | ToolWindow
    }
}
