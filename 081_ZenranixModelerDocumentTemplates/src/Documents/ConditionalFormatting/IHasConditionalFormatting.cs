/*
 * Contract for document objects with conditional formatting: they expose their ConditionSettings,
 * a settable formatting attribute identifier and a lookup of their enclosing entity.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents.ConditionalFormatting
{
    public interface IHasConditionalFormatting : IDocumentObject
    {
        ConditionSettings ConditionSettings
        {
            get;
        }

        Identifier<DomainModels.IAttr> ConditionalFormattingAttribute
        {
            get;
            set;
        }

        DomainModels.IEntity FindEnclosingEntity();
    }
}
