/*
 * One-time conversion that moves domain-model annotations and entities in user modules out of
 * negative coordinates by taking the absolute value of each axis.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.DomainModels;
using System.Linq;
using Zenranix.Modeler.Common;
using System;

namespace Zenranix.Modeler.DomainModels.Conversions
{
    public class NegativeToPositiveCoordinateConversion : OneTimeConversionBase
    {
        public override string Name { get; } = nameof(NegativeToPositiveCoordinateConversion);

        public override void Convert(Core.IProject project)
        {
            Location GetAbsLocation(Location location)
            {
                // This mirrors each axis rather than clamping it: (-40, 25) becomes (40, 25), and
                // (-10, -30) becomes (10, 30).
                return new Location(Math.Abs(location.X), Math.Abs(location.Y));
            }

            foreach (var module in project.GetModules(ModuleCategory.User))
            {
                // Only items with a negative X or Y are reassigned; all other items keep their
                // location.
                foreach (var annotation in module.DomainModel.Annotations.Where(a => a.Location.X < 0 || a.Location.Y < 0))
                {
                    annotation.Location = GetAbsLocation(annotation.Location);
                }

                foreach (var entity in module.DomainModel.Entities.Where(e => e.Location.X < 0 || e.Location.Y < 0))
                {
                    entity.Location = GetAbsLocation(entity.Location);
                }
            }
        }
    }
}
