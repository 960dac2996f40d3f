using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    /// <summary>
    /// The kind of page a page template is offered for. A kind may ask for a structure (for
    /// example nested data views) and for placeholders that the page generator fills.
    /// </summary>
    [ModelClass("Forms", "TemplateType", SdkName = "Pages$TemplateType")]
    public abstract partial class TemplateType : FormsElement<PageTemplate>
    {
        protected TemplateType(PageTemplate container) : base(container)
        {
        }

        /// <summary>
        /// The placeholder types a template of this kind must contain; none by default.
        /// </summary>
        public virtual IList<string> PlaceholderTypes => new string[0];

        /// <summary>
        /// The entity the snippets in a template of this kind must have as parameter; null when
        /// any snippet may be used.
        /// </summary>
        protected virtual EntityIdentifier AllowedSnippetEntityId => null;

        /// <summary>
        /// The first unmet requirement of this kind on its template, if any.
        /// </summary>
        public virtual Option<ProblemDescription> ValidateRequirements()
        {
            return Option.None;
        }

        /// <summary>
        /// Reports the unmet requirement of this kind and the faulty placeholders on the template.
        /// </summary>
        public void CheckRequirements(IProblems problems)
        {
            ValidateRequirements().Do(problem => problems.AddError(problem).At(Container));
            CheckPlaceholders(problems);
        }

        partial void CheckPlaceholders(IProblems problems);

        public virtual string GetPlaceholderCaption(string placeholderType)
        {
            return placeholderType;
        }

        /// <summary>
        /// The widgets of the given type anywhere in the template.
        /// </summary>
        public IEnumerable<T> GetAllWidgets<T>() where T : Widget
        {
            return Container.GetTopLevelWidgets().SelectMany(w => w.GetAllStorageObjects<T>());
        }
    }
}
