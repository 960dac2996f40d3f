/*
 * A model interface for a REST resource exposed by a published REST service. It names its
 * containing service and carries the path, paging flag and page size. It also exposes derived
 * values: the qualified name, the changed-date flag, the example URI and the return type. Its Edit
 * result decides whether the service adds the resource.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "PublishedRestResource")]
    public interface IPublishedRestResource : IPublishedResource
    {
        [UsedImplicitly]
        IPublishedRestServiceBase Container { get; set; }

        [ModelProperty("Path", RetentionType.Reference)]
        string Path { get; set; }

        [ModelProperty("QualifiedName", RetentionType.Helper)]
        string QualifiedName { get; }

        [ModelProperty("HasChangedDate", RetentionType.Helper)]
        bool HasChangedDate { get; }

        [ModelProperty("UsePaging", RetentionType.Reference)]
        bool UsePaging { get; set; }

        [ModelProperty("PageSize", RetentionType.Reference)]
        int PageSize { get; set; }

        string ExampleUri { get; }

        DataType ReturnType { get; }

        bool Edit();
    }
}
