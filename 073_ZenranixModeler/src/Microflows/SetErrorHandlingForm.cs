/*
 * Form that lets the user pick how an action that can throw handles errors, choosing from the
 * types that action allows.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows;

public class SetErrorHandlingForm : DefaultFormSpec
{
    private readonly ICanThrowError iCanThrowErr;

    public SetErrorHandlingForm(ICanThrowError iCanThrowErr)
    {
        this.iCanThrowErr = iCanThrowErr;
    }

    public override string Title => "Error handling";

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        // The combo box offers only the types the object reports as allowed and writes the choice
        // straight back to its ErrorHandlingType.
        grp.AddComboBoxEnum("Type", iCanThrowErr.GetAllowedErrorHandlingTypes().ToList())
            .Get(() => iCanThrowErr.ErrorHandlingType)
            .Set(v => iCanThrowErr.ErrorHandlingType = v);
    }
}
