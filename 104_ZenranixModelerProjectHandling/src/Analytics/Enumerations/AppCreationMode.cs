/*
 * Tells analytics whether an app was created new or uploaded.
 */
namespace Zenranix.Modeler.ProjectHandling.Analytics.Enumerations
{
    internal enum AppCreationMode
    {
        CreateApp,
        UploadApp
    }
}
