/*
 * Builds a reusable Public documentation tab that edits the summary and description of any
 * IHasPublicDocumentation element. An owning form calls CollectControls with its tab control, and
 * edits are written straight to the element.
 */
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class PublicDocumentationPart
    {
        private readonly IHasPublicDocumentation element;

        public PublicDocumentationPart(IHasPublicDocumentation element)
        {
            this.element = element;
        }
        public void CollectControls(TabControlSpec tabControl)
        {
            var tabPage = tabControl.AddTabPage("Public documentation", false);

            tabPage.AddTextBox("&Summary", 120)
                .Get(() => element.Summary)
                .Set(v => element.Summary = v)
                .Validate(ValidateSummary);

            tabPage.AddMultilineTextBox("&Description", 5)
                .Get(() => element.Description)
                .Set(v => element.Description = v)
                .Resizable();
        }

        private Validation ValidateSummary()
        {
            // Only summaries longer than 120 characters are blocked. For example, 121 characters
            // fails while 120 passes, and null counts as valid.
            if (element.Summary != null && element.Summary.Length > 120)
            {
                return Validation.BlockingError(
                    Common.ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(120.ToString()).Message);
            }

            return null;
        }
    }
}
