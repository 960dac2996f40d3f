/*
 * Extends the OData service base contract with the read-only feed and metadata documents, the
 * allowed user role identifiers and a published-entity query. The dependency builder turns the two
 * documents into contracts and matches the role identifiers against the project's user roles.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "PublishedOdataService")]
    public interface IPublishedOdataService : IPublishedOdataServiceBase, ISecuredDocument
    {
        [ModelProperty("ODataServiceFeed", RetentionType.Duplicate)]
        string ODataServiceFeedString { get; }

        [ModelProperty("ODataMetadata", RetentionType.Duplicate)]
        string ODataMetadataString { get; }

        [ModelProperty("AllowedUserRoles", RetentionType.Duplicate)]
        IList<UserRoleIdentifier> AllowedUserRoleIds { get; }

        /// <summary>
        ///  Returns true if the entityId is published
        /// </summary>
        bool IsPublished(EntityIdentifier entityId);
    }
}
