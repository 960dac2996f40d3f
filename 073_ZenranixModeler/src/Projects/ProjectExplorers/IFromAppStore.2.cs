/*
 * App Store origin of an item: a settable flag plus Guid strings, a version and a package id, with
 * access to its project through IHasContext.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    using Zenranix.Modeler.Expressions;
    using Zenranix.Modeler.Utility;
    using Zenranix.ServiceModel.Proxies.AppStoreService;

    public interface IFromAppStore : IHasContext
    {
        bool FromAppStore { get;  set; }
        string AppStoreGuid { get;  set; }
        string AppStoreVersionGuid { get;  set; }
        string AppStoreVersion { get;  set; }
        int AppStorePackageId { get;  set; }
    }
}
