namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A user name and password entered for a server that asked for authentication (see
    /// IAskForCredentials).
    /// </summary>
    public sealed class UsernamePassword
    {
        public UsernamePassword(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }

        public string Password { get; }
    }
}
