/*
 * Reads and writes the Git user name and email through the repository service. Reads come from the
 * global configuration or from a given repository, and both pass through one shared step that
 * returns the first error or trimmed values. Writing sets the name and then the email in the
 * global configuration, stopping at the first failure. A null value is skipped and counted as
 * success.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Operations.Git;

namespace Zenranix.Modeler.VersionControl.Git.Settings;

[Service, SuppressMessage("Code Quality", "IDE0051:Remove unused private members", Justification = "Used by dependency injection framework")]
internal class GitConfigurationWrapper : IGitConfigurationWrapper
{
    private readonly IGitRepositoryService gitRepositoryService;

    public GitConfigurationWrapper(IGitRepositoryService gitRepositoryService)
    {
        this.gitRepositoryService = gitRepositoryService;
    }

    public Result<(string UserName, string Email), VersionControlError> ReadCredentials()
    {
        var userNameResult = gitRepositoryService.GetConfigValueOrDefault<string>(GitConstants.CONFIG_NAME_KEY);
        var emailResult = gitRepositoryService.GetConfigValueOrDefault<string>(GitConstants.CONFIG_EMAIL_KEY);

        return ValidateAndClean(userNameResult, emailResult);
    }
    
    public Result<(string UserName, string Email), VersionControlError> ReadCredentialsFromRepository(string workingDirectory)
    {
        var userNameResult = gitRepositoryService.GetConfigValueOrDefault<string>(workingDirectory, GitConstants.CONFIG_NAME_KEY);
        var emailResult = gitRepositoryService.GetConfigValueOrDefault<string>(workingDirectory, GitConstants.CONFIG_EMAIL_KEY);

        return ValidateAndClean(userNameResult, emailResult);
    }

    public Result<Nothing, VersionControlError> WriteGlobalUserInfo(string username, string email)
    {
        // The name is written first; if the email write then fails, the name change stays in
        // place.
        var userResult = SafeSetGlobalConfigValue(GitConstants.CONFIG_NAME_KEY, username);
        if (userResult.IsError(out var userError))
        {
            return NewResult.Error(userError);
        }

        var emailResult = SafeSetGlobalConfigValue(GitConstants.CONFIG_EMAIL_KEY, email);
        if (emailResult.IsError(out var emailError))
        {
            return NewResult.Error(emailError);
        }

        return NewResult.Ok();
    }

    private Result<Nothing, VersionControlError> SafeSetGlobalConfigValue(string key, string value)
    {
        // A null key is rejected before any configuration access.
        Validate.ArgumentNotNull(key, nameof(key));

        // A null value means leave the setting unchanged, so WriteGlobalUserInfo(null, email)
        // writes only the email.
        if (value == null)
        {
            return NewResult.Ok();
        }

        return gitRepositoryService.SetConfigValue(key, value);
    }

    private Result<(string UserName, string Email), VersionControlError> ValidateAndClean(
        Result<string, VersionControlError> userNameResult, 
        Result<string, VersionControlError> emailResult)
    {
        // A name error takes precedence; the email result is only inspected once the name read
        // succeeded.
        if (userNameResult.IsError(out var error))
        {
            return NewResult.Error(error);
        }
        
        if(emailResult.IsError(out error))
        {
            return NewResult.Error(error);
        }

        // Null or whitespace-only values become empty strings and others are trimmed, so " Ann "
        // becomes "Ann".
        var userName = string.IsNullOrWhiteSpace(userNameResult.OkValue) ? string.Empty : userNameResult.OkValue.Trim();
        var email = string.IsNullOrWhiteSpace(emailResult.OkValue) ? string.Empty : emailResult.OkValue.Trim();

        return NewResult.Ok((userName, email));
    }
}
