/*
 * Base for settings UI part providers. Subclasses must create the part, while Weight defaults to 0
 * and Init does nothing.
 */
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    public abstract class ProjectSettingsUIPartProviderBase : IProjectSettingsUIPartProvider
    {
        public abstract IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings);

        public virtual double Weight => 0;
        public virtual void Init() {}
    }
}
