/*
 * Answers whether a list of differences is compatible with a pair of original and current object
 * contents, as one true or false result.
 */
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public interface IDifferenceApplicabilityChecker
    {
        bool IsCompatible(
            MprObject originalContents,
            MprObject currentContents,
            IReadOnlyList<IDifference> differences
        );
    }
}
