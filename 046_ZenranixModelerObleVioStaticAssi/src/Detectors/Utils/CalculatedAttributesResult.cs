/*
 * Carries the output of DomainModelUtils.FindCalculatedAttributes: the calculated attributes of
 * user modules, and the identifiers of those among them that no usage refers to.
 */
using Zenranix.Modeler.DomainModels;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils
{
    internal class CalculatedAttributesResult
    {
        public CalculatedAttributesResult(IEnumerable<AttributeIdentifier> unusedCalculatedAttrIds, IEnumerable<IAttr> calculatedAttrs)
        {
            UnusedCalculatedAttrIds = unusedCalculatedAttrIds;
            CalculatedAttrs = calculatedAttrs;
        }

        public IEnumerable<AttributeIdentifier> UnusedCalculatedAttrIds { get; }

        public IEnumerable<IAttr> CalculatedAttrs { get; }
    }
}
