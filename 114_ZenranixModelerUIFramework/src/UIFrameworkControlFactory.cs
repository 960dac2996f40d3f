/*
 * Creates a validating UIFrameworkControl already built from the given spec.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework;

[Service]
class UIFrameworkControlFactory : IUIFrameworkControlFactory
{
    private readonly IDialogs dialogs;

    public UIFrameworkControlFactory(IDialogs dialogs)
    {
        this.dialogs = dialogs;
    }

    public IUIFrameworkControl Create(IUIFrameworkControlSpec controlSpec)
    {
        var control = new UIFrameworkControl(dialogs);
        // With no buttons manager, no form buttons are collected or set as defaults.
        control.Init(controlSpec, null);
        return control;
    }
}
