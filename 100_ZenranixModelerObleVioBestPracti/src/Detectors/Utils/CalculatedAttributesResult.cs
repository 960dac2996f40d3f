/*
 * Pair returned by DomainModelUtils.FindCalculatedAttributes: ids of calculated attributes that
 * have no usage outside member access, plus every calculated attribute found in the modules.
 */
using Zenranix.Modeler.DomainModels;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
	#nullable enable
	internal class CalculatedAttributesResult {
        public CalculatedAttributesResult(IEnumerable<AttributeIdentifier> unusedCalculatedAttrIds, IEnumerable<IAttr> calculatedAttrs) {
            UnusedCalculatedAttrIds = unusedCalculatedAttrIds;
            CalculatedAttrs = calculatedAttrs;
        }

        public IEnumerable<AttributeIdentifier> UnusedCalculatedAttrIds { get; }
        public IEnumerable<IAttr> CalculatedAttrs { get; }
    }
}
