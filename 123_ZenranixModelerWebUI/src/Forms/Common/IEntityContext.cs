using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public interface IEntityContext : IEntityContainer
    {
        /// <summary>
        /// When true, this element does not provide its own entity context.
        /// </summary>
        bool SkipContext { get; }
        /// <summary>
        /// Whether the objects of this context can be edited; the elements inside it are editable
        /// only while every enclosing context is (EditableUtil.IsInEditableContext).
        /// </summary>
        bool Editable { get; set; }
    }
}
