/*
 * Declares the editable settings shared by published OData services: naming, path, version,
 * documentation, published resources and authentication setup, plus a path overlap test. TokenUri,
 * ExampleUri and PublishAssociations carry no ModelProperty attribute here; the implementing class
 * attributes PublishAssociations itself.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "PublishedRestServiceBase")]
    public interface IPublishedOdataServiceBase : INamedDocument
    {
        [ModelProperty("NamespaceName", RetentionType.Default)]
        string NamespaceName { get; set; }
        
        [ModelProperty("Path", RetentionType.Default)]
        string Path { get; set; }

        [ModelProperty("ServiceName", RetentionType.Simple)]
        string ServiceName { get; set; }

        [ModelProperty("Summary", RetentionType.Simple)]
        string Summary { get; set; }

        [ModelProperty("Description", RetentionType.Simple)]
        string Description { get; set; }

        [ModelProperty("Version", RetentionType.Default)]
        string Version { get; set; }

        string TokenUri { get; }

        string ExampleUri { get; }

        [ModelProperty("Resources", RetentionType.Default)]
        IList<PublishedOdataResource> Resources { get; }
        
        [ModelProperty("AuthenticationMicroflow", RetentionType.Default)]
        MicroflowIdentifier AuthenticationMicroflowId { get; set; }
        
        [ModelProperty("AuthenticationTypes", RetentionType.Simple)]
        IList<RestAuthenticationType> AuthenticationTypes { get; }

        bool PublishAssociations { get; set; }

        /// <summary>
        /// As implemented in PublishedOdataServiceBase, true when this service's path equals the
        /// target's or extends it with a segment naming one of the target's resources.
        /// </summary>
        bool PathOverlaps(IPublishedOdataServiceBase target);
    }
}
