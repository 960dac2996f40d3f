/*
 * Contracts for version-control authentication. A bucket carries the realm, a user name, a
 * password, and save and cancel flags. An info object describes one request, including whether it
 * is the first and which credentials came before, and it receives a result and credentials. The
 * manager raises AuthenticationRequested and turns a bucket into credentials. Credentials wrap a
 * NetworkCredential, and a factory builds them from a user name and a SecureString.
 */
using System;
using System.Net;
using System.Security;

namespace Zenranix.Modeler.VersionControl.Authentication
{
    
    public interface IAuthenticationBucket
    {
        bool Cancel { get; set; }

        Uri RealmUri { get; }

        string UserName { get; set; }

        string Password { get; set; }

        bool Save { get; set; }
    }

    public interface IAuthenticationInfo
    {
        bool IsFirstTime { get; }

        IVersionControlCredentials PreviousCredentials { get; }

        Uri RealmUri { get; }

        VersionControlAuthenticationResult AuthenticationResult { get; set; }

        IVersionControlCredentials SvnCredentials { get; set; }
    }

    public enum VersionControlAuthenticationResult
    {
        /// <summary>
        /// Unhandled is the enum's default value.
        /// </summary>
        Unhandled,
        Success,
        Failure,
    }
    
    public interface IAuthenticationManager
    {
        event Action< IAuthenticationInfo> AuthenticationRequested;

        /// <summary>
        /// Performs authentication for the information provided.
        /// </summary>
        IVersionControlCredentials PerformAuthentication(IAuthenticationBucket args, bool isFirstTime, IVersionControlCredentials previousCredentials);
    }

    public interface IVersionControlCredentials
    {
        NetworkCredential Credentials { get; }

        bool StoreCredentials { get; set; }

        bool IsEqualTo(IVersionControlCredentials other);
    }

    public interface IVersionControlCredentialsFactory
    {
        IVersionControlCredentials Create(string userName, SecureString password);
    }
}
