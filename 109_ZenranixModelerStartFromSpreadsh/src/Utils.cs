using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.Modeler.StartFromSpreadsheet;

public class Utils
{
    public static IModule? GetMyFirstModule(IModel? model)
    {
        if (model == null)
        {
            return null;
        }

        var modules = model.Root.GetModules();
        // A module named MyFirstModule is preferred.
        var module = modules.FirstOrDefault(module => module?.Name == "MyFirstModule", null);

        if (module == null)
        {
            // Otherwise the first module not from the app store is used. Null is returned when there
            // is none.
            module = modules.FirstOrDefault(module => !module.FromAppStore);
        }
        return module;
    }
}
