/*
 * A maker that creates a file at a path for one supported platform.
 */
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Atlas.FileMakers
{
    public interface IAtlasFileMaker
    {
        SupportedPlatform Platform { get; }

        void CreateFile(string filePath, IProject project);
    }
}
