/*
 * Shared validation for workflow page templates. ValidateRequirements first demands exactly two
 * data views, one nested inside the other, and only when that holds does it check that each
 * placeholder type listed by the subclass appears in the template. Each placeholder must also sit
 * inside an entity context that itself has an entity context. Only the first problem found is
 * returned.
 */
namespace Zenranix.Modeler.Workflows.Pages
{
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.WebUI.Forms.Common;
    using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
    using Zenranix.Modeler.WebUI.Forms.Widgets;
    using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

    [ModelClass("Forms", "WorkflowTemplateType", SdkName = "Pages$WorkflowTemplateType")]
    public abstract class WorkflowTemplateType : TemplateType
    {
        public const string INPUTS_PLACEHOLDER = "inputs";
        public const string BUTTONS_PLACEHOLDER = "buttons";

        /// <summary>
        /// Inserted into the CE1839 message, for example "user task" or "workflow overview".
        /// </summary>
        protected abstract string TypeName { get; }

        public override Option<ProblemDescription> ValidateRequirements()
        {
            var nestedDataViewsProblem = HasTwoNestedDataViews();
            return nestedDataViewsProblem.HasValue ? nestedDataViewsProblem : HasAllPlaceholders();
        }

        protected override Option<ProblemDescription> ValidatePlaceholder(TemplatePlaceholder placeholder)
        {
            var problem = base.ValidatePlaceholder(placeholder);
            // The base problem wins if present. Otherwise the placeholder's entity context must
            // have an entity context of its own; if either level is missing, CE1841 uses the
            // lowercased caption, e.g. "inputs" gives "generated input widgets".
            return problem.HasValue ? problem
                   : (placeholder.FindEntityContext()?  .FindEntityContext() == null
                                    ? Option.Some(ProblemDescriptions.CE1841__A_PLACEHOLDER_FOR_CAN_ONLY_BE_USED_IN_A_NESTED_DATA_VIEW(GetPlaceholderCaption(placeholder.Type).ToLower())) // the second-level data-view as a datasource
                                    : Option.None);
        }

        private Option<ProblemDescription> HasTwoNestedDataViews()
        {
            var dataViews = this.GetAllWidgets<DataView>().ToList();
            // Containment is tested both ways, so the order of GetAllWidgets does not matter.
            // Three data views, or two side-by-side ones, produce CE1839.
            if (dataViews.Count != 2 || (!dataViews[1].IsContainedBy(dataViews[0]) && !dataViews[0].IsContainedBy(dataViews[1])))
            {
                return Option.Some(ProblemDescriptions.CE1839__A_WORKFLOW_PAGE_TEMPLATE_REQUIRES_EXACTLY_TWO_NESTED_DATA_VIEWS(this.TypeName));
            }

            return Option.None;
        }

        private Option<ProblemDescription> HasAllPlaceholders()
        {
            var placeholders = this.GetAllWidgets<TemplatePlaceholder>().ToList();

            // Returns on the first type in PlaceholderTypes that no placeholder has, so only one
            // missing placeholder is reported at a time.
            foreach (string placeholderType in PlaceholderTypes)
            {
                if (placeholders.All(p => p.Type != placeholderType))
                {
                    return Option.Some(ProblemDescriptions.CE1840__A_PLACEHOLDER_FOR_IS_MISSING_IN_THE_NESTED_DATA_VIEW(GetPlaceholderCaption(placeholderType).ToLower()));
                }
            }

            return Option.None;
        }

        /// <summary>
        /// Unknown types fall through and return the raw type string as their caption.
        /// </summary>
        public override string GetPlaceholderCaption(string placholderType)
        {
            switch (placholderType)
            {
                case INPUTS_PLACEHOLDER:
                    return "Generated input widgets";
                case BUTTONS_PLACEHOLDER:
                    return "Generated complete task buttons";
                default:
                    return placholderType;
            }
        }

        protected WorkflowTemplateType(PageTemplate container) : base(container)
        {
        }
    }
}
