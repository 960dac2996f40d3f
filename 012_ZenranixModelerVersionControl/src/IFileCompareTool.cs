/*
 * Compares a file, given relative to a project directory, with its original.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IFileCompareTool
    {
        void CompareWithOriginal(string projectDirectory, string fileRelativePath);
    }
}
