using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    /// <summary>
    /// A page kept as a template: new pages are made from its content, which fills the
    /// placeholders of the layout it calls. Its template type says for which kind of page it is
    /// offered (plain, edit, select, or a kind another part adds).
    /// </summary>
    [ModelClass("Forms", "PageTemplate", SdkName = "Pages$PageTemplate")]
    public sealed class PageTemplate : TemplateFormBase
    {
        private readonly UndoAware<LayoutCall> _layoutCall;
        private readonly UndoAware<TemplateType> _templateType;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private PageTemplate(IFolder container) : this(container, "")
        {
        }

        public PageTemplate(IFolder container, string name) : base(container, name)
        {
            _layoutCall = new UndoAware<LayoutCall>(this, null);
            _templateType = new UndoAware<TemplateType>(this, null);
            LayoutCall = new LayoutCall(this);
        }

        [ModelProperty("LayoutCall", RetentionType.Owned, SdkName = "layoutCall", IsPublic = true)]
        public LayoutCall LayoutCall
        {
            get { return _layoutCall.Value; }
            set
            {
                _layoutCall.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("TemplateType", RetentionType.Owned, SdkName = "templateType", Optional = true, IsPublic = true)]
        public TemplateType TemplateType
        {
            get { return _templateType.Value; }
            set
            {
                _templateType.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// A page template needs a layout to show its content in.
        /// </summary>
        public static Result ValidateLayout(Layout layout)
        {
            return Result.Conditional(layout != null, "Select a layout for the page template.");
        }

        public override IEnumerable<Widget> GetTopLevelWidgets()
        {
            return LayoutCall == null ? Enumerable.Empty<Widget>() : LayoutCall.Arguments.Select(a => a.Widget).Where(w => w != null);
        }

        public override void RemoveChild(IFormsElement child)
        {
            LayoutCall?.RemoveChild(child);
        }

        public override void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            LayoutCall?.ReplaceChild(child, replacements.Single());
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            LayoutCall?.Check(problems);
            TemplateType?.CheckRequirements(problems);
        }

        public override string GetHelpPageName() => "page-templates";
    }
}
