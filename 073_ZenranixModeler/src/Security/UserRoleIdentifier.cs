/*
 * Identifies a user role by its name. Resolving asks the context's project security for the roles
 * with that name and passes the matches to VerifySingle. The owning document is the project's
 * Security document. A context outside a project gives a failed Result carrying a message rather
 * than throwing. FromString creates instances from stored text through the generic base parser.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	[UIName("User role")]
	public class UserRoleIdentifier : Identifier<IUserRole>
	{
		public UserRoleIdentifier(string userRoleName) : base(userRoleName)
		{
		}

		public override Result<IIdentifiable> ResolveUntypedUncached(IHasContext context)
		{
			return GetProject(context).Then<IIdentifiable>(project => VerifySingle<IIdentifiable>(project.Security.UserRolesByName(Name)));
		}

		public override Result<IDocument> GetDocument(IHasContext context)
		{
			return GetProject(context).Then<IDocument>(project => project.Security);
		}

		private static Result<IProject> GetProject(IHasContext context)
		{
			return Result.IfNotNull(context.GetProject(), "context object is not contained by a project");
		}

		[FromStorage]
		public static new UserRoleIdentifier FromString(string text)
		{
			return FromString<UserRoleIdentifier>(text);
		}
	}
}
