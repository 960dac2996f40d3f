using System;
using Eto.Drawing;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.Buttons;

/// <summary>
/// View model of a <see cref="TemplateButton"/>: the icon shown beside its content (hidden when
/// there is none) and the action it runs. Written from its callers.
/// </summary>
public class TemplateButtonViewModel : ViewModel
{
    private Image icon;

    public TemplateButtonViewModel(Image icon, Action action)
    {
        this.icon = icon;
        Action = action;
    }

    public Image Icon
    {
        get => icon;
        set
        {
            if (SetField(ref icon, value))
                OnPropertyChanged(nameof(IconVisible));
        }
    }

    public bool IconVisible => icon != null;

    public Action Action { get; }
}
