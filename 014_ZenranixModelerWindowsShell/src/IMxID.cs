using System;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Wrapper around connection to Zenranix DataSelf service used by the WindowsModeler.
    /// Can be replaced by a dummy implementation.
    /// </summary>
    public interface IMxID
    {
        /// <summary>
        /// Occurs when the user has signed in.
        /// </summary>
        event Action UserSignedIn;

        /// <summary>
        /// Occurs when the user has signed out.
        /// </summary>
        event Action UserSignedOut;

        /// <summary>
        /// Gets the name of the user (non empty if the user has signed in).
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Gets the password of the last successfully signed in user (non empty if the user has signed in).
        /// </summary>
        string Password { get; }

        /// <summary>
        /// Gets a value indicating whether there is authentication with the Zenranix DataSelf service. This is when the user is signed in.
        /// </summary>
        bool IsUserSignedIn { get; }

        /// <summary>
        /// Ensures that the user is signed in. If not, optionally ask the user to sign in.
        /// </summary>
        /// <param name="startup">if set to <c>true</c> the summary displayed is appropriate for the startup dialog window.</param>
        /// <returns><c>true</c> if the user has signed in, <c>false</c> if the user refused to sign in.</returns>
        bool EnsureSignedIn(bool startup = false);
    }
}
