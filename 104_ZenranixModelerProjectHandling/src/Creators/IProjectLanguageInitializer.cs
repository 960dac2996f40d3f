/*
 * Applies a chosen language to an existing project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    public interface IProjectLanguageInitializer
    {
        void ApplyLanguage(IProject project, Language language);
    }
}
