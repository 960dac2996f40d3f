/*
 * Kinds of app; Mobile2 has no match in GetAppResponseAppAppType.
 */
namespace Zenranix.Modeler.CloudConnector
{
    public enum AppType
    {
        Licensed,
        Unlicensed,
        Sandbox,
        Mobile2
    }
}
