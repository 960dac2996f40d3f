/*
 * A single call, Dump, with no arguments and no result.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public interface IVersionControlDumpService
    {
        void Dump();
    }
}
