using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    public interface IDevExtensionsGatherer
    {
        /// <summary>
        /// Looks up one extension by name. A Failure carries the cause when it is not found.
        /// </summary>
        Result<DevExtensionFolder> FindDevExtension(string extensionName);

        /// <summary>
        /// Nodejs projects are gathered from sub-directories <code>extensions</code> and <code>widgets</code>.
        /// If there are 2+ nodejs extensions with the same name, they are merged into one - eta can support multiple mxproject folders in the same directory
        /// These merged extensions are placed in the first folder (usually 'widgets', but could be 'extensions' for legacy reasons)
        /// Result is ordered
        /// </summary>
        IReadOnlyList<DevExtensionFolder> GatherDevExtensions(string projectDir);
    }

    /// <summary>
    /// CSharp is listed first, so it is the default value 0.
    /// </summary>
    public enum ExtensionType
    {
        CSharp,
        Web
    }
}
