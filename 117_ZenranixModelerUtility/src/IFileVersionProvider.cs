/*
 * Contract that maps a file path to that file's version as a string.
 */
namespace Zenranix.Modeler.Utility {
    public interface IFileVersionProvider {
        string GetFileVersion(string filePath);
    }
}
