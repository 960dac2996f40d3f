using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    /// <summary>
    /// The check of one template placeholder (the widget the page generator replaces).
    /// </summary>
    public abstract partial class TemplateType
    {
        partial void CheckPlaceholders(IProblems problems)
        {
            foreach (var placeholder in GetAllWidgets<TemplatePlaceholder>())
                ValidatePlaceholder(placeholder).Do(problem => problems.AddError(problem).At(placeholder));
        }

        /// <summary>
        /// The problem of one placeholder of the template, if any; a kind with requirements on
        /// its placeholders overrides it.
        /// </summary>
        protected virtual Option<ProblemDescription> ValidatePlaceholder(TemplatePlaceholder placeholder)
        {
            return Option.None;
        }
    }
}
