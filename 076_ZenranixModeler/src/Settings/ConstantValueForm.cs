/*
 * Edits one constant's value, which the user can switch between a shared value stored on the
 * element and a private value kept in a secret manager. The constructor loads any private text
 * from the secret manager and falls back to a default. The value controls are bound either to the
 * shared value's text or to an in-memory SecureString. SetIsShared carries the current text across
 * when the mode flips. OnOKPressed then writes the private text, or null, back under the
 * constant's key.
 */
using System.Security;
using Zenranix.Modeler.Core.View.Constants;
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public class ConstantValueForm : DocumentObjectForm<ConstantValue>
    {
        private readonly LocalizableString title;
        private readonly ISecretManager secretManager;
        private readonly ConstantValueFormPart constantValueFormPart;
        /// <summary>
        /// Holds the private text between mode switches; it reaches the secret manager only when OK
        /// is pressed.
        /// </summary>
        private SecureString currentPrivateValue;

        public ConstantValueForm(ConstantValue constantValue, LocalizableString title, ISecretManager secretManager) : base(constantValue)
        {
            this.title = title;
            this.secretManager = secretManager;

            constantValueFormPart = new ConstantValueFormPart("Value", Element.DataType);

            if (constantValue.Value is PrivateValue)
            {
                // If the secret manager returns null for this key, the type's default is used,
                // e.g. "False" for a boolean constant.
                currentPrivateValue = secretManager.GetValue(constantValue.GetProject(), constantValue.SecretManagerKey) ??
                    SecureStringUtil.ToSecureString(DefaultValue);
            }
        }

        public override LocalizableString Title
        {
            get { return title; }
        }

        public override int Width
        {
            get { return 350; }
        }

        public override int ControlMargin
        {
            get { return 64; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("Constant", readOnly: true).Get(() => Element.ConstantId.ToString());
            grp.AddTextBox("Type", readOnly: true).Get(() => Element.DataType.ToString());

            grp.AddRadioButtonsBool(
                "Shared", "Shared", "Private")
                .Get(() => Element.Value is SharedValue)
                .Set(SetIsShared)
                .ShowLabel(false)
                .IndentControlMargin();

            // Which value part is bound depends on Element.Value at the moment controls are
            // collected.
            switch (Element.Value)
            {
                case SharedValue sharedValue:
                    constantValueFormPart.CollectControls(grp, () => sharedValue.Value, v => sharedValue.Value = v); break;
                case PrivateValue _:
                    constantValueFormPart.CollectControls(grp, () => currentPrivateValue, v => currentPrivateValue = v); break;
            }
        }

        private void SetIsShared(bool isShared)
        {
            // Set the correct SharedOrPrivateValue for this constant depending on whether it is shared
            if (!isShared)
            {
                if (Element.Value is SharedValue sharedValue)
                {
                    // The PrivateValue itself carries no text; the shared text is copied into
                    // currentPrivateValue instead.
                    Element.Value = new PrivateValue(null);
                    currentPrivateValue = SecureStringUtil.ToSecureString(sharedValue.Value);
                }
            }
            else if (Element.Value is PrivateValue)
            {
                // Converting back turns the held SecureString into a plain string on the new
                // SharedValue.
                Element.Value = new SharedValue(null, SecureStringUtil.ToUnsecuredString(currentPrivateValue));
            }
        }

        /// <summary>
        /// Boolean constants default to "False"; every other type defaults to an empty string.
        /// </summary>
        private string DefaultValue { get { return Element.DataType.IsBoolean ? "False" : "";} }

        public override bool OnOKPressed()
        {
            // A shared constant sends null, so the secret manager receives null for its key.
            SecureString? privateValue = Element.Value is PrivateValue ? currentPrivateValue : null;
            secretManager.SetValue(Element.GetProject(), Element.SecretManagerKey, privateValue);
            // Always returns true, so saving the secret never holds the form open.
            return true;
        }
    }
}
