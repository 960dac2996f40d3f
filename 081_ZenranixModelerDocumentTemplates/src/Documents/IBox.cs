/*
 * Document object that exposes a System.Drawing Rectangle.
 */
using System.Drawing;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    public interface IBox : Common.IDocumentObject
    {
        Rectangle Rectangle { get; }
    }
}
