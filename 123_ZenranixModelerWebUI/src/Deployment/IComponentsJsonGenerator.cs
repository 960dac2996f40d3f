/*
 * Contract for generating output into a deployment directory using a cache-bust string.
 */
namespace Zenranix.Modeler.WebUI.Deployment
{
    public interface IComponentsJsonGenerator
    {
        void Generate(string deploymentDir, string cachebust);
    }
}
