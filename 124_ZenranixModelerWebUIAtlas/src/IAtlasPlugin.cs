/*
 * Declares setting up the Atlas directory for a given module.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Atlas
{
    interface IAtlasPlugin
    {
        void InitializeAtlasDirectory(IModule module);
    }
}
