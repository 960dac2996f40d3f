/*
 * Splits a URL template into route segments by scanning for brace-delimited parameters, resolving
 * each name against the container's parameters, and records the segments and the value kinds of
 * the parameters they bind. Update must run before the members that read ParsedUrl, which starts
 * empty: CanUrlBeParsed, GenerateExampleUrl, GetUrlSegments, CollectIdentifiers and the segment
 * checks in Check. Subclasses decide how id, primitive and attribute segments are built and which
 * parameters travel in the query string. Check turns parse errors and textual URL rules into
 * problems attached to the container's URL property.
 */
using System.Text.RegularExpressions;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Url;

public abstract class ParsedUrlContainer
{
    /// <summary>
    /// Accepts one or more ASCII letters, digits and the other listed characters, including both
    /// braces; Check returns before an empty URL would reach it.
    /// </summary>
    private static readonly Regex urlRegexMultipleUrlParameters = new(@"^[a-zA-Z0-9-_./{}]+$", RegexOptions.Compiled);

    public List<IRouteSegment> ParsedUrl { get; private set; } = new();

    /// <summary>
    /// Also true for an empty list, as before Update or after parsing an empty URL.
    /// </summary>
    public bool CanUrlBeParsed => !ParsedUrl.Any(s => s is ErrorParameterRouteSegment);

    /// <summary>
    /// Null until Update first runs.
    /// </summary>
    public string CurrentlyParsedFor { get; private set; }


    public Dictionary<Identifier, DataTypeKind> CurrentlyParsedForTypes { get; private set; } = new();

    protected IHasUrl UrlContainer { get; }

    public abstract bool SupportsQueryStringParameters { get; }

    public static readonly DataTypeKind[] AllowedTypes =
    {
        DataTypeKind.Integer, DataTypeKind.Decimal, DataTypeKind.Boolean, DataTypeKind.String,
        DataTypeKind.AnyEnumeration, DataTypeKind.Enumeration
    };

    protected abstract string ContainerType { get; }
    protected ParsedUrlContainer(IHasUrl container)
    {
        this.UrlContainer = container;
    }

    public override string ToString() => string.Join("", ParsedUrl.Select(s => s.ToString()));

    public string GenerateExampleUrl(string urlPrefix) =>
        string.IsNullOrEmpty(UrlContainer.Url)
            ? urlPrefix
            : urlPrefix + string.Join("", ParsedUrl.Select(s => s.GenerateExample())) + GenerateExampleQueryString();

    public IList<UrlSegment> GetUrlSegments() => this.ParsedUrl.Select(s => s.UrlSegment).ToList();

    /// <summary>
    /// The text is stored, then parsed, then the type map is built from the new segments. Id
    /// segments always map to Integer, attribute segments to their attribute's kind and primitive
    /// segments to the parameter's own kind. Any other parameter segment type throws
    /// ArgumentException.
    /// </summary>
    public void Update(string url)
    {
        this.CurrentlyParsedFor = url;
        ParsedUrl = ParseUrlInContext(url);
        this.CurrentlyParsedForTypes = ParsedUrl.OfType<IParameterRouteSegment>()
            .Select(s => s switch
            {
                ParameterAttributeRouteSegment a => (id: a.UrlParameter.Identifier, type: a.Attribute.Type.GetDataType().Kind),
                IdParameterAttributeRouteSegment id => (id: id.UrlParameter.Identifier, type: DataTypeKind.Integer),
                PrimitiveParameterRouteSegment primitive => (id: primitive.UrlParameter.Identifier, type: primitive.UrlParameter.Type.Kind),
                _ => throw new ArgumentException(nameof(s))
            }).ToDictionarySafe(kv => kv.id, kv => kv.type);
    }

    /// <summary>
    /// Resolves the text between one pair of braces. "order" binds the parameter itself, "order/Id"
    /// binds its id if it is an object, and "order/Name" binds an attribute of its entity. An
    /// unknown name, more than one slash or an unmatched attribute gives an error segment that
    /// keeps the raw text.
    /// </summary>
    private IRouteSegment CreateParameterRouteSegment(string buffer)
    {
        var segments = buffer.Split('/');
        // Only the first parameter with a matching name is used.
        var urlParameter = this.UrlContainer.GetParameters().FirstOrDefault(p => p.Name == segments.FirstOrDefault());
        if (urlParameter == null)
        {
            return new ErrorParameterRouteSegment(this.UrlContainer, buffer, true, true);
        }

        if (segments.Length == 1)
        {
            return CreateParameterRouteSegment(urlParameter);
        }
        if (segments.Length != 2)
        {
            return new ErrorParameterRouteSegment(this.UrlContainer, buffer, true, true);
        }
        if (segments[1] == "Id" && urlParameter.Type.IsObject)
        {
            return CreateParameterIdRouteSegment(urlParameter);
        }
        // A failed resolve gives null, which the null-conditional chain carries through to the
        // error segment below.
        var entity = urlParameter.Type.EntityId.Resolve<IEntity>(urlParameter);
        var attr = entity?.GetAttributes()?.FirstOrDefault(a => a.Name == segments[1]);
        if (attr != null)
        {
            return CreateParameterAttributeRouteSegment(urlParameter, attr);
        }

        return new ErrorParameterRouteSegment(this.UrlContainer, buffer, true, true);
    }

    /// <summary>
    /// Scans character by character, flushing the buffer at each brace. For "orders/{order}/items"
    /// this gives static "orders/", the segment for "order", then static "/items". A URL without
    /// braces becomes one static segment, and null or empty gives an empty list.
    /// </summary>
    public List<IRouteSegment> ParseUrlInContext(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return new List<IRouteSegment>();
        }

        if (!(url.Contains('{') || url.Contains('}')))
        {
            return new List<IRouteSegment>{new StaticRouteSegment(this.UrlContainer, url)};
        }

        var parts = new List<IRouteSegment>();
        var buffer = "";
        var inParameter = false;
        foreach (var c in url)
        {
            switch (c)
            {
                case '{':
                    // A second '{' turns the open text into an error and stays inside a parameter,
                    // so "{a{b}" gives an error for "a" and then resolves "b".
                    if (inParameter)
                    {
                        parts.Add(new ErrorParameterRouteSegment(this.UrlContainer, buffer, true, false));
                        buffer = "";
                    }
                    else
                    {
                        // A URL that begins with '{' adds a static segment with empty text first.
                        parts.Add(new StaticRouteSegment(this.UrlContainer, buffer));
                        buffer = "";
                        inParameter = true;
                    }

                    break;
                case '}':
                    if (inParameter)
                    {
                        parts.Add(CreateParameterRouteSegment(buffer));
                        buffer = "";
                        inParameter = false;
                    }
                    else
                    {
                        // A '}' outside a parameter turns the preceding static text into an error,
                        // so "a}b" gives an error for "a" and a static "b".
                        parts.Add(new ErrorParameterRouteSegment(this.UrlContainer, buffer, false, true));
                        buffer = "";
                    }

                    break;
                default:
                    buffer += c;
                    break;
            }
        }

        // An unclosed parameter at the end becomes an error segment. Trailing static text is kept
        // only when non-empty.
        if (inParameter)
        {
            parts.Add(new ErrorParameterRouteSegment(this.UrlContainer, buffer, true, false));
        }
        else if (buffer != "")
        {
            parts.Add(new StaticRouteSegment(this.UrlContainer, buffer));
        }

        return parts;
    }

    public IEnumerable<Identifier> CollectIdentifiers() =>
        this.ParsedUrl.SelectMany(s => s.CollectIdentifiers());

    /// <summary>
    /// Nothing is reported for an empty URL. The segment checks read ParsedUrl rather than url, so
    /// they reflect the last Update. Every error is attached to the container's "URL" property.
    /// </summary>
    public void Check(IProblems problems, string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        if (url.StartsWith("/"))
        {
            problems.AddError(ProblemDescriptions.CE0899__URL_MUST_NOT_START_WITH_SLASH).AtProperty(this.UrlContainer, "URL");
        }

        // Query-string parameter names are passed so the check can account for parameters that do
        // not appear in the path.
        foreach (var missingParameter in this.MissingParameters(UrlContainer.GetParameters(),
                     GetQueryStringParameters().Select(p => p.Name)))
        {
            problems.AddError(ProblemDescriptions.CE5601__URL_MISSES_PARAMETER(ContainerType, missingParameter.Name)).AtProperty(UrlContainer, "URL");
        }

        foreach (var duplicateName in this.DuplicateParameters(UrlContainer.GetParameters()))
        {
            problems.AddError(ProblemDescriptions.CE5604__ONLY_ONE_URL_PARAMETER_PER_CONTAINER_PARAMETER(ContainerType, duplicateName.Name)).AtProperty(UrlContainer, "URL");
        }

        foreach (var npeParameter in this.NpeParameters(UrlContainer.GetParameters()))
        {
            problems.AddError(ProblemDescriptions.CE5605__ONLY_PERSISTABLE_ENTITIES_CAN_BE_USED_IN_AN_URL(npeParameter.Type.EntityId.FullName)).AtProperty(UrlContainer, "URL");
        }

        foreach (var errorRouteSegment in ParsedUrl.OfType<ErrorParameterRouteSegment>())
        {
            problems.AddError(ProblemDescriptions.CE5606__URL_SEGMENT_CANNOT_BE_RESOLVED_TO_ATTRIBUTE(errorRouteSegment.Source)).AtProperty(UrlContainer, "URL");
        }
        foreach (var notAllowedAttribute in this.NotAllowedAttributes())
        {
            problems.AddError(ProblemDescriptions.CE5607__ATTRIBUTE_TYPE_NOT_ALLOWED(notAllowedAttribute.FullName, notAllowedAttribute.Type.GetDataType().ToString())).AtProperty(UrlContainer, "URL");
        }
        foreach (var npeParameter in this.NotAllowedPrimitives())
        {
            problems.AddError(ProblemDescriptions.CE5611__PARAMETER_TYPE_NOT_ALLOWED(npeParameter.Name, npeParameter.Type.Kind.ToString())).AtProperty(UrlContainer, "URL");
        }

        foreach (var queryStringParameter in this.SearchAndURLParameters(GetQueryStringParameters().Select(p => p.Name)))
        {
            problems.AddError(ProblemDescriptions.CE5612__SEARCH_PARAMETERS_CANNOT_BE_URL_PARAMETERS(ContainerType, queryStringParameter.Name)).AtProperty(UrlContainer, "URL");
        }
        // Broken segments are reported one by one above, and this adds a single error for the
        // whole URL.
        if (!this.CanUrlBeParsed)
        {
            problems.AddError(ProblemDescriptions.CE5603__URL_CANNOT_BE_PARSED(url)).AtProperty(UrlContainer, "URL");
        }

        if (!urlRegexMultipleUrlParameters.IsMatch(url))
        {
            problems.AddError(ProblemDescriptions.CE0563__URL_CONTAINS_INVALID_CHARACTERS).AtProperty(UrlContainer, "URL");
        }

        // "//" means an empty segment between slashes. Segments that are exactly "." or ".." are
        // reported separately as relative paths.
        if (url.Contains("//"))
        {
            problems.AddError(ProblemDescriptions.CE0564__URLS_WITH_EMPTY_SEGMENT_ARE_NOT_ALLOWED).AtProperty(UrlContainer, "URL");
        }

        var contnainsRelativeUri = url.Split('/').Any(segment => segment is "." or "..");
        if (contnainsRelativeUri)
        {
            problems.AddError(ProblemDescriptions.CE0565__RELATIVE_URLS_ARE_NOT_ALLOWED).AtProperty(UrlContainer, "URL");
        }
    }

    /// <summary>
    /// The true flag marks an explicit "/Id" suffix, unlike the bare-object case in the overload
    /// below.
    /// </summary>
    private IRouteSegment CreateParameterIdRouteSegment(ICallableDocumentParameter urlParameter) =>
        new IdParameterAttributeRouteSegment(urlParameter, CreateIdUrlSegment(urlParameter.Name), true);

    /// <summary>
    /// Primitive types are built by the subclass, and an object binds its id without a suffix. Any
    /// other type gives an error named after the parameter.
    /// </summary>
    private IRouteSegment CreateParameterRouteSegment(ICallableDocumentParameter parameter)
    {
        if (parameter.Type.IsPrimitive)
        {
            return CreatePrimitiveRouteSegment(parameter);
        }

        if (parameter.Type.IsObject)
        {
            return new IdParameterAttributeRouteSegment(parameter, CreateIdUrlSegment(parameter.Name), false);
        }

        return new ErrorParameterRouteSegment(this.UrlContainer, parameter.Name, true, true);
    }

    protected abstract IRouteSegment CreateParameterAttributeRouteSegment(ICallableDocumentParameter urlParameter,
        IAttr attribute);

    protected abstract IRouteSegment CreatePrimitiveRouteSegment(ICallableDocumentParameter parameter);

    protected abstract UrlSegment CreateIdUrlSegment(string name);

    /// <summary>
    /// Builds "?name=value&amp;..." or returns "" when there are no query-string parameters.
    /// Boolean is tested before the numeric guard. An unresolved enumeration adds nothing after
    /// "=", and other kinds give "my-" plus the lowercased name, so "Search" gives
    /// "Search=my-search".
    /// </summary>
    private string GenerateExampleQueryString() =>
        !GetQueryStringParameters().Any()
            ? ""
            : "?" + string.Join("&", GetQueryStringParameters().Select(qp =>
            {
                var parameterValue = qp.Type.Kind switch
                {
                    DataTypeKind.Boolean => "true",
                    _ when qp.Type.IsNumeric => "12345678",
                    DataTypeKind.Enumeration => qp.Type.EnumerationId.Resolve<Zenranix.Modeler.Enumerations.IEnumeration>(qp)
                        ?.Values?.FirstOrDefault()?.CaptionText?.CurrentText,
                    _ => ("my-" + qp.Name).ToLower()
                };
                return qp.Name + "=" + parameterValue;
            }));

    /// <summary>
    /// Uses the same choices as the query string but as expression literals: "true()" for booleans,
    /// a quoted caption for enumerations, and otherwise the quoted text lowercased as a whole, so
    /// "Search" gives 'my-search'. An unresolved enumeration gives ''.
    /// </summary>
    public static string CreateExampleValue(ICallableDocumentParameter parameter) =>
        parameter.Type.Kind switch
        {
            DataTypeKind.Boolean => "true()",
            _ when parameter.Type.IsNumeric => "12345678",
            DataTypeKind.Enumeration => ("'" + parameter.Type.EnumerationId.Resolve<Zenranix.Modeler.Enumerations.IEnumeration>(parameter)
                                         ?.Values?.FirstOrDefault()?.CaptionText?.CurrentText + "'"),
            _ => ("'my-" + parameter.Name + "'").ToLower()
        };

    public abstract void AddToQueryStringParameters(ICallableDocumentParameter parameter);

    public abstract void RemoveFromQueryStringParameters(ICallableDocumentParameter parameter);

    public abstract IEnumerable<ICallableDocumentParameter> GetQueryStringParameters();

    /// <summary>
    /// Compares by name, not by reference.
    /// </summary>
    public bool IsQueryStringParameter(ICallableDocumentParameter parameter) =>
        GetQueryStringParameters().Any(p => p.Name == parameter.Name);
}
