/*
 * Reads integration metadata for an API out of its AdditionalProperties JSON: owner contact,
 * application uuid, environment type, catalog and self links, tags, location, icon and business
 * events. Each extension method chains nullable JsonElement lookups with ?. so that a null at any
 * step short-circuits to null, or to an empty sequence where ?? [] follows. BusinessEvent and
 * Attribute wrap single JSON elements and read their properties anew on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Zenranix.BusinessEvents.SyviNor.Util;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

static internal class ApiExtensions
{
	/// <summary>
	/// The technical owner's name wins. The business owner's name is used only when the technical
	/// owner, its name or a non-empty string is missing.
	/// </summary>
	public static string? Contact(this IApi self) =>
		self.TechnicalOwner()?.GetPropertyOrDefault("name")?.GetNonEmptyStringOrDefault()  ??
		self.BusinessOwner()?.GetPropertyOrDefault("name")?.GetNonEmptyStringOrDefault();

	private static JsonElement? BusinessOwner(this IApi self) => self.Application()?.GetPropertyOrDefault("businessOwner");

	private static JsonElement? TechnicalOwner(this IApi self) => self.Application()?.GetPropertyOrDefault("technicalOwner");

	public static string? ApplicationUuid(this IApi self) => self.Application()?.GetPropertyOrDefault("uuid")?.GetStringOrDefault();

	private static JsonElement? Application(this IApi self) => self.AdditionalProperties.GetOrNull("application");

	/// <summary>
	/// An absent type gives null rather than Other, while any present string is parsed, so an
	/// unknown value like "staging" becomes Other.
	/// </summary>
	public static EnvironmentType? EnvironmentType(this IApi self) => 
		self.Environment()?.GetPropertyOrDefault("type")?.GetStringOrDefault() switch
		{
			null => null,
			{} s => s.ParseEnvironmentType()
		};

	private static JsonElement? Environment(this IApi self) => self.AdditionalProperties.GetOrNull("environment");

	private static JsonElement? Links(this IApi self) => self.AdditionalProperties.GetOrNull("links");

	/// <summary>
	/// The match on rel uses case-sensitive string equality, and with duplicate rel entries the
	/// first one in array order supplies the href.
	/// </summary>
	private static string? LinkHref(this IApi self, string rel) => self.Links()?.EnumerateArrayOrDefault()?.
		FirstOrDefault(v => v.GetPropertyOrDefault("rel")?.GetStringOrDefault() == rel).GetPropertyOrDefault("href")?.GetStringOrDefault();

	public static string? CatalogUrl(this IApi self) => self.LinkHref("Catalog");

	public static string? GetEndpointUri(this IApi self) => self.LinkHref("Self");

	/// <summary>
	/// Tag entries without a string name are dropped rather than yielded as null.
	/// </summary>
	public static IEnumerable<string> Tags(this IApi self) => 
		self.AdditionalProperties.GetOrNull("tags")?.EnumerateArrayOrDefault()?.
		Select(element => element.GetPropertyOrDefault("name")?.GetStringOrDefault()).WhereNotNull() ?? [];

	public static string? Location(this IApi self) =>
		self.AdditionalProperties.GetOrNull("location")?.GetNonEmptyStringOrDefault();

	/// <summary>
	/// GetBytesFromBase64 throws instead of returning null when the icon value is not a valid
	/// base64 string.
	/// </summary>
	public static byte[]? IconBytes(this IApi self) =>
		self.AdditionalProperties.GetOrNull("icon")?.GetBytesFromBase64();

	/// <summary>
	/// Create returns null for entries lacking a non-empty name, and WhereNotNull removes those.
	/// </summary>
	public static IEnumerable<BusinessEvent> BusinessEvents(this IApi self) =>
		self.AdditionalProperties.GetOrNull("businessEvents")?.EnumerateArrayOrDefault()?.
		Select(BusinessEvent.Create).WhereNotNull() ?? [];

	/// <summary>
	/// Matching happens after lowercasing, so "Production" maps to Production, and "free app" is
	/// treated the same as "sandbox".
	/// </summary>
	private static EnvironmentType ParseEnvironmentType(this string s) =>
		s.ToLower() switch
		{
			"production" => Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.EnvironmentType.Production,
			"non-production" => Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.EnvironmentType.NonProduction,
			"sandbox" or "free app" => Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.EnvironmentType.Sandbox,
			_ => Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.EnvironmentType.Other
		};
}

/// <summary>
/// Instances come only from Create, which ensures "name" is a non-empty string, so Name can use the
/// throwing GetProperty.
/// </summary>
internal class BusinessEvent
{
	private readonly JsonElement element;

	private BusinessEvent(JsonElement element) => this.element = element;

	public static BusinessEvent? Create(JsonElement element) => 
		string.IsNullOrEmpty(element.GetPropertyOrDefault("name")?.GetStringOrDefault()) ? null : new BusinessEvent(element);

	public string? Name => this.element.GetProperty("name").GetString();

	public string? FullyQualifiedName => this.element.GetPropertyOrDefault("fullyQualifiedName")?.GetStringOrDefault();

	public string? Description => this.element.GetPropertyOrDefault("description")?.GetStringOrDefault();

	public string? ChannelId => this.element.GetPropertyOrDefault("channelId")?.GetStringOrDefault();

	/// <summary>
	/// A missing flag reads as false, but a present non-boolean value makes GetBoolean throw.
	/// </summary>
	public bool CanPublish => this.element.GetPropertyOrDefault("canPublish")?.GetBoolean() ?? false;

	public bool CanSubscribe => this.element.GetPropertyOrDefault("canSubscribe")?.GetBoolean() ?? false;

	/// <summary>
	/// Null means the count is absent, which differs from an explicit 0.
	/// </summary>
	public int? TotalAttributes => this.element.GetPropertyOrDefault("totalAttributes")?.GetInt32();

	/// <summary>
	/// Unlike business events, attributes are not filtered, and a new wrapper is built for each
	/// element on every enumeration.
	/// </summary>
	public IEnumerable<Attribute> Attributes => 
		this.element.GetPropertyOrDefault("attributes")?.EnumerateArrayOrDefault()?.Select(e => new Attribute(e)) ?? [];
}

internal class Attribute
{
	private readonly JsonElement element;

	public Attribute(JsonElement element) => this.element = element;

	public string? Name => this.element.GetPropertyOrDefault("name")?.GetStringOrDefault();

	public string? TypeKind => this.element.GetPropertyOrDefault("typeKind")?.GetStringOrDefault();

	public string? TypeName => this.element.GetPropertyOrDefault("typeName")?.GetStringOrDefault();

	public string? Description => this.element.GetPropertyOrDefault("description")?.GetStringOrDefault();

}
