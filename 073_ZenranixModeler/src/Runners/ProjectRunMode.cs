/*
 * Lists where a project can run: locally, in a sandbox, or on Cloud Foundry.
 */
namespace Zenranix.Modeler.Runners
{
    public enum ProjectRunMode
    {
        Local,
        Sandbox,
        CloudFoundry
    }
}
