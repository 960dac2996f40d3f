/*
 * A refactoring contract with a single parameterless Extract method.
 */
namespace Zenranix.Modeler.Microflows.Refactoring;

public interface IExtractFlowRefactoring {
    void Extract();
}
