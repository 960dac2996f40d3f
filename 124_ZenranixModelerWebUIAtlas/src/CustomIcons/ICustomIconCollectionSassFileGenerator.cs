/*
 * Declares generating Sass files for custom icons, optionally forced or from a given collection.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Atlas.CustomIcons
{
    public interface ICustomIconCollectionSassFileGenerator
    {
        void GenerateSassFiles(IProject project, bool forceRegenerate = false);

        void GenerateSassFiles(IProject project, CustomIconCollection customIconCollection);
    }
}
