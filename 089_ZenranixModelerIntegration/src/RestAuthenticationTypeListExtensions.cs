/*
 * Derives the runtime list of REST authentication types from the configured list and the project's
 * security settings.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects.Security;


namespace Zenranix.Modeler.Integration
{
    public static class RestAuthenticationTypeListExtensions
    {
        public static IList<RestAuthenticationType> ToRuntime(this IList<RestAuthenticationType> initialAuthenticationTypes, IProjectSecurity security)
        {
            // With security set to CheckNothing, the result is empty whatever the input holds.
            if (security.SecurityLevel == SecurityLevel.CheckNothing)
            {
                return new List<RestAuthenticationType>();
            }

            // The output order is fixed as Microflow, Basic, Session, then Guest, whatever the
            // input order, and a repeated input value appears once.
            var authTypes = new List<RestAuthenticationType>();

            if (initialAuthenticationTypes.Contains(RestAuthenticationType.Microflow))
            {
                authTypes.Add(RestAuthenticationType.Microflow);
            }

            if (initialAuthenticationTypes.Contains(RestAuthenticationType.Basic))
            {
                authTypes.Add(RestAuthenticationType.Basic);
            }

            if (initialAuthenticationTypes.Contains(RestAuthenticationType.Session))
            {
                authTypes.Add(RestAuthenticationType.Session);
            }


            // Any counts the whole input, including values not checked above. For example, input
            // [Guest] with guest access enabled gives [Guest], and input [Session, Basic] gives
            // [Basic, Session, Guest].
            if (initialAuthenticationTypes.Any() && security.EnableGuestAccess)
            {
                authTypes.Add(RestAuthenticationType.Guest);
            }

            return authTypes;
        }
    }
}
