/*
 * Wraps one entity entry from a JSON API description and reads its fields on demand, giving null,
 * false or an empty sequence where a property is absent. Create refuses elements without a name,
 * so Name and Id are non-null for any instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.IntegrationOverview;

namespace Zenranix.Modeler.Integration.ODataServices.Consume
{
    using JsonElement = System.Text.Json.JsonElement;

    public class EntityApiElement {
        /// <summary>
        /// Kept as given and read again on every property access; nothing is cached.
        /// </summary>
        private readonly JsonElement element;

        private EntityApiElement(JsonElement element) {
            this.element = element;
        }

        public static EntityApiElement? Create(JsonElement element) {
            return GetName(element) != null ? new EntityApiElement(element) : null;
        }

        private static string? GetName(JsonElement element) {
            return element.GetPropertyOrDefault("name")?.GetStringOrDefault();
        }

        public string? Name => GetName(element);

        public string? EntityTypeName => element.GetPropertyOrDefault("entityTypeName")?.GetStringOrDefault();

        public string? EntitySetName => element.GetPropertyOrDefault("entitySetName")?.GetStringOrDefault();

        public string? Namespace => element.GetPropertyOrDefault("namespace")?.GetStringOrDefault();

        public RemoteId? RemoteIdentifier => RemoteId.CreateNullable(EntitySetName, EntityTypeName);

        public string? Id => Name;

        /// <summary>
        /// Takes the href of the first link whose rel is exactly Catalog, compared
        /// case-sensitively.
        /// </summary>
        public string?  CatalogUrl => Links?
            .EnumerateArrayOrDefault()?
            .FirstOrDefault(v => v.GetPropertyOrDefault("rel")?.GetStringOrDefault() == "Catalog")
            .GetPropertyOrDefault("href")?.GetStringOrDefault();

        private JsonElement? Links => element.GetPropertyOrDefault("links");

        /// <summary>
        /// A missing flag counts as false; the JSON key behind Creatable is insertable.
        /// </summary>
        public bool Creatable => element.GetPropertyOrDefault("insertable")?.GetBooleanOrDefault() ?? false;

        public bool Updatable => element.GetPropertyOrDefault("updatable")?.GetBooleanOrDefault() ?? false;

        public bool Deletable => element.GetPropertyOrDefault("deletable")?.GetBooleanOrDefault() ?? false;

        /// <summary>
        /// Attributes and associations come back as raw elements for callers to interpret.
        /// </summary>
        public IEnumerable<JsonElement> Attributes => element.GetPropertyOrDefault("attributes")?.EnumerateArrayOrDefault() ?? [];

        public IEnumerable<JsonElement> Associations => element.GetPropertyOrDefault("associations")?.EnumerateArrayOrDefault() ?? [];
    }
}
