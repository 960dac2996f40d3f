using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Conversions
{
    /// <summary>
    /// Order matters: each conversion runs after the ones listed before it.
    /// </summary>
    [Service]
    internal class MicroflowConversionsProvider : IOneTimeConversionProvider
    {
        public IEnumerable<IOneTimeConversion> Conversions
        {
            get
            {
                // A new array is built on each read, so every enumeration gets fresh conversion
                // instances.
                return new OneTimeConversionBase[]
                {
                    new LoopSourceConversion(),
                    new QueueSystemContextConversion(),
                    new ErroneousInputInActionItemExpressionsConversion(),
                    new FixParameterMappingsConversion(),
                    new MicroflowStableIdConversion(),
                    // The queue-settings, parallelism-expression, scheduled-events, case-values and
                    // flow-line conversions move storage into a newer model than the built one; they
                    // stay out of the build (see Part.props).
                };
            }
        }

        public int Weight
        {
            get
            {
                return 1;
            }
        }
    }
}
