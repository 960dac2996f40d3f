/*
 * Immutable pair of summary and description. Empty is one shared instance holding two empty
 * strings.
 */
using System;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class ElementDocumentation
{
    public static readonly ElementDocumentation Empty = new(String.Empty, String.Empty);

    public ElementDocumentation(string summary, string description)
    {
        Summary = summary;
        Description = description;
    }

    public string Summary { get; }
    public string Description { get; }
}
