/*
 * Tries to focus the element for a given object and returns a bool with the outcome.
 */
namespace Zenranix.Modeler.Controls;

public interface IFocusableObjectContainer
{
    bool FocusElement(object obj);
}
