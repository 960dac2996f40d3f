using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.StudioPro.ExtensionsAPI.BackgroundJobs;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using ApiLocalizableString = Zenranix.StudioPro.ExtensionsAPI.Localization.LocalizableString;
using IdeLocalizableString = Zenranix.Modeler.Internationalization.LocalizableString;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Runs an extension's background job as a process of the IDE's progress runner: its progress
    /// dialog shows each step's title and description. A step that returns false stops the process
    /// (as a step of the IDE's own processes does, by setting Cancelled), and Run then returns false.
    /// </summary>
    [Service]
    public class BackgroundJobService : IBackgroundJobService
    {
        private readonly IProcessFactory processFactory;
        private readonly IProcessRunnerFactory processRunnerFactory;

        public BackgroundJobService(IProcessFactory processFactory, IProcessRunnerFactory processRunnerFactory)
        {
            this.processFactory = processFactory;
            this.processRunnerFactory = processRunnerFactory;
        }

        public bool Run(BackgroundJob job)
        {
            var process = processFactory.Create(Ide(job.Title));
            foreach (var step in job.Steps)
            {
                process.AddStep(Ide(step.Title), false, info =>
                {
                    info.ReportMessage(Ide(step.Description));
                    if (!step.Action())
                        info.Cancelled = true;
                });
            }

            return processRunnerFactory.Create(process).Run();
        }

        private static IdeLocalizableString Ide(ApiLocalizableString text) => new IdeLocalizableString(text.OriginalString, text.LocalizedString);
    }
}
