/*
 * Reports what may be done with one association by querying the association it wraps. All editing
 * first needs the containing domain model to be editable, and owner/type, delete behaviour and
 * writing are also refused when IsRemoteToRemote is set. OQL use checks the parent first and then
 * the child, returning the first failure with that entity named in the message. Navigability falls
 * back to BothDirections when the association has no Source.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	public class AssociationCapabilities : IAssociationCapabilities
	{
		private readonly IAssociation container;

		public AssociationCapabilities(IAssociation container)
		{
			this.container = container;
		}

		public bool CanEdit => container.Container.Editable;

		public bool CanEditOwnerAndType => CanEdit && !container.IsRemoteToRemote;

		public bool CanEditDeleteBehavior => CanEdit && !container.IsRemoteToRemote;

		public Result CanWrite => Result.Conditional(!container.IsRemoteToRemote, ", because it is an association between external entities");

		public Result CanBeUsedInOql
		{
			get
			{
				Result parentResult = container.Parent.Capabilities.CanBeUsedInOql;
				if (parentResult.Failed)
				{
					return Result.Failure(string.Format(", because {0} cannot be used in OQL{1}", container.Parent, parentResult.ErrorMessage));
				}
				// A missing child entity counts as success, so only the parent can fail this check
				// in that case.
				Result childResult = container.ChildEntity?.Capabilities.CanBeUsedInOql ?? Result.Success();
				if (childResult.Failed)
				{
					return Result.Failure(string.Format(", because {0} cannot be used in OQL{1}", container.ChildEntity, childResult.ErrorMessage));
				}
				return Result.Success();
			}
		}

		public AssociationNavigability Navigability => container.Source?.Navigability ?? AssociationNavigability.BothDirections;
	}
}
