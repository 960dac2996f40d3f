/*
 * Declares loading and saving of filter settings through a project user settings manager, plus
 * adding or removing suppressions, which are marked NotNull, and disabled use cases given by name.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IFilterPersistenceController
    {
        void LoadSettings(IProjectUserSettingsManager projectUserSettingsManager, IProject project);
        void SaveSettings(IProjectUserSettingsManager projectUserSettingsManager);
        void AddSuppression([NotNull] StaticAssistSuppression suppression);
        void RemoveSuppression([NotNull] StaticAssistSuppression suppression);

        void AddDisabledUseCase(string disabledUseCase);
        void RemoveDisabledUseCase(string disabledUseCase);
    }
}
