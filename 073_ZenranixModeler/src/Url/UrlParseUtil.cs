/*
 * Models URL segments and checks that document URLs are unique. StaticRouteSegment and
 * PrimitiveParameterRouteSegment produce display and example text for the parts of a parsed URL.
 * UrlChecker compares every pair of documents whose URL is non-empty and does not start with '/'.
 * It reduces each URL to a per-segment pattern and reports one error for each pair that no segment
 * tells apart. The ParsedUrlContainer extensions select parameters that are missing, repeated, of
 * unsupported types or typed by non-persistable entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Url;

[Storage.ModelClass("Url", "UrlSegment", SdkName = "Url$UrlSegment")]
public abstract class UrlSegment : DocumentObject<IDocumentObject>
{
    protected UrlSegment(IDocumentObject container) : base(container)
    {
    }
}

[Storage.ModelClass("Url", "StaticUrlSegment", SdkName = "Url$StaticUrlSegment")]
public sealed class StaticUrlSegment : UrlSegment
{
    public const string DEFAULT_SEGMENT = "";

    private string segment;

    public StaticUrlSegment(IDocumentObject container) : base(container)
    {
        this.segment = DEFAULT_SEGMENT;
    }

    [Storage.ModelProperty("Segment", RetentionType.Default, SdkName = "segment")]
    public string Segment
    {
        get { return this.segment; }
        set { this.segment = value; }
    }
}

public class StaticRouteSegment : IRouteSegment
{
    public string Segment { get; }

    public UrlSegment UrlSegment { get; set; }

    /// <summary>
    /// Builds a matching StaticUrlSegment owned by the container and holding the same text; Segment
    /// cannot change afterwards, while UrlSegment can be replaced through its setter.
    /// </summary>
    public StaticRouteSegment(IDocumentObject container, string segment)
    {
        Segment = segment;
        UrlSegment = new StaticUrlSegment(container) { Segment = Segment };
    }

    public override string ToString()
    {
        return Segment;
    }

    public string GenerateExample()
    {
        return Segment;
    }

    /// <summary>
    /// Static text refers to no model element, so this returns an empty list.
    /// </summary>
    public IEnumerable<Identifier> CollectIdentifiers()
    {
        return new List<Identifier>();
    }
}

public class PrimitiveParameterRouteSegment : IParameterRouteSegment
{
    public ICallableDocumentParameter UrlParameter { get; }

    public UrlSegment UrlSegment { get; }

    public PrimitiveParameterRouteSegment(ICallableDocumentParameter parameter, UrlSegment urlSegment)
    {
        UrlParameter = parameter;
        UrlSegment = urlSegment;
    }

    public string GenerateExample()
    {
        // Parameter kinds not listed in AllowedTypes produce a placeholder instead of an example.
        if (!ParsedUrlContainer.AllowedTypes.Contains(UrlParameter.Type.Kind))
        {
            return "???";
        }

        // Example: a parameter named OrderId gives my-orderid.
        var exampleValue = $"my-{UrlParameter.Name}".ToLower();
        // The arms are tested in order: Boolean, then any numeric kind through the guard, then
        // Enumeration, which falls back to exampleValue when the enumeration or its first value
        // cannot be resolved.
        return UrlParameter.Type.Kind switch
        {
            DataTypeKind.Boolean => "true",
            _ when UrlParameter.Type.IsNumeric => "12345678",
            DataTypeKind.Enumeration => UrlParameter.Type.EnumerationId.Resolve<IEnumeration>(UrlParameter)?.Values?.FirstOrDefault()?.Name ?? exampleValue,
            _ => exampleValue,
        };
    }

    public IEnumerable<Identifier> CollectIdentifiers()
    {
        return new[] { UrlParameter.Identifier };
    }

    /// <summary>
    /// Produces expression-style values rather than URL text: true(), quoted strings, and the
    /// caption of the first enumeration value instead of its name; if that caption resolves to
    /// null, the result is two bare quotes.
    /// </summary>
    public string GenerateExampleValue()
    {
        if (!ParsedUrlContainer.AllowedTypes.Contains(UrlParameter.Type.Kind))
        {
            return "Error: parameters of this type are not supported in URLs";
        }

        return UrlParameter.Type.Kind switch
        {
            DataTypeKind.Boolean => "true()",
            _ when UrlParameter.Type.IsNumeric => "12345678",
            DataTypeKind.Enumeration => "'" + UrlParameter.Type.EnumerationId.Resolve<IEnumeration>(UrlParameter)?.Values?.FirstOrDefault()?.CaptionText?.CurrentText + "'",
            _ => $"'my-{UrlParameter.Name}'".ToLower(),
        };
    }

    public override string ToString()
    {
        // Example: a parameter named id prints as {id}.
        return $"{{{UrlParameter.Name}}}";
    }
}

[Service]
internal partial class UrlChecker : Projects.Checks.IProjectCheck
{
    public int Weight { get; } = 3;

    public void Check(Core.IProject project, Projects.Changes.ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
    {
        // Stores each reported pair with its two URLs in sorted order, so the same pair reached
        // from either side of the nested loop is reported only once.
        var doubleMatches = new HashSet<(string match1, string match2)>();
        var docsWithUrls = project
            .GetDocuments<INamedDocument>(Projects.ModuleTypeFilter.All, Projects.AppStoreModuleFilter.Both, false)
            .OfType<IHasUrl>()
            .Where(p => !string.IsNullOrEmpty(p.Url) && !p.Url.StartsWith("/"))
            .ToList();
        foreach (var iHasUrl in docsWithUrls)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var iHasUrlMatchPattern = CreateMatchPattern(iHasUrl);
            // Every ordered pair is visited, so each unordered pair is compared twice.
            foreach (var otherIHasUrl in docsWithUrls)
            {
                if (otherIHasUrl == iHasUrl)
                {
                    continue;
                }

                var otherIHasUrlMatchPattern = CreateMatchPattern(otherIHasUrl);
                // Only URLs with the same number of '/'-separated segments can collide; URLs of
                // different lengths are never reported.
                if (otherIHasUrlMatchPattern.Count == iHasUrlMatchPattern.Count)
                {
                    // Set to true when some segment tells the two URLs apart; an error is reported
                    // only if it stays false.
                    var anyCollision = false;
                    for (var i = 0; i < otherIHasUrlMatchPattern.Count; ++i)
                    {
                        // Both segments are partially parametrized, if both have static sections that differ the segments differ
                        if (otherIHasUrlMatchPattern[i].Contains('*') && iHasUrlMatchPattern[i].Contains('*'))
                        {
                            // Example: 'order-*' and 'invoice-*' have differing start sections, so
                            // they are told apart, but '*-x' and 'y-*' each have one empty section
                            // on each side and are not separated by this test.
                            var theirStart = TakeStartStaticSection(otherIHasUrlMatchPattern[i]);
                            var ourStart = TakeStartStaticSection(iHasUrlMatchPattern[i]);
                            if (!string.IsNullOrEmpty(theirStart) && !string.IsNullOrEmpty(ourStart) && ourStart != theirStart)
                            {
                                anyCollision = true;
                            }

                            var theirEnd = TakeEndStaticSection(otherIHasUrlMatchPattern[i]);
                            var ourEnd = TakeEndStaticSection(iHasUrlMatchPattern[i]);
                            if (!string.IsNullOrEmpty(theirEnd) && !string.IsNullOrEmpty(ourEnd) && ourEnd != theirEnd)
                            {
                                anyCollision = true;
                            }
                        }
                        // Both have static parts and they differ
                        else if (otherIHasUrlMatchPattern[i].Any(c => c != '*') && iHasUrlMatchPattern[i].Any(c => c != '*') && otherIHasUrlMatchPattern[i] != iHasUrlMatchPattern[i])
                        {
                            anyCollision = true;
                        }
                    }

                    if (!anyCollision)
                    {
                        var ordered = new[] { iHasUrl.Url, otherIHasUrl.Url }.OrderBy(x => x).ToArray();
                        // We report it as an error just once
                        if (doubleMatches.Contains((ordered[0], ordered[1])))
                        {
                            continue;
                        }

                        doubleMatches.Add((ordered[0], ordered[1]));

                        // Any IHasUrl that is not a microflow is labelled a page in the message.
                        var t1 = ((iHasUrl is IMicroflow) ? "microflow" : "page") + $" '{((INamedDocument)iHasUrl).Name}'";
                        var t2 = ((otherIHasUrl is IMicroflow) ? "microflow" : "page") + $" '{((INamedDocument)otherIHasUrl).Name}'";
                        // The error is attached to the URL property of both documents.
                        problems.AddError(ProblemDescriptions.CE0570__URL_NOT_UNIQUE(iHasUrl.Url, t1, otherIHasUrl.Url, t2))
                            .AtProperty(iHasUrl, "URL")
                            .AtProperty(otherIHasUrl, "URL");
                    }
                }
            }
        }
    }

    public void OnProjectClosed()
    {
    }

    /// <summary>
    /// Matches a parameter written as {word/Id}, for example {Order/Id}, which is reduced to the id
    /// marker.
    /// </summary>
    private static readonly Regex IdAttributeRegexInstance = new Regex("{\\w+/Id}");
    private static Regex IdAttributeRegex() => IdAttributeRegexInstance;

    /// <summary>
    /// Matches any other {word/word} parameter, for example {Order/Number}, which is reduced to a
    /// star.
    /// </summary>
    private static readonly Regex AttributeRegexInstance = new Regex("{\\w+/\\w+}");
    private static Regex AttributeRegex() => AttributeRegexInstance;

    private static string TakeStartStaticSection(string s)
    {
        // Takes characters up to the first '*' or '#'; for example, 'ord-*' gives 'ord-', and a
        // segment that starts with a marker gives an empty string.
        return new string(s.TakeWhile(c => c != '*' && c != '#').ToArray());
    }

    private static string TakeEndStaticSection(string s)
    {
        // Reads the segment from its end; for example, 'a-*-end' gives '-end'.
        return new string(s.Reverse().TakeWhile(c => c != '*' && c != '#').Reverse().ToArray());
    }

    /// <summary>
    ///     Creates a pattern per URL segment: static text
    ///     stays unchanged, id parameters are replaced with
    ///     an id section and other parameters are replaced
    ///     with a star section.
    /// </summary>
    private static List<string> CreateMatchPattern(IHasUrl doc)
    {
        const string idReducedSection = "#";
        const string reducedParameterSection = "*";

        // The '#' replacements run before AttributeRegex, which would otherwise turn {x/Id} into
        // '*'. Splitting comes last, so the '/' inside a {x/y} parameter is already gone. Example:
        // 'orders/{Order/Id}/{Order/Name}' becomes ['orders', '#', '*']. A one-word parameter such
        // as {name} matches neither regex and stays as literal text.
        var splitBySegment = doc.Url
            .Replace("{Id}", idReducedSection);
        var splitByIdParameterRemoval = IdAttributeRegex()
            .Replace(splitBySegment, idReducedSection);
        var result = AttributeRegex()
            .Replace(splitByIdParameterRemoval, reducedParameterSection)
            .Split('/');

        return result.ToList();
    }
}

public static class ParsedUrlContainerExtensions
{
    public static List<ICallableDocumentParameter> MissingParameters(this ParsedUrlContainer self, IEnumerable<ICallableDocumentParameter> parameters, IEnumerable<string> queryParameters)
    {
        // A parameter counts as missing when no parameter route segment and no query parameter
        // carries its name.
        return parameters.Where(pp => !self.ParsedUrl.Any(s => s is IParameterRouteSegment a && a.UrlParameter.Name == pp.Name)).Where(pp => queryParameters.All(qp => qp != pp.Name)).ToList();
    }

    public static List<ICallableDocumentParameter> DuplicateParameters(this ParsedUrlContainer self, IEnumerable<ICallableDocumentParameter> parameters)
    {
        // Example: a URL containing {id} twice reports the id parameter; the result has one entry
        // per matching element of parameters.
        return parameters.Where(pp => self.ParsedUrl.Count(s => s is IParameterRouteSegment a && a.UrlParameter.Name == pp.Name) > 1).ToList();
    }

    public static List<ICallableDocumentParameter> NpeParameters(this ParsedUrlContainer self, IEnumerable<ICallableDocumentParameter> parameters)
    {
        // Parameters with no entity id are skipped; the rest are kept when their resolved entity
        // is not persistable.
        return parameters.Where(p => p.Type.EntityId != null && !p.Type.EntityId.Resolve<IEntity>(p).Persistable).ToList();
    }

    public static List<IAttr> NotAllowedAttributes(this ParsedUrlContainer self)
    {
        // Attribute segments are checked against the same AllowedTypes set that the primitive
        // segments use.
        return self.ParsedUrl.OfType<ParameterAttributeRouteSegment>()
            .Where(p => !ParsedUrlContainer.AllowedTypes.Contains(p.Attribute.Type.GetDataType().Kind))
            .Select(p => p.Attribute)
            .ToList();
    }

    public static List<ICallableDocumentParameter> NotAllowedPrimitives(this ParsedUrlContainer self)
    {
        return self.ParsedUrl
            .OfType<PrimitiveParameterRouteSegment>()
            .Where(p => !ParsedUrlContainer.AllowedTypes.Contains(p.UrlParameter.Type.Kind))
            .Select(p => p.UrlParameter)
            .ToList();
    }

    public static List<ICallableDocumentParameter> SearchAndURLParameters(this ParsedUrlContainer self, IEnumerable<string> queryParameters)
    {
        // Returns one entry per matching segment, so a parameter that appears in two segments and
        // in the query is returned twice.
        return self.ParsedUrl.OfType<IParameterRouteSegment>()
            .Where(pr => queryParameters.Contains(pr.UrlParameter.Name))
            .Select(pr => pr.UrlParameter)
            .ToList();
    }
}
