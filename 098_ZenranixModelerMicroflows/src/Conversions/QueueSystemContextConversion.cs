/*
 * Runs once and turns on UseSystemContextForBackgroundTasks in the runtime settings when any
 * source or protected module outside the app store holds at least one Queue document. Otherwise
 * the setting is left as it was; it is not set to false.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Queues;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class QueueSystemContextConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "QueueSystemContextConversion";
            }
        }

        public override void Convert(IProject project)
        {
            if (project
                .GetModules(Projects.ModuleTypeFilter.SourceOrProtected,
                Projects.AppStoreModuleFilter.ExcludeAppStoreModules)
                .SelectMany(module => module.GetDocuments(true, false))
                .OfType<Queue>()
                .Count() > 0)
            {
                project.Settings.RuntimeSettings.UseSystemContextForBackgroundTasks = true;
            }
        }
    }
}
