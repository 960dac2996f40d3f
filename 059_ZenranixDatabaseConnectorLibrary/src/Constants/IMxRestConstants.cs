/*
 * Version, service name and two resource names for a published REST service, each a bare segment
 * without slashes.
 */
namespace Zenranix.DatabaseConnector.Library.Constants
{
    public static class IMxRestConstants
    {
        public const string VERSION = "v1";
        public const string PUBLISHED_REST_NAME = "DbService";

        public const string RESOURCE_URL_REGISTER = "register";

        public const string RESOURCE_URL_CHECK = "check";
    }
}
