/*
 * Tests whether extraction is possible, giving the reason through out, and Extract performs it.
 */
namespace Zenranix.Modeler.Microflows.Refactoring
{
    internal interface IExtractFlowRefactoring
    {
        bool CanBeExtracted(out string reason);
        void Extract();
    }
}
