/*
 * Shows the overview pages generator for a module and a language code; the entity may be null.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public interface IOverviewPagesGeneratorDialog
    {
        void Show(IModule module, [CanBeNull] IEntity entity, string languageCode);
    }
}
