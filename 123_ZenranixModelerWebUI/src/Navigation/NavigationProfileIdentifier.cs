/*
 * Resolves a profile name to the one profile with that name in the navigation document of the
 * context's project, and reports that document as the identifier's document. Both paths go through
 * GetNavigation, so a context without a project, or a project without a navigation document, fails
 * both of them with the same message.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// Identifies a navigation profile by name. Resolution looks that name up among the profiles of
    /// the project's navigation document.
    /// </summary>
    [UIName("Navigation profile")]
    public class NavigationProfileIdentifier : Identifier<NavigationProfileBase>
    {
        public NavigationProfileIdentifier(string profileName) : base(profileName)
        {
        }

        public override Result<IIdentifiable> ResolveUntypedUncached(IHasContext context)
        {
            // Names are compared with string ==, so the match is exact and case-sensitive.
            return GetNavigation(context).Then<IIdentifiable>(navigation => VerifySingle<IIdentifiable>(navigation.AllProfiles.Where(profile => profile.Name == Name)));
        }

        public override Result<IDocument> GetDocument(IHasContext context)
        {
            return GetNavigation(context).Then<IDocument>(navigation => Result.Success<IDocument>(navigation));
        }

        private static Result<NavigationDocument> GetNavigation(IHasContext context)
        {
            var project = context.GetProject();
            // Only the first navigation document that storage returns is used; a missing project
            // leaves navigation null just as a missing document does.
            var navigation = project == null ? null : StorageUtil.GetAllStorageObjects<NavigationDocument>(project).FirstOrDefault();
            return Result.IfNotNull(navigation, "context object is not contained by a project with a navigation document");
        }

        /// <summary>
        /// Builds an identifier from its stored text form.
        /// </summary>
        [FromStorage]
        public static new NavigationProfileIdentifier FromString(string text)
        {
            return FromString<NavigationProfileIdentifier>(text);
        }
    }
}
