/*
 * Holds the read-only data for one hub service summary: name, version, application id and icon,
 * environment, description, catalog link, contact and tags. The constructor copies each argument
 * into a get-only property. Everything except the tag list may be null.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.View
{
    public class DataHubServiceSummaryModel
    {
        public string Name { get; }
        public string Version { get; }
        public string ApplicationId { get; }
        [CanBeNull]
        public Image ApplicationIcon { get; }
        [CanBeNull]
        public string EnvironmentName { get; }
        public EnvironmentType EnvironmentType { get; }
        [CanBeNull]
        public string Description { get; }
        [CanBeNull]
        public Uri CatalogUrl { get; }
        [CanBeNull]
        public string Contact { get; }
        [NotNull]
        public IEnumerable<DataHubTagData> Tags { get; }

        public DataHubServiceSummaryModel(
            string name,
            string version,
            string applicationId,
            Image applicationIcon,
            EnvironmentType environmentType,
            [CanBeNull] string environmentName = null,
            [CanBeNull] string description = null,
            [CanBeNull] Uri catalogUrl = null,
            [CanBeNull] string contact = null,
            [CanBeNull] IEnumerable<DataHubTagData> tags = null
        )
        {
            Name = name;
            Version = version;
            ApplicationId = applicationId;
            ApplicationIcon = applicationIcon;
            EnvironmentName = environmentName;
            EnvironmentType = environmentType;
            Description = description;
            CatalogUrl = catalogUrl;
            Contact = contact;
            // A null tag list becomes an empty sequence, so `Tags` is never null and callers can
            // enumerate it without checking.
            Tags = tags ?? Enumerable.Empty<DataHubTagData>();
        }
    }
}
