/*
 * Radio button group for the toolbar that never shows descriptions. Legacy buttons pass through
 * the toolbar's wrapping and unwrapping helpers; other kinds are used as given.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.RadioButtons;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

public class ToolBarRadioButtonGroup : Zenranix.Modeler.Controls.RadioButtons.RadioButtonGroup
{
    public ToolBarRadioButtonGroup(RadioButtonGroupViewModel radioButtonGroupViewModel) : base(radioButtonGroupViewModel)
    {
    }

    protected override bool CanShowDescription => false;

    /// <summary>
    /// This method and RetrieveUnderlyingControl must test the same kind, so that a control wrapped
    /// on the way in is unwrapped on the way out.
    /// </summary>
    protected override Control PrepareControlToAdd(Control source)
    {
        if (RadioButtonGroupViewModel.ButtonKind != RadioButtonKind.Legacy)
        {
            return source;
        }

        return ToolBar.PrepareControlToAdd(source);
    }

    protected override Control RetrieveUnderlyingControl(Control source)
    {
        if (RadioButtonGroupViewModel.ButtonKind != RadioButtonKind.Legacy)
        {
            return source;
        }

        return ToolBar.RetrieveUnderlyingControl(source);
    }
}
