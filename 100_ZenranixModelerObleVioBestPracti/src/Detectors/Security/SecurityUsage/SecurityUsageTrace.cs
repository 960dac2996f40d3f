/*
 * A Trace that also carries a module-role restriction. Each With overload returns a new trace with
 * the same restriction and the steps or important locations appended. WithRestrictionTo narrows
 * the restriction and keeps the steps and locations, so a restriction survives any later With
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using static Zenranix.Modeler.WebUI.Visitors.ObjectVisitor;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    public class SecurityUsageTrace(RestrictedToModuleRoles restrictedToModuleRoles) : Trace
    {
        public SecurityUsageTrace WithRestrictionTo(IEnumerable<ModuleRoleIdentifier> restrictTo)
        {
            return new(restrictedToModuleRoles.WithRestrictionTo(restrictTo))
            {
                Steps = Steps,
                ImportantLocations = ImportantLocations
            };
        }
        
        public override Trace With(params object[] steps)
        {
            return new SecurityUsageTrace(restrictedToModuleRoles)
            {
                Steps = Steps.Concat(steps),
                ImportantLocations = ImportantLocations
            };
        }

        /// <summary>
        /// Each marker goes into both lists: its Obj is appended to Steps and the marker itself to
        /// ImportantLocations.
        /// </summary>
        public override Trace With(params Trace.ImportantLocationMarker[] locations)
        {
            return new SecurityUsageTrace(restrictedToModuleRoles)
            {
                Steps = Steps.Concat(locations.Select(x => x.Obj)),
                ImportantLocations = ImportantLocations.Concat(locations)
            };
        }
    }
}
