/*
 * Reference that points to its target by integer position.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface IIndexReference: IReference
    {
        int ReferencedIndex { get; set; }
    }
}
