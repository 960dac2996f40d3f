/*
 * Provides the property grid for a published OData service, made of a Common group box and a
 * Public Documentation group box. Each control reads the service through Get and, where Set is
 * given, writes edits straight back to it. Name and Location have no setter and only display
 * values. Documentation and Description use a StringEditor for longer text.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataServiceProperties : EmptyPropertyGridSpec<PublishedODataService>
    {
        private readonly PublishedODataService service;

        public PublishedODataServiceProperties(PublishedODataService service) : base(service)
        {
            this.service = service;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var commonGroup = grp.AddGroupBox("Common");
            commonGroup.AddTextBox("Name").Get(() => service.Name);
            commonGroup.AddTextBox("Service name").Get(() => service.ServiceName).Set(v => service.ServiceName = v);
            commonGroup.AddTextBox("Location").Get(() => service.ExampleUri);
            commonGroup.AddTextBox("Version").Get(() => service.Version).Set(v => service.Version = v);
            commonGroup.AddTextBox("Namespace").Get(() => service.NamespaceName).Set(v => service.NamespaceName = v);
            commonGroup.AddTextBox("Documentation").Get(() => service.Documentation).Set(v => service.Documentation = v).SetEditorType(typeof(StringEditor));
            commonGroup.AddCheckBox("Replace illegal XML characters").Get(() => service.ReplaceIllegalChars).Set(v => service.ReplaceIllegalChars = v);

            var publicDocumentationGroup = grp.AddGroupBox("Public Documentation");
            // The 120 passed here is the same value ValidateSummary uses as its limit, so change
            // both together.
            publicDocumentationGroup.AddTextBox("Summary", 120).Get(() => service.Summary).Set(v => service.Summary = v).Validate(ValidateSummary);
            publicDocumentationGroup.AddTextBox("Description").Get(() => service.Description).Set(v => service.Description = v).SetEditorType(typeof(StringEditor));
        }

        /// <summary>
        /// A null summary passes. Exactly 120 characters passes, while 121 gives a blocking error
        /// whose message includes the limit.
        /// </summary>
        private Validation ValidateSummary()
        {
            const int maxSummaryLength = 120;
            if (service.Summary != null && service.Summary.Length > maxSummaryLength)
                return Validation.BlockingError(ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(maxSummaryLength.ToString()).Message);

            return null;
        }
    }
}
