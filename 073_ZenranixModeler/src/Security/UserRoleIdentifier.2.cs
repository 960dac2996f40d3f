/*
 * Refers to a user role by name and resolves that name through the security of the project that
 * holds the given context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [UIName("User role")]    
    public class UserRoleIdentifier : Identifier<IUserRole>
    {
        public UserRoleIdentifier(string userRoleName)
            : base(userRoleName)
        {
        }

        /// <summary>
        /// Fails when the context has no project; otherwise it looks up roles by name and lets
        /// VerifySingle judge the list.
        /// </summary>
        public override Result<IIdentifiable> ResolveUntypedUncached(IHasContext context)
        {
            Core.IProject project = context.GetProject();
            if (project == null)
            {
                return Result.Failure<IIdentifiable>("context object is not contained by a project");
            }
            IList<IUserRole> results = project.Security.UserRolesByName(Name);
            return VerifySingle<IIdentifiable>(results);
        }

        /// <summary>
        /// Storage factory that parses text through the generic Identifier.FromString.
        /// </summary>
        [FromStorage]
        public static UserRoleIdentifier FromString(string text)
        {
            return Identifier.FromString<UserRoleIdentifier>(text);
        }
    }
}
