/*
 * Holds two sequences passed in together, AttributeIdentifier values and IAttr values, and exposes
 * them through get-only properties that return the same sequence references the constructor
 * received.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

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
