/*
 * Button spec for a help button with no caption. It is enabled, is neither default nor cancel, and
 * does not dismiss the dialog. Its Eto control gets the help style and tooltip, and shows a
 * question mark on macOS or the help icon elsewhere.
 */
using System;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A button with a question mark icon that opens the page in the help
    /// </summary>
    public class HelpButton: FormButtonSpec
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HelpButton([NotNull] Action onClick) : base(LocalizableString.Empty, onClick, false, false, false, true, false)
        {
            // The action is the button's only behaviour, so null is rejected when the button is
            // created.
            Validate.ArgumentNotNull(onClick, nameof(onClick));
        }

        /// <inheritdoc />
        internal override Control CreateInnerControl(IUIFrameworkControlInner uiFrameworkControl)
        {
            // The cast relies on the base creating an Eto Button.
            var control = (Button) base.CreateInnerControl(uiFrameworkControl);
            control.Style = "HelpButtonStyle";
            control.ToolTip = "Help (F1)".I18n();
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                control.Text = "?";
            }
            else
            {
                control.Image = EtoIcons.Help;
            }
            return control;
        }
        
        /// <inheritdoc />
        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl,
                                                FormElement oldElement)
        {
            if (innerControl is not Button innerButton)
            {
                return;
            }
            // An update only stores the current click action in the button's Tag; caption, style
            // and image stay as created. Controls that are not buttons are left alone.
            innerButton.Tag = Action;
        }        
    }
}
