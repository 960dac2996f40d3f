/*
 * Plain data classes for catalog content. A search yields Entity items, each pointing to its
 * publisher and the environments it was published in. Service details bundle a Service with its
 * Contracts. Links are Rel/Href pairs, and Environment derives its self link from them. Publisher
 * and CatalogPublishedBy define value equality on publisher name and version only, so summaries,
 * descriptions and environments don't affect comparison or grouping.
 */
using Newtonsoft.Json;
using Zenranix.Modeler.Integration.JsonSchema;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;

namespace Zenranix.Modeler.Integration.Catalog {
    public class Contract {
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public class Environment {
        public string Name { get; set; }
        public string Location { get; set; }
        public List<CatalogLink> Links { get; set; }
        /// <summary>
        /// Rel is compared with case-sensitive ordinal equality, so only an exact "Self" matches.
        /// The first match wins, and the result is null when Links is null, empty or has no such
        /// entry.
        /// </summary>
        public string SelfLink { // Derived from Links
            get {
                if (Links == null) return null;
                return Links.FirstOrDefault(link => link.Rel == "Self")?.Href;
            }
        }
    }

    public class Publisher {
        public string Name { get; set; }
        public string VersionText { get; set; }
        public string Summary { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Only Name and VersionText are hashed, each null counting as 0, so publishers that are
        /// equal under Equals share a hash.
        /// </summary>
        public override int GetHashCode() {
            return Zenranix.Modeler.Utility.HashUtil.Combine(
                Name?.GetHashCode() ?? 0,
                VersionText?.GetHashCode() ?? 0
            );
        }

        public override bool Equals(object obj) {
            if (!(obj is Publisher item)) return false;
            return string.Equals(item.Name, Name) && string.Equals(item.VersionText, VersionText);
        }
    }

    public class SearchResult {
        public List<Entity> Results { get; set; } = new List<Entity>();

        /// <summary>
        /// Results is initialised to a new empty list, so each call returns a distinct instance
        /// whose Results is non-null and empty.
        /// </summary>
        public static SearchResult Empty() {
            return new SearchResult { };
        }
    }

    public class Entity {
        public string Summary { get; set; }
        public string DataType { get; set; }
        public string ContractType { get; set; }
        public string Description { get; set; }
        public List<CatalogLink> Links { get; set; }
        public string VersionText { get; set; }
        public bool IsPartOfServiceFeed { get; set; }
        public string Name { get; set; } = string.Empty;
        public CatalogPublishedBy PublishedBy { get; set; }
    }

    public class CatalogLink {
        public string Rel { get; set; }
        public string Href { get; set; }
    }

    public class CatalogPublishedBy {
        public string PublisherType { get; set; }
        public Publisher Publisher { get; set; }
        public List<Environment> PublishedInEnvironments { get; set; }

        /// <summary>
        /// A null Publisher reads as a null name and version, so it equals a Publisher whose Name
        /// and VersionText are both null. PublisherType and PublishedInEnvironments play no part.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is CatalogPublishedBy rhs) {
                return rhs.Publisher?.Name == this.Publisher?.Name &&
                    rhs.Publisher?.VersionText == this.Publisher?.VersionText;
            }
            return false;
        }

        /// <summary>
        /// The hash comes from Publisher's own hash of name and version; a null Publisher passes 0
        /// instead.
        /// </summary>
        public override int GetHashCode() {
            return Zenranix.Modeler.Utility.HashUtil.Combine(
                this.Publisher?.GetHashCode() ?? 0
            );
        }
    }

    public class Service {
        public string Name { get; set; }
        public string ContractType { get; set; }
        public List<CatalogLink> Links { get; set; }
    }

    public class ServiceDetails {
        public string VersionText { get; set; }
        public string PublishedOn { get; set; }
        public string Location { get; set; }
        public Service Service { get; set; }
        public List<Contract> Contracts { get; set; }
    }
}
