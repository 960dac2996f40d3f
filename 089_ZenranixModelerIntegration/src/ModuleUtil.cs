/*
 * Checks a proposed entity name against the entity naming rules and the names already in the
 * module's domain model, and returns the outcome as a Result.
 */
using System.Web;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class ModuleUtil
    {
        public static Result ValidateEntityName(this IModule module, string newName)
        {
            var existingNames = module.DomainModel.GetExistingNames();
            return NameUtil.ValidateNewName(newName, Entity.NameConfig, existingNames);
        }
    }
}
