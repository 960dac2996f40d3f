/*
 * Declares the System.Text.Json models for catalog replies: search results, a service's versions
 * with their endpoints, and a single endpoint with its service version, contracts and entities.
 * Every model but Link derives from TextJsonSerializationBase, so JSON properties with no matching
 * member are kept rather than dropped. Some list properties start as empty lists so an omitted
 * array reads as empty, while lists with no initializer stay null when the JSON has no such array.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataHubConnector.CatalogNew;
#nullable disable
public class SearchResponse : TextJsonSerializationBase
{
    /// <summary>
    /// Builds a new instance on each access, so one caller filling in its list cannot affect
    /// another caller's empty result.
    /// </summary>
    public static SearchResponse Empty => new SearchResponse();
    public List<Data> Data { get; init; } = new();
    public int TotalResults { get; init; }
}

public class Data : TextJsonSerializationBase
{
    public string Uuid { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Version { get; set; }
    public string ServiceType { get; set; }
    /// <summary>
    /// Within this namespace, this name refers to the Environment model below, not to
    /// System.Environment.
    /// </summary>
    public Environment Environment { get; set; }
    public Application Application { get; set; }
    public bool Validated { get; set; }
}

public class Environment : TextJsonSerializationBase
{
    public string Name { get; init; }
    public string Location { get; init; }
}

public class Application : TextJsonSerializationBase
{
    public string Icon { get; init; }
}

public class ServiceVersionsResponse : TextJsonSerializationBase
{
    public string Name { get; init; }
    public Application Application { get; init; }
    /// <summary>
    /// Has no initializer, so it is null when the reply has no versions array; readers must check.
    /// </summary>
    public List<ServiceVersionWithEndpoints> Versions { get; init; }
}

public class ServiceVersionWithEndpoints : TextJsonSerializationBase
{
    public string Version { get; init; }
    public string Description { get; init; }
    public string Type { get; init; }
    public List<Endpoint> Endpoints { get; init; }
}

public class ServiceVersion : TextJsonSerializationBase
{
    public string Version { get; init; }
    public string Description { get; init; }
    public Service Service { get; init; }
    public string Type { get; init; }
    public List<Contract> Contracts { get; init; } = [];
    public List<Entity> Entities { get; init; } = [];
}

/// <summary>
/// Declares its own Environment, which hides the one on Endpoint, so an endpoint read from this
/// reply also carries its application.
/// </summary>
public class EndpointResponse : Endpoint
{
    public string Location { get; init; }
    public ServiceVersion ServiceVersion { get; init; }
    public EnvironmentWithApplication Environment { get; init; }
}

public class Entity : TextJsonSerializationBase
{
    public string EntitySetName { get; init; }
    public string EntityTypeName { get; init; }
    public bool Validated { get; init; }
}

public class Service : TextJsonSerializationBase
{
    public string Name { get; init; }
}

public class Endpoint : TextJsonSerializationBase
{
    public bool Validated { get; init; }
    public string Uuid { get; init; }
    /// <summary>
    /// Read from the JSON as a DateTime; a value the serializer cannot parse fails the whole
    /// deserialization.
    /// </summary>
    public DateTime LastUpdated { get; init; }
    public Environment Environment { get; init; }
}

public class EnvironmentWithApplication : Environment
{
    public Application Application { get; init; }
}


public class Contract : TextJsonSerializationBase
{
    public string Type { get; set; }
    public string SpecificationVersion { get; set; }

    public List<Document> Documents { get; init; } = [];

}

public class Document : TextJsonSerializationBase
{
    public string Contents { get; set; }
}

#nullable restore
/// <summary>
/// JSON members with no matching property land in AdditionalProperties, so a reply is not lost when
/// the catalog adds fields.
/// </summary>
public abstract class TextJsonSerializationBase
{
    private IDictionary<string, JsonElement> additionalProperties;

    [JsonExtensionData]
    public IDictionary<string, JsonElement> AdditionalProperties
    {
        // Created on first read, so callers never see null even when the JSON had no unmapped
        // members.
        get => additionalProperties ??= new Dictionary<string, JsonElement>();
        set => additionalProperties = value;
    }
}

/// <summary>
/// Does not derive from TextJsonSerializationBase, so any link members other than Rel and Href are
/// discarded on reading.
/// </summary>
public class Link
{
    /// <summary>
    /// Marks the setters as used, because only the serializer assigns these properties.
    /// </summary>
    [UsedImplicitly]
    public string Rel { get; set; }
    [UsedImplicitly]
    public string Href { get; set; }
}
