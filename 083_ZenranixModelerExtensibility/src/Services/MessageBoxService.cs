using System;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Shows the extensions' message boxes as the IDE's own dialogs. Their texts are shown as given
    /// (they are not translated).
    /// </summary>
    [Service]
    public class MessageBoxService : IMessageBoxService
    {
        private static readonly string[] DefaultButtons = { "Yes", "No" };

        private readonly IDialogs dialogs;

        public MessageBoxService(IDialogs dialogs)
        {
            this.dialogs = dialogs;
        }

        public void ShowError(string message, string details = null, string linkText = null, Uri linkUri = null)
        {
            if (linkUri != null)
                dialogs.Error(message.NotI18n(), (details ?? "").NotI18n(), (linkText ?? linkUri.ToString()).NotI18n(), linkUri);
            else if (details != null)
                dialogs.Error(message.NotI18n(), details.NotI18n());
            else
                dialogs.Error(message.NotI18n());
        }

        public void ShowInformation(string message, string details = null, string linkText = null, Uri linkUri = null)
        {
            if (linkUri != null)
                dialogs.Info(message.NotI18n(), (details ?? "").NotI18n(), (linkText ?? linkUri.ToString()).NotI18n(), linkUri);
            else if (details != null)
                dialogs.Info(message.NotI18n(), details.NotI18n());
            else
                dialogs.Info(message.NotI18n());
        }

        public void ShowWarning(string message, string details = null, string linkText = null, Uri linkUri = null)
        {
            if (linkUri != null)
                dialogs.Warning(message.NotI18n(), (details ?? "").NotI18n(), (linkText ?? linkUri.ToString()).NotI18n(), linkUri);
            else if (details != null)
                dialogs.Warning(message.NotI18n(), details.NotI18n());
            else
                dialogs.Warning(message.NotI18n());
        }

        /// <summary>
        /// Returns the caption of the button the user chose; without buttons the question is asked
        /// with Yes and No, and without a default the first button is the default.
        /// </summary>
        public string ShowQuestion(string question, string details = null, string[] buttons = null, string defaultButton = null)
        {
            var captions = (buttons == null || buttons.Length == 0 ? DefaultButtons : buttons).Select(b => b.NotI18n()).ToList();
            return dialogs.AskQuestion(question.NotI18n(), (details ?? "").NotI18n(), captions, (defaultButton ?? captions[0]).NotI18n());
        }
    }
}
