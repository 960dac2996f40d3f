/*
 * Shows a dialog for a version-control error and tells the caller what to do next. Authentication
 * errors show nothing. Behind-head errors offer to pull changes. Every other error is shown as an
 * info, warning or error dialog according to its severity. HandleErrorInteractive is a shortcut
 * that uses Error severity.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl;

[Service]
internal class VersionControlErrorManager : IVersionControlErrorManager
{
    readonly IDialogs dialogs;

    public VersionControlErrorManager(IDialogs dialogs)
    {
        this.dialogs = dialogs;
    }

    public ErrorHandlingAdvice HandleInteractive(VersionControlError error, ErrorSeverity severity)
    {
        // The check runs before the category check, so an authentication error never opens a
        // dialog, even if it is behind head.
        if (error is AuthenticationError)
        {
            return ErrorHandlingAdvice.None;
        }

        if (error.ErrorCategory == VersionControlError.Category.BehindHead)
        {
            var buttons = new List<LocalizableString>
            {
                Resources.InfoDialogPullChangesButtonCaption,
                Resources.InfoDialogCloseButtonCaption
            };

            // Close is the default button. The answer is compared with the pull button's
            // OriginalValue, so only choosing pull gives PullChanges, and closing falls through to
            // None.
            if (dialogs.AskInfo(error.ErrorMessage, buttons, buttons.Last()) ==
                buttons.First().OriginalValue)
            {
                return ErrorHandlingAdvice.PullChanges;
            }
        }
        else
        {
            // A severity without a case shows nothing and falls through to None.
            switch (severity)
            {
                case ErrorSeverity.Info:
                    dialogs.Info(error.ErrorMessage.NotI18n(), error.ErrorDetails.NotI18n());
                    break;
                case ErrorSeverity.Warning:
                // BackupOperationFailed gets the same warning dialog as Warning.
                case ErrorSeverity.BackupOperationFailed:
                    dialogs.Warning(error.ErrorMessage.NotI18n(), error.ErrorDetails.NotI18n());
                    break;
                case ErrorSeverity.Error:
                // ExternalOperationFailed gets the same error dialog as Error.
                case ErrorSeverity.ExternalOperationFailed:
                    dialogs.Error(error.ErrorMessage.NotI18n(), error.ErrorDetails.NotI18n());
                    break;
            }
        }

        return ErrorHandlingAdvice.None;
    }

    public ErrorHandlingAdvice HandleErrorInteractive(VersionControlError error)
    {
        // Uses Error severity, so any error outside the authentication and behind-head cases opens
        // an error dialog.
        return HandleInteractive(error, ErrorSeverity.Error);
    }
}
