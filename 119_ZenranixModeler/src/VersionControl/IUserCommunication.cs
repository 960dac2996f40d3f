/*
 * Lets version-control code ask the user yes-or-no questions about confirmations and conflicts.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.VersionControl
{
    public interface IUserCommunication
    {
        bool AskUserToConfirm(LocalizableString msg);

        bool AskUserAboutConflicts(string operation, string mainInfo);
    }
}
