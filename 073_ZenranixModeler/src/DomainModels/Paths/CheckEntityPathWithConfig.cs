/*
 * Validates an entity path against a path configuration by walking each step from the enclosing
 * entity, so every association is checked against the path leading to it, then checking the whole
 * path.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths;

public static class CheckEntityPathWithConfig
{
	public static Result Check(this IEntityPathConfig config, IHasContext context, [CanBeNull] IEntity enclosingEntity, EntityPath path)
	{
		if (path.HasSteps)
		{
			if (enclosingEntity == null)
			{
				return Result.Failure((LocalizableString)"Path cannot contain steps if the widget is not contained in a data view.");
			}
			return CheckSteps(context, enclosingEntity, path, config);
		}
		return config.IsValidPath(context, enclosingEntity, path);
	}

	private static Result CheckSteps(IHasContext context, IEntity enclosingEntity, EntityPath pathToCheck, IEntityPathConfig config)
	{
		EntityPath currentPath = new RootEntityPath(enclosingEntity);
		IEntity entity = enclosingEntity;
		foreach (EntityPathStep step in pathToCheck.Steps)
		{
			// Each step must resolve from the current entity in either direction; a failure ends
			// the walk with that error.
			Result<IEntity> result = step.Resolve(context, entity, AssociationDirection.Both, true);
			if (result.Failed)
			{
				return result.WithoutValue();
			}
			// The association is checked before this step is appended, so the config sees only the
			// prefix that leads to it.
			Result result2 = config.IsValidAssociation(context, currentPath, step.AssociationId.ResolveSystemAware(context, entity));
			if (result2.Failed)
			{
				return result2;
			}
			entity = result.Value;
			currentPath = currentPath.AddStep(step);
		}
		return config.IsValidPath(context, enclosingEntity, pathToCheck);
	}
}
