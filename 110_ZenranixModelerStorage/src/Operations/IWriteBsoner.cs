/*
 * Declares the contract for turning a storage unit into BSON bytes.
 */
namespace Zenranix.Modeler.Storage.Operations
{
    public interface IWriteBsoner
    {
        byte[] GenerateBsonContents(IStorageUnit unit);
    }
}
