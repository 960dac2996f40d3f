/*
 * Shared string constants: two property keys with an mx: prefix, and a prefix text for branch
 * creation messages.
 */
namespace Zenranix.Modeler.VersionControl
{
    public static class RevConstants
    {
        public const string SPRINTR_PROJECT_ID_PROPERTY_KEY = "mx:sprintr-project-id";

        public const string SILENT_CONVERT_PROPERTY_KEY = "mx:needs-silent-conversion";

        public const string CREATE_BRANCH_PREFIX = "Created branch line";
    }
}
