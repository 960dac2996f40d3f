/*
 * Adds a "Go to entity" task to a registry in the "Data source" category. The task is enabled only
 * when the identifier resolves to an entity, and clicking it opens that entity's document focused
 * on the entity.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common.Tasks
{
	public static class TaskUtil
	{
		public const string DATA_SOURCE_CATEGORY = "Data source";

		public static void AddGotoEntity(TaskRegistry registry, Identifier<IEntity>? entityIdentifier, IHasContext context)
		{
			// Anything that is not an IEntity leaves mbEntity null, so the task is registered
			// disabled with "No valid entity selected".
			var mbEntity = entityIdentifier.Resolve(context) as IEntity;
			var title = entityIdentifier is null ? (LocalizableString)"Go to entity" : "Go to entity ({0})".I18n(entityIdentifier);
			var namedElement = mbEntity is null ? Result.Failure<Action>("No valid entity selected") : Result.Success<Action>(() => EditEntity(mbEntity));

			// Icon manager must be resolved when the action is created, not when it's clicked
			// Otherwise this would leak into detectors when they are created
			var iconManager = ServiceLocator.ObsoleteResolve<IIconManager>();

			registry.RegisterAction(
				title,
				namedElement,
				DATA_SOURCE_CATEGORY,
				image: iconManager.GetIcon(typeof(Entity)));
		}

		private static void EditEntity(IEntity entity)
		{
			var document = entity.GetDocument();
			// An entity without a document is ignored, with no message.
			if (document is null)
			{
				return;
			}

			DocumentUtil.Edit(document, new FocusInfo(entity));
		}
	}
}
