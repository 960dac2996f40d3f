/*
 * Holds an array of associations as one deserializable document shape.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

class Document
{
    public Association[] Associations { get; set; }
}
