using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Represents a published OData service
    /// </summary>
    [ModelInterface("Integration", "PublishedODataService")]
    public interface IPublishedODataService : IPublishedODataServiceBase
    {

        /// <summary>
        /// Gets or sets the OData schema
        /// </summary>
        /// <value>
        /// The OData schema
        /// </value>
        [ModelProperty("ODataServiceFeed", RetentionType.Computed)]
        string ODataServiceFeedString { get; }

        /// <summary>
        /// Gets or sets the OData metadata
        /// </summary>
        /// <value>
        /// The OData metadata
        /// </value>
        [ModelProperty("ODataMetadata", RetentionType.Computed)]
        string ODataMetadataString { get; }

        /// <summary>
        /// Gets or sets the allowed user roles
        /// </summary>
        /// <value>
        /// The allowed user roles
        /// </value>
        [ModelProperty("AllowedUserRoles", RetentionType.Computed)]
        IList<UserRoleIdentifier> AllowedUserRoleIds { get; }

        /// <summary>
        /// Checks if an entity is published by this service.
        /// </summary>
        /// <param name="entityId">The id of the entity to check</param>
        /// <returns>True when the entity is published</returns>
        bool IsPublished(EntityIdentifier entityId);
    }
}
