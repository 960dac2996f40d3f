/*
 * Declares the model contract for one resource published by an OData service, registered under the
 * model name PublishedRestResource, with its exposed name, paging settings and documentation text.
 * Container and Path are redeclared with new, so callers going through this interface see the
 * container typed as IPublishedOdataServiceBase.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "PublishedRestResource")]
    public interface IPublishedOdataResource : IPublishedResource, IHasPublicDocumentation
    {
        [UsedImplicitly]
        new IPublishedOdataServiceBase Container { get; set; }

        [ModelProperty("Path", RetentionType.Default)]
        new string Path { get; set; }

        [ModelProperty("ExposedName", RetentionType.Default)]
        string ExposedName { get; set; }

        /// <summary>
        /// QualifiedName and HasChangedDate have getters only and Duplicate retention, unlike the
        /// settable properties with Default or Simple retention.
        /// </summary>
        [ModelProperty("QualifiedName", RetentionType.Duplicate)]
        string QualifiedName { get; }

        [ModelProperty("HasChangedDate", RetentionType.Duplicate)]
        bool HasChangedDate { get; }

        [ModelProperty("UsePaging", RetentionType.Default)]
        bool UsePaging { get; set; }

        [ModelProperty("PageSize", RetentionType.Default)]
        int PageSize { get; set; }

        [ModelProperty("Summary", RetentionType.Simple)]
        string Summary { get; set; }

        [ModelProperty("Description", RetentionType.Simple)]
        string Description { get; set; }
    }
}
