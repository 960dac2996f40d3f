/*
 * Chooses a module's icon in the same order for the Eto image and the legacy System.Drawing image.
 * A custom icon set on the module wins; next comes the system icon when the module is the same
 * object as its project's system module; then the imported icon for app store modules; otherwise
 * the plain module icon.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Core;
using ModuleIcons = Zenranix.Modeler.Theming.Icons;

namespace Zenranix.Modeler.Projects
{
  [Service]
  internal class ModuleIconProvider : ObjectIconProvider<Module>
  {
    internal static readonly Image ModuleIcon = ModuleIcons.Module;
    internal static readonly Image SystemModuleIcon = ModuleIcons.ModuleSystem;
    internal static readonly Image AppStoreModuleIcon = ModuleIcons.ModuleImported;

    public override int Weight => 1;

    public override Eto.Drawing.Image GetIcon(Module module)
    {
      if (module.CustomEtoIcon != null)
      {
        return module.CustomEtoIcon;
      }
      // This is a reference comparison with the project's system module; the module's
      // IsSystemModule flag is not consulted.
      if (module == module.Container.GetSystemModule())
        return EtoIcons.ModuleSystem;
      return module.FromAppStore ? EtoIcons.ModuleImported : EtoIcons.Module;
    }

    public override Image GetLegacyIcon(Module module)
    {
      if (module.CustomIcon != null)
      {
        return module.CustomIcon;
      }

      if (module == module.Container.GetSystemModule())
      {
        return SystemModuleIcon;
      }

      if (module.FromAppStore)
      {
        return AppStoreModuleIcon;
      }

      return ModuleIcons.Module;
    }
  }
}
