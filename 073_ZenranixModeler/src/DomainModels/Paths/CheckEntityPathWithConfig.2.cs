/*
 * Checks an entity path against an IEntityPathConfig by walking its steps, so that the association
 * rule is applied at every prefix before the whole path is judged by IsValidPath.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
	public static class CheckEntityPathWithConfig
	{
		/** Checks whether path adhere to config. */
		public static Result Check(this IEntityPathConfig config, Zenranix.Modeler.Projects.IHasContext context, [CanBeNull] IEntity enclosingEntity, EntityPath path) {
			// A path with steps needs an enclosing entity to start from; a stepless path goes
			// straight to IsValidPath.
			if (path.HasSteps) {
				if (enclosingEntity is null)
				{
					return Result.Failure("Path cannot contain steps if the widget is not contained in a data view.");
				}

				return CheckSteps(context, enclosingEntity, path, config);
			}
			{
				return config.IsValidPath(context, enclosingEntity, path);
			}
		}

		private static Result CheckSteps(Projects.IHasContext context, IEntity enclosingEntity, EntityPath pathToCheck, IEntityPathConfig config) {
			EntityPath path = new RootEntityPath(enclosingEntity);
			IEntity current = enclosingEntity;
			foreach (EntityPathStep step in pathToCheck.Steps) {
				// Each step must resolve from the entity reached so far; the first step that fails
				// ends the check with its error.
				Result<IEntity> r = step.Resolve(context, current);
				if (r.Failed) {
					return r.WithoutValue();
				}
				// The association is checked against the path before this step is added, so for
				// the first step the config sees only the root path.
				Result result = config.IsValidAssociation(context, path, Common.IdentifierUtil.ResolveSystemAware(step.AssociationId, context, current));
				if (result.Failed) {
					return result;
				}
				current = r.Value;
				path = path.AddStep(step);
			}
			// The whole-path rule runs only after every step has passed.
			return config.IsValidPath(context, enclosingEntity, pathToCheck);
		}
	}
}
