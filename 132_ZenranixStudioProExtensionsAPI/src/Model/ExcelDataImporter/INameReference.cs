/*
 * Reference that points to its target by name.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface INameReference: IReference
    {
        string ReferencedName { get; set; }
    }
}
