namespace Zenranix.Modeler.CloudConnector
{
    /// <summary>
    /// The constant names drop the ERR_ prefix that their values carry, so compare against the
    /// value.
    /// </summary>
    public static class CloudServiceErrorCodes
    {
        public const string APP_DOES_NOT_EXIST = "ERR_APP_DOES_NOT_EXIST";
        public const string ALREADY_DEPLOYING = "ERR_ALREADY_DEPLOYING";
        public const string COULD_NOT_START_APP = "ERR_COULD_NOT_START_APP";
    }

    public enum CloudServiceErrorType
    {
        /// <summary>
        ///     Something is wrong with the authentication, try entering a new username and password
        /// </summary>
        AuthenticationError,
        /// <summary>
        ///     An known error, should use message to find out what to do (e.g. wrong app name, etc)
        /// </summary>
        KnownError,
        /// <summary>
        ///     An unknown wsdd service error
        /// </summary>
        UnknownError
    }
}
