/*
 * A one-time conversion that visits every entity message definition in a project. For each exposed
 * member reached through its tree, it resets the original name to the member's default and
 * rebuilds the path.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    public class MessageDefinitionUpdateOriginalNameAndPath : OneTimeConversionBase
    {
        public override string Name => "MessageDefinitionUpdateOriginalNameAndPath";

        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<EntityMessageDefinition>()
                .ForEach(element =>
                {
                    // The walk starts at the exposed entity and descends only through children
                    // that are ExposedMember.
                    TreeUtil.FlattenRecursively<ExposedMember>(element.ExposedEntity, m => m.Children.OfType<ExposedMember>())
                        .ForEach(UpdateOriginalNameAndPath);
                });
        }

        private static void UpdateOriginalNameAndPath(ExposedMember member)
        {
            member.OriginalName = member.DefaultOriginalName;
            member.Path = member.CreatePath();
        }
    }
}
