/*
 * Supplies file makers: a JSON one, the per-platform ones, and a lookup keyed by file extension.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Atlas.FileMakers
{
    public interface IAtlasFileMakerProvider
    {
        IAtlasFileMaker GetJsonFileMaker();

        IEnumerable<IAtlasFileMaker> GetPlatformFileMakers();

        IDictionary<string, IAtlasFileMaker> GetFileMakersExtensionMap();
    }
}
