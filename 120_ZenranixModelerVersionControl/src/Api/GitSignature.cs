/*
 * Immutable pair of user name and email that identifies a user; both values are fixed at
 * construction.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    /// <summary>
    /// User identification
    /// </summary>
    public class GitSignature
    {
        public string UserName { get; }

        public string Email { get; }

        public GitSignature( string userName, string email )
        {
            UserName = userName;
            Email = email;
        }
    }
}
