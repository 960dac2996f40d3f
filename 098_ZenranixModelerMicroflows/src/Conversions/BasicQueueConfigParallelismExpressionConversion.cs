/*
 * Runs once over a project, rewriting the old numeric parallelism of basic queue configs as
 * microflow expressions, for queue documents in source or protected modules outside app store
 * modules.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Queues;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class BasicQueueConfigParallelismExpressionConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "BasicQueueConfigParallelismExpressionConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (Queue queue in project.GetDocuments<Queue>(Projects.ModuleTypeFilter.SourceOrProtected, Projects.AppStoreModuleFilter.ExcludeAppStoreModules, false))
            {
                if (queue.Config is BasicQueueConfig config)
                {
                    // The expression is parsed from the ToString text of OldParallelism, and
                    // OldParallelism itself is left unchanged.
                    config.ParallelismExpression = Expressions.MicroflowExpression.FromString(config.OldParallelism.ToString());
                }
            }
        }
    }
}
