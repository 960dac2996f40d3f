/*
 * A model interface for a published REST service document. It has a namespace name and path, token
 * and example URIs that implementations supply, and the list of resources it exposes, along with
 * methods to create and remove those resources.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "PublishedRestServiceBase")]
    public interface IPublishedRestServiceBase : INamedDocument
    {
        [ModelProperty("NamespaceName", RetentionType.Reference)]
        string NamespaceName { get; set; }

        [ModelProperty("Path", RetentionType.Reference)]
        string Path { get; set; }

        string TokenUri { get; }
        string ExampleUri { get; }

        [ModelProperty("Resources", RetentionType.Reference)]
        IList<IPublishedRestResource> Resources { get; }

        void RemoveResource(IPublishedRestResource obj);
        /// <summary>
        /// Given false, this overload adds a new empty resource at once; given true, it adds the
        /// resource only if Edit returns true. The other overload edits the resource it is given.
        /// </summary>
        void CreateRestResource(bool edit);
        void CreateRestResource(IPublishedRestResource resource);


    }
}
