/*
 * Declares a single hook for showing an extension error.
 */
namespace Zenranix.Modeler.Extensibility.Errors;

public interface IExtensionErrorRenderer
{
    void RenderError(IExtensionError extensionError);
}
