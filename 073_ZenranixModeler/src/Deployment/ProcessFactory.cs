/*
 * Creates progress processes, optionally wrapped so that file I/O errors inside steps become an
 * error dialog and a cancelled step.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    public class ProcessFactory : IProcessFactory
    {
        private readonly IDevSettingsProvider devSettingsProvider;
        private readonly IDialogs dialogs;

        public ProcessFactory(IDevSettingsProvider devSettingsProvider, IDialogs dialogs)
        {
            this.devSettingsProvider = devSettingsProvider;
            this.dialogs = dialogs;
        }

        public IProcess Create(string title, bool allowCancel = true)
        {
            return new Process(title, allowCancel);
        }

        /// <summary>
        /// In dev mode the plain process is returned, so disk exceptions propagate out of the steps
        /// unchanged.
        /// </summary>
        public IProcess CreateWithExceptionHandling(string title, bool allowCancel = true)
        {
            var process = new Process(title, allowCancel);
            return devSettingsProvider.IsDevModeEnabled
                ? process
                : new FileIOExceptionHandlingProcess(process, dialogs);
        }
    }
}
