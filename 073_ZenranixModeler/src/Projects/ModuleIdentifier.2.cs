/*
 * Names a module and resolves that name to a module within the project of a given context object.
 */
using Zenranix.Modeler.Core;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Security;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.Modules;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Projects
{
  public class ModuleIdentifier : Identifier<IModule>
  {
    public ModuleIdentifier(string name)
      : base(name)
    {
    }

    [FromStorage]
    public static ModuleIdentifier FromString(string text)
    {
      return FromString<ModuleIdentifier>(text);
    }

    /// <summary>
    /// Fails with a message when the context has no project. Otherwise it matches the name exactly
    /// and case-sensitively against system, app store and user modules, and lets VerifySingle turn
    /// the matches into the result.
    /// </summary>
    public override Result<IIdentifiable> ResolveUntypedUncached(IHasContext context)
    {
      var project = context.GetProject();
      if (project == null)
      {
        return Result.Failure<IIdentifiable>("context object is not contained by a project");
      }

      var modules = project.GetModules(ModuleCategory.SystemAndAppStoreAndUser).Where(m => m.Name == Name);
      return this.VerifySingle(modules);
    }
  }
}
