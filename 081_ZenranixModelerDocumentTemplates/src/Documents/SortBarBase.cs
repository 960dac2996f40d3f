/*
 * Base document object for sort bars owned by an entity container; its protected constructor
 * leaves creation to subclasses.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    [ModelClass("Conversion", "SortBarBase")]
    public class SortBarBase : DocumentObject<IEntityContainer>
    {
        protected SortBarBase(IEntityContainer container)
            : base(container)
        {
        }
    }
}
