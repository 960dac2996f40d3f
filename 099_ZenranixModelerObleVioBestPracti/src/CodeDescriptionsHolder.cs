/*
 * Gathers the code and description of each best practice from all injected detectors into one
 * lookup by code. The dictionary is rebuilt from the detectors each time CodeDescriptions is read,
 * not cached.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot;

[Service]
public class CodeDescriptionsHolder : ICodeDescriptionsHolder
{
    private IEnumerable<IBestPracticeBotDetector> Detectors { get; }

    public CodeDescriptionsHolder(IEnumerable<IBestPracticeBotDetector> detectors)
    {
        Detectors = detectors;
    }

    public IReadOnlyDictionary<string, string> CodeDescriptions =>
        Detectors.SelectMany(d => d.BestPractices.Select(bp => (bp.Code, bp.CodeDescription)))
            .ToImmutableDictionary(d => d.Code, d => d.CodeDescription);
}
