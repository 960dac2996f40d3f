/*
 * Generates and exports an SBOM for the currently opened project.
 */
namespace Zenranix.Modeler.Core.View.Sbom
{
    public interface IZenranixAppSbomGeneratorManager
    {
        void GenerateAndExportForOpenedProject();
    }
}
