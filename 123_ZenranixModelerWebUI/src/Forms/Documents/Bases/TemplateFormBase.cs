using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases
{
    /// <summary>
    /// Shared base of the documents that new pages and widgets are made from: page templates and
    /// building blocks. They are listed by category, ordered by the category's weight.
    /// </summary>
    [ModelClass("Forms", "TemplateFormBase", SdkName = "Pages$TemplateFormBase")]
    public abstract class TemplateFormBase : FormBase
    {
        private readonly UndoAware<string> _templateCategory;
        private readonly UndoAware<int> _templateCategoryWeight;

        protected TemplateFormBase(IFolder container, string name) : base(container, name)
        {
            _templateCategory = new UndoAware<string>(this, "");
            _templateCategoryWeight = new UndoAware<int>(this, 0);
        }

        [ModelProperty("TemplateCategory", RetentionType.Persistent, SdkName = "templateCategory")]
        public string TemplateCategory
        {
            get { return _templateCategory.Value; }
            set { _templateCategory.Value = value; }
        }

        [ModelProperty("TemplateCategoryWeight", RetentionType.Persistent, SdkName = "templateCategoryWeight")]
        public int TemplateCategoryWeight
        {
            get { return _templateCategoryWeight.Value; }
            set { _templateCategoryWeight.Value = value; }
        }

        /// <summary>
        /// Removes the template's references to things outside it (the "Clear references" task), the cleanup a
        /// widget inserted into a template gets.
        /// </summary>
        public void ClearExternalReferences()
        {
            Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<Zenranix.Modeler.WebUI.Forms.PageTemplates.IExternalReferenceCleaner>()!.CleanReferences(this);
        }
    }
}
