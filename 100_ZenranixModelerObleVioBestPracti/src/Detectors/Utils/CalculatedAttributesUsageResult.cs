/*
 * Pair returned by DomainModelUtils.FindCalculatedAttributesOnPages: page usages of calculated
 * attributes inside a list view, data view or data grid, plus every calculated attribute found.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
    #nullable enable
    internal class CalculatedAttributesUsageResult {
        public CalculatedAttributesUsageResult(IEnumerable<Usage> usagesOfCalculatedAttrs, IEnumerable<IAttr> calculatedAttrs) {
            UsagesOfCalculatedAttrs = usagesOfCalculatedAttrs;
            CalculatedAttrs = calculatedAttrs;
        }

        public IEnumerable<Usage> UsagesOfCalculatedAttrs { get; }
        public IEnumerable<IAttr> CalculatedAttrs { get; }
    }
}
