/*
 * String constants for version control: two property keys with the mx: prefix, a branch-creation
 * message prefix and a directory name.
 */
namespace Zenranix.Modeler.VersionControl
{
  public static class RevConstants
  {
    public const string SPRINTR_PROJECT_ID_PROPERTY_KEY = "mx:sprintr-project-id";
    public const string SILENT_CONVERT_PROPERTY_KEY = "mx:needs-silent-conversion";
    public const string CREATE_BRANCH_PREFIX = "Created branch line";
    public const string MDA_DIRECTORY_NAME = "releases";
  }
}
