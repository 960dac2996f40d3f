/*
 * Carries the output of DomainModelUtils.FindCalculatedAttributesOnPages: the usages of calculated
 * attributes on pages within list views, data views or data grids, plus every calculated attribute
 * of user modules for lookup by id.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils
{
    internal class CalculatedAttributesUsageResult
    {
        public CalculatedAttributesUsageResult(IEnumerable<Usage> usagesOfCalculatedAttrs, IEnumerable<IAttr> calculatedAttrs)
        {
            UsagesOfCalculatedAttrs = usagesOfCalculatedAttrs;
            CalculatedAttrs = calculatedAttrs;
        }

        public IEnumerable<Usage> UsagesOfCalculatedAttrs { get; }

        public IEnumerable<IAttr> CalculatedAttrs { get; }
    }
}
