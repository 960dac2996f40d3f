/*
 * Checks a navigation profile's fallback home page. The target may be a microflow with no
 * parameters. If it has parameters, it must take exactly one String parameter named "Path", or an
 * error is reported at the "Fallback page" location.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Navigation
{
    [ModelClass("Navigation", "NotFoundHomePage", SdkName = "Navigation$NotFoundHomePage")]
    public sealed class NotFoundHomePage : HomePageBase
    {
        protected override void CheckDocument(IProblems problems)
        {
            Microflow microflow = this.Document as Microflow;

            //Perhaps this microflow is still of a basic type. Those don't have parameters.
            if (microflow == null)
                return;

            var parameters = microflow.GetParameters().ToList();
            if (parameters.Count == 0)
                return;

            // For example, (Path: String, Id: Integer) fails the count check, and a single
            // parameter "path" fails because the name comparison is case-sensitive.
            if (parameters.Count != 1 || parameters[0].Name != "Path" || parameters[0].Type != DataType.String)
                problems.AddError(ProblemDescriptions.CE1564__INVALID_NOT_FOUND_MICROFLOW).AtProperty(this, LocationDetails);
        }

        protected override string LocationDetails => "Fallback page";

        public NotFoundHomePage(NavigationProfile container)
            : base(container)
        {
        }
    }
}
