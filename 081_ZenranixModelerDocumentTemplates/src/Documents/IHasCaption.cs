/*
 * Document object with a caption string that can be read and set.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    public interface IHasCaption : IDocumentObject
    {
        string Caption { get; set; }
    }
}
