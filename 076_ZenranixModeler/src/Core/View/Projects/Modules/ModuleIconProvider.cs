/*
 * Picks a module's icon, with Weight 1. The checks run in order and the first match wins: for
 * example, a restricted theme module gets ModuleNotEditable, and an add-on module from the app
 * store gets AddOnModule rather than ModuleImported.
 */
using Zenranix.Modeler.Core.View.IconProviders;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Projects.Modules
{
    [Service]
    class ModuleIconProvider : ObjectIconProvider<Module>
    {
        public override int Weight => 1;

        public override Eto.Drawing.Image GetIcon(Module module)
        {
            if (module.Type == ModuleType.Restricted)
                return EtoIcons.ModuleNotEditable;

            if (module.IsThemeModule)
                return EtoIcons.ModuleResource;

            if (module.Type == ModuleType.ProtectedByZenranix)
                return EtoIcons.ModuleNotEditable;

            if (module.IsSolutionModule)
                return EtoIcons.SolutionModule;

            if (module.IsAddOnModule)
                return EtoIcons.AddOnModule;

            if (module.FromAppStore)
                return EtoIcons.ModuleImported;

            // A module matching none of the checks gets the default icon.
            return EtoIcons.Module;
        }
    }
}
