/*
 * Tells whether a project file must be converted silently when opened.
 */
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    interface IProjectSilentConversionHandler
    {
        bool NeedsSilentConversion(string projectFilePath);
    }
}
