/*
 * Gives a document object an export level that can be read and set.
 */
using Zenranix.Modeler.Projects;
#nullable enable

namespace Zenranix.Modeler.Common
{
    public interface IHasExportLevel : IDocumentObject
    {
        ExportLevel ExportLevel { get; set; }
    }
}
