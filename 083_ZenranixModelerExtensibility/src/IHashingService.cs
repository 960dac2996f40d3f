/*
 * Contract for producing a SHA-256 hash string for a path.
 */
namespace Zenranix.Modeler.Extensibility
{
    public interface IHashingService
    {
        string CreateSha256Hash(string path);
    }
}
