/*
 * Adds a "Go to entity" entry to a task registry in the data source category. The entry is
 * disabled with a message when the identifier does not resolve to an entity. When enabled, it
 * opens the entity's document focused on the entity.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

#nullable enable

namespace Zenranix.Modeler.Common.Tasks
{
    public static class TaskUtil
    {
        public const string DATA_SOURCE_CATEGORY = "Data source";

        public static void AddGotoEntity(TaskRegistry registry, Identifier<IEntity> entityIdentifier, IHasContext context)
        {
            var mbEntity = entityIdentifier.Resolve(context);
            // When an identifier is given, the caption shows it in parentheses, for example "Go to
            // entity (X)".
            var caption = "Go to entity";
            if (entityIdentifier != null)
            {
                caption += $" ({entityIdentifier})";
            }

            // An unresolved entity becomes a failed Result, so the registry shows a disabled entry
            // rather than omitting it.
            Result<System.Action> action = mbEntity == null
                ? Result.Failure<System.Action>("No valid entity selected")
                : Result.Success<System.Action>(() => EditEntity(mbEntity));
            var iconManager = DIContainer.ServiceLocator.Resolve<IIconManager>();
            registry.RegisterAction(caption, action, DATA_SOURCE_CATEGORY, iconManager.GetLegacyIcon(typeof(Entity), IconSize.Small));
        }

        /// <summary>
        /// If the entity has no document, nothing happens.
        /// </summary>
        private static void EditEntity(IEntity entity)
        {
            var document = entity.GetDocument();
            if (document == null)
            {
                return;
            }

            document.Edit(new FocusInfo(entity, true), false);
        }
    }
}
