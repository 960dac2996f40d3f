/*
 * Declares a source of SummaryEntry values; the interface carries RegisterAll.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    [RegisterAll]
    public interface ISummaryProvider
    {
        IEnumerable<SummaryEntry> GetSummaries();
    }
}
