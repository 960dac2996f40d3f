/*
 * Immutable support verdict: an element is supported exactly when its reason list is empty.
 * Instances come only from the factories, and MergeWith returns a new instance holding both reason
 * lists concatenated, duplicates kept.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class PlatformSupport
{
    private PlatformSupport(IReadOnlyList<Reason> reasons)
    {
        Reasons = reasons;
    }

    public bool IsSupported => !Reasons.Any();
    public IReadOnlyList<Reason> Reasons { get; }

    public static PlatformSupport Supported()
    {
        return new PlatformSupport(new List<Reason>());
    }

    public static PlatformSupport Create(IEnumerable<Reason> reasons)
        => new(reasons.ToList());

    /// <summary>
    /// The params array is stored as given rather than copied into a new list.
    /// </summary>
    public static PlatformSupport Create(params Reason[] reasons)
        => new(reasons);

    public PlatformSupport MergeWith(PlatformSupport other)
        => Create(Reasons.Concat(other.Reasons));
}
