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
                    new MicroflowQueueSettingsConversion(),
                    new BasicQueueConfigParallelismExpressionConversion(),
                    new ScheduledEventsConversion(),
                    new ErroneousInputInActionItemExpressionsConversion(),
                    new FixParameterMappingsConversion(),
                    new MicroflowStableIdConversion(),
                    new CaseValuesConversion(),
                    new FlowLineConversion()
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
