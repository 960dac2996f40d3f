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
        EditableEnum Editable { get; }
    }
}
