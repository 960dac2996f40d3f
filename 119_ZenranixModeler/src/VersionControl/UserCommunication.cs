/*
 * Answers version-control questions by forwarding them to IDialogs and returning the user's choice
 * as a bool.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Puts the version-control questions to the user through the IDE's dialogs.
    /// </summary>
    [Service]
    internal class UserCommunication : IUserCommunication
    {
        private readonly IDialogs dialogs;

        public UserCommunication(IDialogs dialogs)
        {
            this.dialogs = dialogs;
        }

        public bool AskUserToConfirm(LocalizableString msg) => dialogs.AskConfirmation(msg);

        /// <summary>
        /// The question follows the main info after a blank line (two newlines). The operation is
        /// passed to I18n to fill the {0} in the question.
        /// </summary>
        public bool AskUserAboutConflicts(string operation, string mainInfo) =>
            dialogs.AskWarning(mainInfo + Environment.NewLine + Environment.NewLine + "Do you want to continue the {0}?".I18n(operation));
    }
}
