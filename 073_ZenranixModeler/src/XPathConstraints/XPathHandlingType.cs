using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.XPathConstraints
{
    /// <summary>
    /// Values are fixed explicitly, so the stored numbers stay stable if members are reordered.
    /// </summary>
    public enum XPathHandlingType
    {
        ServerOnly = 0,
        ClientOnly = 1,
        ClientToServer = 2,
        // Evaluated on the device's own database (the offline profile check), like ClientOnly.
        Offline = 3,
    }
}
