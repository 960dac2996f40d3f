using System.Security;

namespace Zenranix.Modeler.Extension.Interactive;

/// <summary>
/// Provides access to Modeler's SignIn methods,
/// thus you can connect to Zenranix services much easier in extensions.
/// </summary>
public interface ISignIn
{
    /// <summary>
    /// Tries to retrieve the access token.
    /// </summary>
    /// <param name="accessToken">If result is <see langword="true"/> then value is the access token,
    /// otherwise <see langword="null"/>.</param>
    /// <returns><see langword="true"/> if Success,
    /// otherwise <see langword="false"/>.</returns>
    bool TryRetrieveAccessToken(out SecureString accessToken);

    /// <summary>
    /// Performs User SignIn.
    /// </summary>
    /// <returns>Success if <see langword="true"/>,
    /// otherwise <see langword="false"/>.</returns>
    bool SignIn();

    /// <summary>
    /// Gets your username.
    /// </summary>
    /// <param name="userName">If result is <see langword="true"/> then value is your username,
    /// otherwise <see langword="null"/>.</param>
    /// <returns>Success if <see langword="true"/>,
    /// otherwise <see langword="false"/>.</returns>
    bool TryRetrieveUserName(out string userName);
}
