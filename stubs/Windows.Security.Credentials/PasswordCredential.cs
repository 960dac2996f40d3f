// Stand-in for Windows.Security.Credentials.PasswordCredential (Windows Runtime, not available
// here): a resource, user name and password held in memory.
namespace Windows.Security.Credentials
{
    public sealed class PasswordCredential
    {
        public PasswordCredential(string resource, string userName, string password)
        {
            Resource = resource;
            UserName = userName;
            Password = password;
        }

        public string Resource { get; }

        public string UserName { get; }

        public string Password { get; }

        /// <summary>
        /// The password is always held, so there is nothing to retrieve.
        /// </summary>
        public void RetrievePassword()
        {
        }
    }
}
