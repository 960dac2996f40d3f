/*
 * Creates a tag through the operation for the remote repository's version-control system, and if
 * that fails because the tag already exists, asks the user whether to overwrite it. Choosing
 * overwrite deletes the existing tag and then runs the same create request again. Declining keeps
 * the existing tag and reports success. Any other error goes back to the caller unchanged.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl;

[Service]
internal class TagCreator : ITagCreator
{
    readonly IVersionControlManager versionControlManager;

    readonly IDialogs dialogs;

    public TagCreator(IVersionControlManager versionControlManager, IDialogs dialogs)
    {
        this.versionControlManager = versionControlManager;
        this.dialogs = dialogs;
    }

    public Result<Nothing, VersionControlError> Create(
        IRemoteRepository remoteRepository,
        ILocalGitBranch branch,
        ICommitInfo commit,
        string tagName,
        string description,
        string projectDirectory)
    {
        // The operation is chosen by the repository's VersionControlSystem, and the delete later
        // uses the same lookup, so both act on the same kind of repository.
        ICreateTagOperation createTagOperation =
            versionControlManager.GetOperation<ICreateTagOperation>(remoteRepository.VersionControlSystem);

        // The request is built once, so the retry after a delete sends exactly the same tag,
        // commit and description.
        CreateTagRequest request = new(remoteRepository, branch, commit, tagName, description, projectDirectory);

        // IsError is false on success, and then error is not used.
        if (!createTagOperation.Execute(request).IsError(out VersionControlError? error))
        {
            return NewResult.Ok();
        }

        // Only TagAlreadyExistsError leads to the overwrite question.
        if (error is not TagAlreadyExistsError)
        {
            return NewResult.Error(error);
        }

        // Keeping the existing tag gives Ok, the same result as a successful create.
        if (!OverwriteTag(tagName))
        {
            return NewResult.Ok();
        }

        var deleteTagOperation =
            versionControlManager.GetOperation<IDeleteTagOperation>(remoteRepository.VersionControlSystem);
        var deleteTagRequest = new DeleteTagRequest(tagName, remoteRepository, projectDirectory);

        Result<Nothing, VersionControlError> result = deleteTagOperation.Execute(deleteTagRequest);

        // If the delete fails, its error is returned and the create is not retried; otherwise the
        // second create's result decides the outcome.
        return result.IsError ? result : createTagOperation.Execute(request);
    }

    bool OverwriteTag(string tagName)
    {
        LocalizableString question =
            Localizations.I18n(Resources.TagExistsOverwriteQuestion, tagName);

        // The keep-tag button is the default, so only an explicit choice of the overwrite button
        // returns true.
        return dialogs.AskQuestion(question, [Resources.OverwriteTagButton, Resources.ContinueNoOverwriteTagButton],
                   Resources.ContinueNoOverwriteTagButton) ==
               Resources.OverwriteTagButton;
    }
}
