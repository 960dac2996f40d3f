using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// The view of one template type: when its templates are offered, what they require, and
    /// how a template of the kind gets its type.
    /// </summary>
    public abstract class TemplateTypeView<TTemplateType> : ITemplateTypeView where TTemplateType : TemplateType
    {
        public virtual bool IsAvailable => true;

        public abstract int Weight { get; }

        public Type Type => typeof(TTemplateType);

        public abstract string ShowWhenCaption { get; }

        /// <summary>
        /// Null when there are no requirements to show (the interface then gives the empty text).
        /// </summary>
        public virtual string ShowWhenRequirements => null;

        LocalizableString ITemplateTypeView.ShowWhenCaption => ShowWhenCaption;

        LocalizableString ITemplateTypeView.ShowWhenRequirements => ShowWhenRequirements;

        protected abstract TTemplateType CreateType(PageTemplate container);

        TemplateType ITemplateTypeView.CreateType(PageTemplate container) => CreateType(container);
    }
}
