/*
 * Exposes a read-only map from each injected detector's code to that detector's description,
 * rebuilt from the detectors on every read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.PerformanceBot
{
    [Service]
    public class CodeDescriptionsHolder : ICodeDescriptionsHolder
    {
        private IEnumerable<IStaticCodeAnalysisDetector> Detectors { get; }

        public CodeDescriptionsHolder(IEnumerable<IStaticCodeAnalysisDetector> detectors)
        {
            Detectors = detectors;
        }

        /// <summary>
        /// A fresh dictionary is built on every access; none is cached.
        /// </summary>
        public IReadOnlyDictionary<string, string> CodeDescriptions => new ReadOnlyDictionary<string, string>(MapCodeToCodeDescription());

        private IDictionary<string, string> MapCodeToCodeDescription()
        {
            // ToDictionary throws ArgumentException when two detectors report the same code, and
            // ArgumentNullException when a code is null.
            return Detectors.ToDictionary(d => d.Code, d => d.CodeDescription);
        }
    }
}
